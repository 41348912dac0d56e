using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    /// <summary>
    /// X-Web credit card account: the card counterpart of XWebCheckingAccount, on the same gateway
    /// versions, with the industry (retail, mail/phone order, e-commerce) chosen per account.
    /// </summary>
    [DataContract]
    public class XWeb : XWebAccount
    {
        public const string AccountName = "X-Web Credit Card";

        private XWebIndustry _industry;

        public override string AccountType
        {
            get { return AccountName; }
        }

        public override bool CanCapturePaymentOnFile
        {
            get { return true; }
        }

        public override bool CanEditPaymentOnFile
        {
            get { return true; }
        }

        public override bool CanIssueAliasRefunds
        {
            get { return true; }
        }

        public override bool CanIssueOneTimeRefunds
        {
            get { return true; }
        }

        public override bool CanProcessOneTimePayment
        {
            get { return true; }
        }

        public override XWebIndustry Industry
        {
            get { return _industry; }
            set
            {
                _industry = value;
                RaisePropertyChanged("Industry");
            }
        }

        public override bool IsInactive
        {
            get { return false; }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.CreditCard; }
        }

        public override string SecureSpecificationVersion
        {
            get { return "XWebSecure3.4"; }
        }

        public override string SpecificationVersion
        {
            get { return "XWeb3.3"; }
        }
    }
}
