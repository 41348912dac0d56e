/*
 * Extends the common transaction shape with a receipt type and an account id.
 */
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.FinancialInterfaces
{
    public interface IReceipt : ITransaction
    {
        TranzactionReceiptType ReceiptType { get; set; }
        int TransactionAccountId { get; set; }
    }
}
