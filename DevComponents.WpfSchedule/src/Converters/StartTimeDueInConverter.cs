/*
 * Turns a DateTime into text such as "5 minutes", "3 hours" or "2 days", measured from the
 * calendar model's current time, and appends " overdue" when the time has already passed. Minutes
 * are used under an hour, hours under a day, and days otherwise. Only string targets are accepted,
 * and ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace DevComponents.WpfSchedule.Converters
{
    [ValueConversion(typeof(DateTime), typeof(string))]
    public class StartTimeDueInConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime dt = (DateTime)value;
            string ret = "";
            if(targetType == typeof(string))
            {
                DateTime now = Model.CalendarModel.CurrentDateTime;
                TimeSpan ts = dt.Subtract(now);
                // The size of the gap picks the unit, but the sign is ignored until later. For
                // example, 100 minutes ahead is 1.67 hours, which "F0" prints as "2 hours".
                if (Math.Abs(ts.TotalMinutes) < 60)
                    ret = Math.Abs(ts.TotalMinutes).ToString("F0") + (Math.Abs(ts.TotalMinutes) > 1 ? " minutes" : " minute");
                else if (Math.Abs(ts.TotalHours) < 24)
                    ret = Math.Abs(ts.TotalHours).ToString("F0") + (Math.Abs(ts.TotalHours) > 1 ? " hours" : " hour");
                else
                    ret = Math.Abs(ts.TotalDays).ToString("F0") + (Math.Abs(ts.TotalDays) > 1 ? " days" : " day");
                // The sign comes from the signed span, so only past times get the suffix.
                if (ts.TotalMinutes < 0)
                    ret += " overdue";
            }
            else
            {
                throw new ArgumentException("Unsupported target type. Supported type is string.");
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
