/*
 * Derives read-only views of a transaction from its stored fields: which side of the ledger the
 * amount falls on, whether it may be adjusted, and how its type is labelled. Charge and Receipt
 * split Amount by IsCharge, so one of them returns Amount and the other returns a default Money.
 */
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.DataClasses
{
    public partial class LedgerTransaction 
    {
        public bool CanAdjust
        {
            get
            {
                return !(IsFrozen || ContractFeeType.HasValue) && Amount != (Money)0m;
            }
        }

        public Money Charge
        {
            get
            {
                return IsCharge ? Amount : default(Money);
            }
        }

        public bool IsProcessed
        {
            get
            {
                return CreditCardDetail != null || EftDetail != null;
            }
        }

        public bool IsReceipt
        {
            get
            {
                return !IsCharge;
            }
        }

        public Money Receipt
        {
            get
            {
                return IsReceipt ? Amount : default(Money);
            }
        }

        public string TypeDescription
        {
            get
            {
                // Receipts get a combined label such as "{type} - {receipt type}"; every other
                // type shows only its own description.
                return Type == Enumerations.TransactionType.Receipt ? string.Format("{0} - {1}", Type.ToDescriptionString(), ReceiptType.ToDescriptionString()) : Type.ToDescriptionString();
            }
        }
    }
}
