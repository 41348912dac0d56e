using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Enumerates options used to programmatically filter what is displayed in the patient ledger.
    /// </summary>
    public enum LedgerFilterMode
    {
        /// <summary>
        /// None means no filter; the label for TreatmentFees reads as contract charges.
        /// </summary>
        [Description("All transactions")]
        None,
        [Description("Receipts")]
        Receipts,
        [Description("All charges")]
        AllCharges,
        [Description("Contract charges")]
        TreatmentFees,
        [Description("Miscellaneous charges")]
        MiscCharges,
        [Description("All adjustments")]
        Adjustments,
    }
}
