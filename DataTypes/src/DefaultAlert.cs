/*
 * Models an alert list entry with a description and a medical flag. It is serialized through
 * DataContract and raises PropertyChanged when either value changes. The Description setter keeps
 * at most 60 characters of text. Equals compares Id, Description and IsMedical.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [TableMapping("AlertList")]
    [DataContract]
    public class DefaultAlert : INotifyPropertyChanged
    {
        [DataMember]
        [PrimaryKey("alid")]
        public int Id { get; set; }
        /// <summary>
        /// Protected, so derived types can write it directly, which skips the 60-character cap and
        /// the change event.
        /// </summary>
        protected string _description;

        [FieldMapping("alDescr", System.Data.SqlDbType.NVarChar)]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // The check uses the untruncated input. Suppose the stored text equals the first
                // 60 characters of a 75-character input. The input still differs, so the field is
                // reassigned to the same text and PropertyChanged fires.
                if (value != _description)
                {
                    _description = value;
                    if (_description != null)
                    {
                        // Null passes through unchanged; a 75-character value keeps only
                        // characters 0 to 59.
                        if (_description.Length > 60)
                        {
                            _description = _description.Substring(0, 60);
                        }
                    }
                    NotifyPropertyChanged("Description");
                }
            }
        }
        protected bool _isMedical;

        [FieldMapping("alMedical", System.Data.SqlDbType.TinyInt)]
        [DataMember]
        public bool IsMedical
        {
            get { return _isMedical; }
            set
            {
                if (value != _isMedical)
                {
                    _isMedical = value;
                    NotifyPropertyChanged("IsMedical");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DefaultAlert datum = obj as DefaultAlert;
            if (datum == null)
            {
                return false;
            }
            else
            {
                return (this.Id == datum.Id && this.Description == datum.Description && this.IsMedical == datum.IsMedical);
            }
        }
    }
}
