/*
 * Describes a minute offset, given as an int of minutes or as a TimeSpan, as text with day, hour
 * and minute parts plus a late or early mark taken from Messages. It cannot convert back.
 */
using System;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters {
    public class TimeSpanToLateEarlyStringConverter: IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null) return string.Empty;
            TimeSpan time = new TimeSpan();
            if (value is int) {
                time = TimeSpan.FromMinutes((int)value);
            } else if (value is TimeSpan) {
                time = (TimeSpan)value;
            } else {
                return string.Empty;
            }
            string resultString = string.Empty;
            if(time.TotalMinutes == 0) return Messages.OnTime;
            // Positive offsets are marked Late and negative ones Early, while each part shows its
            // absolute value, so -45 minutes gives 45m followed by the Early mark in parentheses.
            string mark = time.TotalMinutes > 0 ? Messages.Late : Messages.Early;
            
            if(time.Days != 0) resultString += string.Format("{0}{1} ", Math.Abs(time.Days).ToString(), "d");
            if (time.Hours != 0 || time.Days != 0) resultString += string.Format("{0}{1} ", Math.Abs(time.Hours).ToString(), "h");
            // Hours appear whenever days do and minutes whenever hours do, yet a whole day gives
            // "1d 0h " with no minutes part.
            if (time.Minutes != 0 || time.Hours != 0) resultString += string.Format("{0}{1} ", Math.Abs(time.Minutes).ToString(), "m");
            // Only a nonzero TimeSpan shorter than one minute reaches this branch, such as 30
            // seconds, and it yields "0" with no mark.
            if (resultString == string.Empty) {
                resultString = "0";
            } else {
                resultString = string.Format("{0} ({1}) ", resultString, mark);
            }
            return resultString;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
