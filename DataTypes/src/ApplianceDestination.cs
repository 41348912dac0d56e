/*
 * Represents a destination an appliance can be sent to, with a mapped description and inactive
 * flag. Setters raise PropertyChanged only on a real change, and Equals compares Id, Description
 * and IsInactive by value.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;


namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Destination")]
    public class ApplianceDestination: INotifyPropertyChanged
    {
        #region Private Variables
        private string _description;
        private bool _isInactive;
        #endregion

        /// <summary>
        /// Key auto-property; changing it raises no notification.
        /// </summary>
        [DataMember]
        [PrimaryKey("dtid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("dtDescr", SqlDbType.NVarChar)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // String != compares content, so assigning an equal string built elsewhere is
                // ignored and no event fires.
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [FieldMapping("dtInactive", SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        #region Inotifypropertychanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion

        /// <summary>
        /// Null, or an object that is not an ApplianceDestination, gives false.
        /// PatientAppliance.Equals relies on this to compare its Destination link by value rather
        /// than by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ApplianceDestination c = obj as ApplianceDestination;
            if (c == null)
                return false;

            // Description compares by content, and two nulls count as equal.
            if (this.Id == c.Id &&
                this.Description == c.Description &&
                this.IsInactive == c.IsInactive)
                return true;

            return false;
        }
    }
}
