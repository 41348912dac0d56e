namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using System;
    using System.Linq;
    using DataTypes;
    using DataTypes.Enumerations;

    /// <summary>
    /// Displays how much of a Contract's fees have come due, as a ProgressBar control.
    /// </summary>
    public class ChargePercentageBar : ContractPercentageBar
    {
        public ChargePercentageBar()
        {
            Header = Messages.ChargesToDate;
        }

        /// <summary>
        /// The share of the contract fee amount charged up to today, e.g. fees of 300 due so far
        /// out of 1200 give 0.25. A contract with no fees shows an empty bar.
        /// </summary>
        protected override void CalculateProgressPercentage()
        {
            if (Contract == null || Contract.Transactions == null)
            {
                Percent = 0;
                BarMaximum = string.Empty;
                return;
            }

            decimal contractFees = Contract.ContractFeeAmount.Amount;
            BarMaximum = Contract.ContractFeeAmount.ToString();
            // The same fees as ContractFeeAmount (adjustments left out), counted up to today.
            decimal chargesToDate = Contract.Transactions.Where(tran => tran.ContractFeeType != null && tran.ContractFeeType.Value != TreatmentFeeType.Adjustment
                && tran.Date.Date <= DateTime.Now.Date).Sum(tran => tran.Amount.Amount);

            Percent = contractFees <= 0 ? 0 : Math.Min(1, (double)(chargesToDate / contractFees));
        }
    }
}
