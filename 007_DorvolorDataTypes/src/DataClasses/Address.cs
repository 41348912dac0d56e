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
    }
}
