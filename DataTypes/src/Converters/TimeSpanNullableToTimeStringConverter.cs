/*
 * Formats a nullable TimeSpan as a time of day in the culture's short time pattern, and parses
 * time text back to a nullable TimeSpan.
 */
using System;
using System.Windows.Data;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Converters {
    public class TimeSpanNullableToTimeStringConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (!(value is TimeSpan?)) return string.Empty;
            TimeSpan? nullableTime = value as TimeSpan?;
            if (!nullableTime.HasValue) return string.Empty;
            var time = (value as TimeSpan?).Value;
            // Only hours, minutes and seconds are kept on a fixed day, so 1.02:30:15 shows as 2:30
            // AM under the en-US pattern h:mm tt. Days and milliseconds are dropped, and negative
            // components make the DateTime constructor throw.
            var dateTime = new DateTime(2000, 1, 1, time.Hours, time.Minutes, time.Seconds);
            return dateTime.ToString(culture.DateTimeFormat.ShortTimePattern);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Text that fails HasContent or does not parse gives null; "14:05" parses to a
            // DateTime whose TimeOfDay is 14:05:00.
            if (value == null || !value.ToString().HasContent()) return (TimeSpan?)null;
            var result = new DateTime();
            if (!DateTime.TryParse(value.ToString(), out result)) return (TimeSpan?)null;
            return result.TimeOfDay;
        }
    }
}
