/*
 * Extends VancoAccount with a second encryption key and iFrame ID for one-time payments. It
 * reports one-time payment support only when that iFrame ID is set, and adds a validation rule
 * that keeps the ID distinct from the inherited IFrameId.
 */
using Dorvolor.DataTypes.Attributes;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    public class VancoCreditCardAccount : VancoAccount
    {
        #region Constants and Fields

        public const string AccountName = "Vanco Credit Card";

        private string _oneTimePaymentEncryptionKey;
        private string _oneTimePaymentIFrameId;

        #endregion

        #region Instance Properties

        public override string AccountType
        {
            get { return AccountName; }
        }

        public override bool CanProcessOneTimePayment
        {
            // True only when the ID has non-whitespace text; null, "" and "  " all give false.
            get { return !string.IsNullOrWhiteSpace(OneTimePaymentIFrameId); }
        }

        [DataMember]
        [GenericDataInput(LabelText = "Encryption Key - Card Swipe/Virtual Terminal")]
        public string OneTimePaymentEncryptionKey
        {
            get { return _oneTimePaymentEncryptionKey; }
            // Each setter stores the value first and then raises a change notice naming the
            // property.
            set
            {
                _oneTimePaymentEncryptionKey = value;
                RaisePropertyChanged("OneTimePaymentEncryptionKey");
            }
        }

        [DataMember]
        [GenericDataInput(LabelText = "iFrame ID - Card Swipe/Virtual Terminal", Order = 1)]
        public string OneTimePaymentIFrameId
        {
            get { return _oneTimePaymentIFrameId; }
            set
            {
                _oneTimePaymentIFrameId = value;
                RaisePropertyChanged("OneTimePaymentIFrameId");
            }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.VancoCreditCard; }
        }
        #endregion

        /// <summary>
        /// Runs the base checks first and returns early on failure, leaving any Message set there.
        /// The comparison ignores case, so "Abc" and "ABC" fail, and two null IDs also compare
        /// equal and fail.
        /// </summary>
        protected override bool IsValid()
        {
            var isValid = base.IsValid();

            if (!isValid)
            {
                return false;
            }

            if (string.Compare(IFrameId, OneTimePaymentIFrameId, true) == 0)
            {
                Message = "The iFrame ID's cannot be the same";
                return false;
            }

            return true;
        }
    }
}
