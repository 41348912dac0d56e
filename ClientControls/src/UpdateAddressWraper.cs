/*
 * Wraps an address so bound views learn of each replacement through the inherited change
 * notification.
 */
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class UpdateAddressWraper : UpdateLinkedDetailBase
    {

        private Address _currentAddress;

        public Address CurrentAddress
        {
            get { return _currentAddress; }
            // Raises the event on every assignment, even when the same address is set again.
            set { _currentAddress = value; RaisePropertyChanged("CurrentAddress"); }
        }



    }
}
