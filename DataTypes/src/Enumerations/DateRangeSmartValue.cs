/*
 * Named relative date ranges; None is 0 and the rest take consecutive values 1 to 14 in
 * declaration order, so inserting a member shifts the numbers of all members after it.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum DateRangeSmartValue {
        None = 0,
        /// <summary>
        /// Today has no Description attribute, unlike the ranges that follow.
        /// </summary>
        Today,
        [Description("This Month")] ThisMonth,
        [Description("Last Month")] LastMonth,
        [Description("Next Month")] NextMonth,
        [Description("This Year")] ThisYear,
        [Description("Last Year")] LastYear,
        [Description("Next Year")] NextYear,
        [Description("This Week")] ThisWeek,
        [Description("Last Week")] LastWeek,
        [Description("Next Week")] NextWeek,
        [Description("Year to Date")] YearToDate,
        [Description("This Quarter")] ThisQuarter,
        [Description("Last Quarter")] LastQuarter,
        [Description("Next Quarter")] NextQuarter
    }
}
