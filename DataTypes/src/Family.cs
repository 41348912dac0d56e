/*
 * Holds a family record of id, name and address that maps to a database table and serializes as a
 * data contract. The name and address setters raise PropertyChanged only when the value differs.
 * PatientFamily and ResponsiblePartyFamily listen for these events and re-raise them as "Family".
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Family")]
    public class Family : INotifyPropertyChanged
    {
        protected String _name;
        protected String _address;

        [DataMember]
        [PrimaryKey("faid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("faName", SqlDbType.NVarChar)]
        public String Name
        {
            get { return _name; }
            set
            {
                // String != compares by value, so assigning an equal string raises nothing.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        [FieldMapping("faAddress", SqlDbType.NVarChar)]
        public String Address
        {
            get { return _address; }
            set
            {
                if (value != _address)
                {
                    _address = value;
                    NotifyPropertyChanged("Address");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so callers can raise the event themselves. With no subscribers it does nothing.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Equal only when Id, Name and Address all match. A null or non-Family argument gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Family other = obj as Family;
            if (other == null)
            {
                return false;
            }

            return (Id == other.Id && Name == other.Name &&
                Address == other.Address);
        }
    }
}
