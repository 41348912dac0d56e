/*
 * Converts between text and int, falling back to zero whenever the text is null, blank or not a
 * valid integer.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters {
    public class StringToIntegerConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            int intResult;
            return value != null && int.TryParse(value.ToString(), out intResult) ? intResult : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            try {
                string strValue = value.ToString();
                if (string.IsNullOrWhiteSpace(strValue)) return 0;
                return int.Parse(strValue);
            } catch {
                return 0;
            }
        }
    }
}
