/*
 * Specializes XWebAccount for checking accounts by fixing every overridden capability flag, the
 * industry, the receipt type and both specification versions to constants, so nothing set on an
 * instance changes them.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class XWebCheckingAccount : XWebAccount
    {
        /// <summary>
        /// This is a const, so its value is compiled into any code that uses AccountName.
        /// AccountType returns it.
        /// </summary>
        public const string AccountName = "X-Web EFT";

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
            // Payment on file can be captured but not edited.
            get { return false; }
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
            get { return XWebIndustry.Check; }
            // Assignments are ignored, so Industry reads Check even after a set or
            // deserialization.
            set { }
        }

        public override bool IsInactive
        {
            get { return false; }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.Check; }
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
