using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A postal address held by a patient, responsible party or professional. AddressChanged
    /// reports edits inside the address to its holder.
    /// </summary>
    [DataContract]
    public class Address
    {
        public event PropertyChangedEventHandler AddressChanged;

        protected void OnAddressChanged(string propertyName)
        {
            var handler = AddressChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _state;
        private string _zip;

        [DataMember]
        public string AddressLine1
        {
            get { return _addressLine1; }
            set { _addressLine1 = value; OnAddressChanged("AddressLine1"); }
        }

        [DataMember]
        public string AddressLine2
        {
            get { return _addressLine2; }
            set { _addressLine2 = value; OnAddressChanged("AddressLine2"); }
        }

        [DataMember]
        public string City
        {
            get { return _city; }
            set { _city = value; OnAddressChanged("City"); }
        }

        [DataMember]
        public string State
        {
            get { return _state; }
            set { _state = value; OnAddressChanged("State"); }
        }

        [DataMember]
        public string Zip
        {
            get { return _zip; }
            set { _zip = value; OnAddressChanged("Zip"); }
        }

        /// <summary>
        /// A copy of the address lines; the copy has no AddressChanged handlers.
        /// </summary>
        public Address Clone()
        {
            return new Address { AddressLine1 = AddressLine1, AddressLine2 = AddressLine2, City = City, State = State, Zip = Zip };
        }
    }
}
