/*
 * Holds an assistant's name and abbreviation as a bindable, serializable record mapped to the
 * Assistant name. Setters notify only on change, and Equals compares Id, Name and Abbreviation by
 * value.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Assistant")]
    public class Assistant: INotifyPropertyChanged
    {
        #region Private Variables
        string _name;
        string _abbreviation;
        #endregion

        /// <summary>
        /// Explicit parameterless constructor that sets nothing, so Name and Abbreviation start
        /// null and Id starts at 0.
        /// </summary>
        public Assistant()
        {
        }

        /// <summary>
        /// Auto-property, so assigning the key raises no PropertyChanged.
        /// </summary>
        [PrimaryKey("asid")]
        [DataMember]
        public int Id { get; set; }

        [FieldMapping("asName", SqlDbType.NVarChar)]
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // No trimming or length check is applied here, unlike Alert.Description; any
                // string, including null or empty, is stored as given.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        [FieldMapping("asAbbr", SqlDbType.NVarChar)]
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (value != _abbreviation)
                {
                    _abbreviation = value;
                    NotifyPropertyChanged("Abbreviation");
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
        /// Returns false for null or for an object that is not an Assistant. String fields compare
        /// by content, so two assistants loaded separately with the same values are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Assistant assistant = obj as Assistant;
            if (assistant == null)
                return false;

            if (this.Id == assistant.Id &&
                this.Name == assistant.Name &&
                this.Abbreviation == assistant.Abbreviation)
                return true;

            return false;
        }
    }
}
