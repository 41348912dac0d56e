/*
 * Formats date values as text using the binding culture's short date pattern, and parses such text
 * back. Convert tries each source in turn: a typed DateTime, a typed DateTimeOffset, the value's
 * string form parsed as DateTime and then as DateTimeOffset, and finally an XmlElement's inner
 * text. It returns an empty string on null or when nothing matches. ConvertBack parses text as
 * DateTime first and as DateTimeOffset only if that fails.
 */
using System;
using System.Windows.Data;
using System.Xml;

namespace Dorvolor.DataTypes.Converters {

    [ValueConversion(typeof(DateTime), typeof(String))]
    public class DateTimeToShortDateConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null) return string.Empty;
            if (value.GetType() == typeof(System.DateTime) || value.GetType() == typeof(DateTime?)) {
                return ((DateTime)value).ToString(culture.DateTimeFormat.ShortDatePattern);
            }
            if (value.GetType() == typeof(DateTimeOffset) || value.GetType() == typeof(DateTimeOffset?)) {
                return ((DateTimeOffset)value).ToString(culture.DateTimeFormat.ShortDatePattern);
            }
            // These parse overloads take no culture, so text is read with the thread's current
            // culture while output is written with the binding's culture.
            DateTime parsedDate;
            if (DateTime.TryParse(value.ToString(), out parsedDate)) {
                return parsedDate.ToString(culture.DateTimeFormat.ShortDatePattern);
            }
            DateTimeOffset parsedOffsetDate;
            if (DateTimeOffset.TryParse(value.ToString(), out parsedOffsetDate)) {
                return parsedOffsetDate.ToString(culture.DateTimeFormat.ShortDatePattern);
            }
           
            // Reached only when the value's own string form did not parse; the element's inner
            // text is tried in the same DateTime-then-DateTimeOffset order.
            if (value.GetType() == typeof(XmlElement)) {
                string stringDateTime = ((XmlElement)value).InnerText;
                if (DateTime.TryParse(stringDateTime, out parsedDate)) {
                    return parsedDate.ToString(culture.DateTimeFormat.ShortDatePattern);
                } if (DateTimeOffset.TryParse(stringDateTime, out parsedOffsetDate)) {
                    return parsedOffsetDate.ToString(culture.DateTimeFormat.ShortDatePattern);
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value != null) {
                var convertedString = value.ToString();
                DateTime parsedDate;
                if (DateTime.TryParse(convertedString, out parsedDate)) {
                    return parsedDate;
                }

                DateTimeOffset parsedOffsetDate;
                if (DateTimeOffset.TryParse(convertedString, out parsedOffsetDate)) {
                    return parsedOffsetDate;
                }
            }
            // Text that parses as neither type, and null, is returned as is rather than as a date.
            return value;
        }
    }
}
