/*
 * Shows a time value as text in the binding culture's short time pattern and parses edited text
 * back to a DateTime. Convert accepts a DateTime, any value whose string form parses as one, or an
 * XmlElement whose inner text does, and returns an empty string otherwise; there is no
 * DateTimeOffset branch.
 */
using System;
using System.Windows.Data;
using System.Xml;

namespace Dorvolor.DataTypes.Converters {
    public class DateTimeToShortTimeStringConverter:IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null) return string.Empty;
            if (value.GetType() == typeof(System.DateTime)) {
                return ((DateTime)value).ToString(culture.DateTimeFormat.ShortTimePattern);
            }
            DateTime parsedDate;
            if (DateTime.TryParse(value.ToString(), out parsedDate)) {
                return parsedDate.ToString(culture.DateTimeFormat.ShortTimePattern);
            }
            if (value.GetType() == typeof(XmlElement)) {
                string stringDateTime = ((XmlElement)value).InnerText;
                if (DateTime.TryParse(stringDateTime, out parsedDate)) {
                    return parsedDate.ToString(culture.DateTimeFormat.ShortTimePattern);
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var convertedString = value.ToString();
            DateTime parsedDate;
            if (DateTime.TryParse(convertedString, out parsedDate)) {
                return parsedDate;
            }
            // Text that does not parse comes back unchanged instead of as a DateTime.
            return value;
        }
    }
}
