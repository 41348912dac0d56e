/*
 * Overrides three VancoAccount members with constants: the label held in AccountName, false for
 * one-time payments, and the VancoEft receipt type, so every instance reports the same values.
 */
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    public class VancoCheckingAccount : VancoAccount
    {
        #region Constants and Fields

        public const string AccountName = "Vanco EFT";
        
        #endregion

        #region Instance Properties

        public override string AccountType
        {
            get { return AccountName; }
        }

        public override bool CanProcessOneTimePayment
        {
            get { return false; }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.VancoEft; }
        }

        #endregion
    }
}
