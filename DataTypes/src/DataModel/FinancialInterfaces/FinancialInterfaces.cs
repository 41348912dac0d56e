namespace Dorvolor.DataTypes.DataModel.FinancialInterfaces
{
    // Kinds of ledger entries that Transaction and LedgerTransaction declare themselves to be.
    // No code reads a member through them, so they carry none.

    public interface IProcessedReceipt
    {
    }

    public interface IReceiptAdjustment
    {
    }

    public interface IMiscChargeAdjustment
    {
    }
}
