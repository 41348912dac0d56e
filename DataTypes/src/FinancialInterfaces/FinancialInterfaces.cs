/*
 * Financial record contracts: IAdjustment pairs an adjustment id with a linked transaction id, and
 * charge interfaces extend ITransaction with their own fields.
 */
namespace Dorvolor.DataTypes.FinancialInterfaces
{
    using Dorvolor.DataTypes.Enumerations;

    public interface IAdjustment
    {
        int AdjustmentId { get; set; }

        int LinkedTransactionId { get; set; }
    }

    public interface IContractCharge : ITransaction, IAdjustment
    {
        TreatmentFeeType FeeType { get; set; }
    }

    public interface IMiscCharge : ITransaction
    {
        int MiscellaneousChargeId { get; set; }
    }
}
