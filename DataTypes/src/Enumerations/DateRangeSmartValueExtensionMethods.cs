/*
 * Turns a DateRangeSmartValue into start and end dates relative to DateTime.Today, using the
 * month, quarter, week and year helpers from DateTimeExtensionMethods. Every listed case sets both
 * out values and returns; any other value reaches the NotImplementedException.
 */
using Dorvolor.DataTypes.ExtensionMethods;
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    public static class DateRangeSmartValueExtensionMethods
    {
        /// <summary>
        /// Both ends are midnight dates and the end is inclusive: ThisMonth on 15 Mar gives 1 Mar
        /// to 31 Mar.
        /// </summary>
        public static void GetDateRange(this DateRangeSmartValue smartValue, out DateTime startDate, out DateTime endDate)
        {
            startDate = endDate = DateTime.Today;

            switch (smartValue)
            {
                // None falls through to the Today case.
                case DateRangeSmartValue.None:
                case DateRangeSmartValue.Today:
                    startDate = endDate = DateTime.Today;
                    return;
                case DateRangeSmartValue.ThisMonth:
                    startDate = DateTime.Today.FirstDateInMonth();
                    endDate = DateTime.Today.LastDateInMonth();
                    return;
                case DateRangeSmartValue.LastMonth:
                    // From 31 Mar, AddMonths(-1) clamps to the end of Feb, FirstDateInMonth gives
                    // 1 Feb, and the end becomes the last day of Feb.
                    startDate = DateTime.Today.AddMonths(-1).FirstDateInMonth();
                    endDate = startDate.LastDateInMonth();
                    return;
                case DateRangeSmartValue.NextMonth:
                    startDate = DateTime.Today.AddMonths(1).FirstDateInMonth();
                    endDate = startDate.LastDateInMonth();
                    return;
                case DateRangeSmartValue.ThisYear:
                    startDate = DateTime.Today.FirstDateInYear();
                    endDate = DateTime.Today.LastDateInYear();
                    return;
                case DateRangeSmartValue.LastYear:
                    // Moving to day 1 first means the year shift never starts from 29 Feb.
                    startDate = DateTime.Today.FirstDateInMonth().AddYears(-1).FirstDateInYear();
                    endDate = startDate.LastDateInYear();
                    return;
                case DateRangeSmartValue.NextYear:
                    startDate = DateTime.Today.FirstDateInMonth().AddYears(1).FirstDateInYear();
                    endDate = startDate.LastDateInYear();
                    return;
                case DateRangeSmartValue.ThisWeek:
                    // Weeks run Sunday to Saturday since DayOfWeek counts from Sunday as 0; a
                    // Wednesday the 12th gives Sunday the 9th to Saturday the 15th.
                    startDate = DateTime.Today.FirstDateInWeek();
                    endDate = DateTime.Today.LastDateInWeek();
                    return;
                case DateRangeSmartValue.LastWeek:
                    startDate = DateTime.Today.AddDays(-7).FirstDateInWeek();
                    endDate = startDate.LastDateInWeek();
                    return;
                case DateRangeSmartValue.NextWeek:
                    startDate = DateTime.Today.AddDays(7).FirstDateInWeek();
                    endDate = startDate.LastDateInWeek();
                    return;
                case DateRangeSmartValue.YearToDate:
                    startDate = DateTime.Today.FirstDateInYear();
                    endDate = DateTime.Today;
                    return;
                case DateRangeSmartValue.ThisQuarter:
                    startDate = DateTime.Today.FirstDateInQuarter();
                    endDate = DateTime.Today.LastDateInQuarter();
                    return;
                case DateRangeSmartValue.LastQuarter:
                    // Any May date gives 1 Apr, minus three months 1 Jan, ending 31 Mar; in
                    // January the range falls in the previous year's October to December.
                    startDate = DateTime.Today.FirstDateInQuarter().AddMonths(-3);
                    endDate = startDate.LastDateInQuarter();
                    return;
                case DateRangeSmartValue.NextQuarter:
                    startDate = DateTime.Today.FirstDateInQuarter().AddMonths(3);
                    endDate = startDate.LastDateInQuarter();
                    return;
            }

            throw new NotImplementedException("Date range calculation has not been finsihed for " + smartValue.ToString());
        }
    }
}
