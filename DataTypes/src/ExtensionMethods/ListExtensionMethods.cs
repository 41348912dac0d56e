using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    /// <summary>
    /// Contains static methods to provide extension methods for the IList interface.
    /// </summary>
    /// <remarks>
    /// 	<para>Added: 04-06-2009</para>
    /// </remarks>
    public static class ListExtensionMethods
    {
        /// <summary>
        /// Returns a delimited version of the current Ilist instance.
        /// </summary>
        /// <param name="list">A valid Ilist instance.  Can contain strings or any type that has a valid toString override.</param>
        /// <param name="delimiter">A string to use as a separator/delimiter between the elements in the list.</param>
        /// <param name="defaultValue">A string value to use if incoming list is empty.</param>
        /// <returns>A delimited string of items in the list or the default value if the result is blank.</returns>
        /// <remarks>
        /// 	<para>Added: 04-06-2009</para>
        /// </remarks>
        public static string GetDelimitedString(this IList list, string delimiter, string defaultValue)
        {
            var csvText = new StringBuilder();
            for (var i = 0; i < list.Count; i++)
            {
                csvText.Append(list[i]);
                // No delimiter is added after the last item. A null or contentless delimiter, as
                // judged by HasContent, joins the items directly.
                if (i < list.Count - 1 && StringExtensionMethods.HasContent(delimiter))
                {
                    csvText.Append(delimiter);
                }
            }

            var csvString = csvText.ToString();

            // A list whose items all render as whitespace also returns defaultValue, and so does
            // an empty list. Null items append nothing.
            if (csvString.Trim().Length == 0)
            {
                csvString = defaultValue;
            }


            return csvString;

        }

        /// <summary>
        /// Returns a summary of dates as a human readable string.
        /// </summary>
        /// <param name="dates">A list of date/times.</param>
        /// <returns>A string containing a human readable summary of the dates in the list.</returns>
        /// <remarks>
        /// 	<para>Added: 08-20-2011</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Console.WriteLine(System.String,System.Object,System.Object,System.Object,System.Object,System.Object)", Justification = "This is intentional for the test harnness.")]
        public static string ToDateSummaryString(this List<DateTime> dates) {
            var retVal = string.Empty;

            if (dates == null || dates.Count == 0) {
                return retVal;
            }

            // A single date is written with the culture's month-day pattern and day of week, for
            // example "Monday March 5, 2012" in an English culture.
            if (dates.Count == 1) {
                retVal = string.Format("{0} {1}, {2}", dates[0].DayOfWeek, dates[0].ToString(CultureInfo.CurrentUICulture.DateTimeFormat.MonthDayPattern),
                                       dates[0].Year);
                return retVal;
            }

            // The list is assumed to be in order. Only the first and last entries are read, so
            // unsorted input gives a misleading range.
            var first = dates[0];
            var last = dates[dates.Count - 1];

            // Same month and year: "3-17 March 2012". Same year only: "3 March - 17 May 2012".
            // Otherwise both years are written out in full.
            if (first.Year == last.Year && first.Month == last.Month) {
                retVal = string.Format("{0}-{1} {2} {3}", first.Day, last.Day,
                                       CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[first.Month - 1], first.Year);
                return retVal;
            }

            if (first.Year == last.Year) {
                retVal = string.Format("{0} {1} - {2} {3} {4}", first.Day, CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[first.Month - 1],
                                       last.Day, CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[last.Month - 1], first.Year);
                return retVal;
            }

            retVal = string.Format("{0} {1} {2} - {3} {4} {5}", first.Day, CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[first.Month - 1],
                                   first.Year, last.Day, CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[last.Month - 1], last.Year);

            return retVal;
        }
    }
}
