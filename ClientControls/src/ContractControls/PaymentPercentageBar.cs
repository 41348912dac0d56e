namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using System;
    using System.Linq;
    using DataTypes;
    using DataTypes.Enumerations;
    using DataTypes.DataClasses;

    /// <summary>
    /// Displays a Contract's payment completion progress as a ProgressBar control.
    /// </summary>
    public class PaymentPercentageBar : ContractPercentageBar
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentPercentageBar"/> class.
        /// </summary>
        public PaymentPercentageBar()
        {
            Header = Messages.PaymentsToDate;
        }

        /// <summary>
        /// Calculates the contract progress percentage.
        /// </summary>
        protected override void CalculateProgressPercentage()
        {
            // A missing contract or transaction list shows an empty bar instead of throwing.
            if (Contract == null || Contract.Transactions == null)
            {
                Percent = 0;
                BarMaximum = string.Empty;
                return;
            }

            // calculate the contract amount
            decimal contractAmount,
                paymentsToDate;
            // Example: allocated 1200 with receipts of 300 gives 0.25. Receipts of 1500 are capped
            // at 1, and an allocated amount of zero or less with any payment gives 0.
            contractAmount = Contract.AllocatedAmount.Amount;
            BarMaximum = Contract.AllocatedAmount.ToString();

            // calculate the sum of payments to date + any refunds given back
            // NOTE: refunds will be negative so addition works
            paymentsToDate = Math.Abs((from tran in Contract.Transactions
                                       where (tran.Type == TransactionType.Receipt || tran.IsReceipt)
                                       select tran.Amount.Amount).Sum());
            // special case, no contract amount and no payments to date
            if (paymentsToDate == 0 && contractAmount == 0)
            {
                // Nothing owed and nothing paid is shown as fully paid.
                Percent = 1;
                return;
            }

            // calculate the completion percent
            Percent = Math.Min(1, contractAmount <= 0 ? 0 : (double)(paymentsToDate / contractAmount));
        }
    }
}
