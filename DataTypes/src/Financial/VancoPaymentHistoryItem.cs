/*
 * Pairs a Vanco transaction with a ledger transaction for one payment-history row, where either
 * side may be missing. Each property reads from the Vanco side when it is present and otherwise
 * falls back to the ledger side. StatusCode marks which side is absent.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Financial
{
    public class VancoPaymentHistoryItem
    {
        public VancoTransactionDetail VancoTransaction { get; set; }
        public LedgerTransaction EdgeTransaction { get; set; }

        /// <summary>
        /// The time of day is dropped. When neither transaction is set, the row reports today's
        /// date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                if (VancoTransaction != null)
                {
                    return VancoTransaction.ProcessDate.Date;
                }
                if (EdgeTransaction != null)
                {
                    return EdgeTransaction.Date.Date;
                }
                return DateTime.Today;
            }
        }

        public string CustomerRef
        {
            get { return VancoTransaction == null ? string.Empty : VancoTransaction.CustomerRef; }
        }

        public string CustomerId
        {
            get
            {
                // If both transactions are null, this property and Amount throw a
                // NullReferenceException, because the ledger side is read without a check.
                return VancoTransaction == null
                           ? EdgeTransaction.ResponsiblePartyId.ToString()
                           : VancoTransaction.CustomerId;
            }
        }

        public Money Amount
        {
            get { return VancoTransaction == null ? EdgeTransaction.Amount : VancoTransaction.Amount; }
        }

        public string StatusCode
        {
            get
            {
                // Traced: a Vanco ReturnCode "R01" with no ledger side gives ["R01", "VO"]. Both
                // sides with a blank code give an empty list, and neither side gives ["EO", "VO"].
                var returnValue = new List<string>();
                if (VancoTransaction != null && !string.IsNullOrWhiteSpace(VancoTransaction.ReturnCode))
                {
                    returnValue.Add(VancoTransaction.ReturnCode);
                }
                if (VancoTransaction == null)
                {
                    returnValue.Add("EO");
                }
                if (EdgeTransaction == null)
                {
                    returnValue.Add("VO");
                }
                return returnValue.GetDelimitedString(" - ", string.Empty);
            }
        }
    }
}
