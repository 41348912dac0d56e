namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using System;
    using DataTypes;
    using DataTypes.Enumerations;
    using DataTypes.DataClasses;

    /// <summary>
    /// Displays a Contract's charge timeline progress as a ProgressBar control.
    /// </summary>
    public class ContractTimeLinePercentageBar : ContractPercentageBar
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContractTimeLinePercentageBar"/> class.
        /// </summary>
        public ContractTimeLinePercentageBar()
        {
            Header = Messages.ChargeTimeLine;
        }

        /// <summary>
        /// Calculates the contract progress percentage.
        /// </summary>
        protected override void CalculateProgressPercentage()
        {
            // Reset first so every early return leaves a zero bar with no maximum label.
            Percent = 0d;
            BarMaximum = string.Empty;


            if (Contract == null || Contract.Transactions == null)
            {
                return;
            }

            // Starting at DateTime.MinValue and year 3000 lets the first charge replace both
            // bounds. Non-charge transactions are ignored.
            DateTime maxDate = new DateTime();
            DateTime minDate = new DateTime(3000, 1, 1);

            Contract.Transactions.ForEach((tran) =>
            {
                if (tran.IsCharge)
                {
                    if (tran.Date > maxDate)
                    {
                        maxDate = tran.Date;
                    }

                    if (tran.Date < minDate)
                    {
                        minDate = tran.Date;
                    }
                }
            });
            if (minDate > maxDate)
            {
                return;
            }

            BarMaximum = maxDate.ToString("Y");

            // On or past the last charge counts as complete, and before the first counts as not
            // started. These returns also keep the division below off a zero-day span.
            if (DateTime.Now.Date >= maxDate.Date)
            {
                Percent = 1;
                return;
            }
            if (DateTime.Now.Date < minDate)
            {
                Percent = 0;
                return;
            }

            // Here the first charge is on or before today and the last is after it. For example,
            // 90 days into a 360-day span gives 0.25.
            double totalNumOfDays, daysToDate;

            // calculate the total number of days of the contract
            totalNumOfDays = (maxDate - minDate).TotalDays;

            // calculate the days/portion completed to date
            daysToDate = (DateTime.Now.Date - minDate).TotalDays;

            // calculate the completion percent
            Percent = daysToDate <= 0 ? 0 : (double)daysToDate / (double)totalNumOfDays;
        }
    }
}
