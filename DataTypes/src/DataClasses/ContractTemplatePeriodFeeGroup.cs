/*
 * Holds one recurring fee schedule for a contract template and renders it as an English sentence
 * built from its offset, interval, count, day and amount.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using Dorvolor.DataTypes.ExtensionMethods;
    public class ContractTemplatePeriodFeeGroup
    {
        public int StartMonthOffset { get; set; }
        
        public int PaymentInterval { get; set; }
        
        public int NumberOfPayments { get; set; }
        
        public int DayOfMonth { get; set; }
        
        public Guid GroupId { get; set; }
        
        public Money Amount { get; set; }
        
        public override string ToString()
        {
            #region Variables

            // When Amount is above zero, the sentence names the amount; otherwise it falls back to
            // NumberOfPayments, so the two never appear together.
            bool hasPaymentAmount = this.Amount > (Money)0;
            // A zero offset reads "starting on"; an offset of 1 reads "1 month after" and 3 reads
            // "3 months after".
            bool IsOnSameMonth = this.StartMonthOffset == 0;

            #endregion

            // Fees
            // Amount
            string fees = hasPaymentAmount ? string.Format("Payments of {0}", this.Amount.ToString()) : string.Format("{0} payments", this.NumberOfPayments) ;

            // Payment interval
            string paymentInterval = this.PaymentInterval == 1 ? "month" : string.Format("{0} months", this.PaymentInterval);

            // DayOfMonth
            string dayOfMonth = this.DayOfMonth == 0 ? "," : string.Format("on the {0},", this.DayOfMonth.ToOridinalString());

            // StartDay
            string startDay = IsOnSameMonth ? "on" : string.Format("{0} {1} after", this.StartMonthOffset, (this.StartMonthOffset == 1) ? "month" : "months");

            // DayOfMonth 0 drops the day and keeps only the comma. Example: Amount 0, four
            // payments, interval 1 and offset 0 read "4 payments due every month" and end with
            // "starting on the contract start date."
            return string.Format("{0} due every {1} {2} starting {3} the contract start date.", fees, paymentInterval, dayOfMonth, startDay);
        }
    }
}
