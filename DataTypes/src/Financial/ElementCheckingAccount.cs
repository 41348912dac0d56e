/*
 * Overrides three ElementAccount members with fixed values: the label "Element EFT", the VancoEft
 * receipt type, and false for one-time payments, so code reading them through the base type always
 * gets these constants.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class ElementCheckingAccount : ElementAccount, IPaymentAccountTypeDetail, INotifyPropertyChanged
    {
        #region Instance Properties

        public override string AccountType
        {
            get { return "Element EFT"; }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.VancoEft; }
        }

        public override bool CanProcessOneTimePayment
        {
            get { return false; }
        }

        #endregion
    }
}
