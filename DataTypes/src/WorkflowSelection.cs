/*
 * Represents a selectable workflow with a mapped name. Appliance refers to it for its sent and
 * received workflows and compares those links through this class's Equals.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Workflow")]
    public class WorkflowSelection: INotifyPropertyChanged
    {
        #region Private Variables
        private string _name;
        #endregion

        [PrimaryKey("wkid")]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("wkName", SqlDbType.NVarChar)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Strings compare by content, so the event fires only when the name text actually
                // changes, including to or from null.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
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
        /// Null, or an object that is not a WorkflowSelection, gives false. Otherwise Id and Name
        /// must both match, with two null names counting as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            WorkflowSelection ws = obj as WorkflowSelection;
            if (ws == null)
                return false;

            if (this.Id == ws.Id &&
                this.Name == ws.Name)
                return true;

            return false;
        }
    }
}
