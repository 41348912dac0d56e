/*
 * Common transaction fields: id, date, description, Money amount, and the ids of the owning office
 * and orthodontist; IReceipt builds on these.
 */
using System;

namespace Dorvolor.DataTypes.FinancialInterfaces
{
    public interface ITransaction
    {
        int TransactionId { get; set; }

        DateTime Date { get; set; }

        string Description { get; set; }

        Money Amount { get; set; }

        int OfficeId { get; set; }

        int OrthodontistId { get; set; }
    }
}
