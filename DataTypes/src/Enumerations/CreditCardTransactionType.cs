/*
 * Credit card transaction kinds, with None as the zero default alongside Purchase and Refund.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum CreditCardTransactionType {
        None = 0,
        Purchase = 1,
        Refund = 2
    }
}
