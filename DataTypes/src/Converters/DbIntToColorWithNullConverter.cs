/*
 * Maps a nullable integer to a Color through VPConverters.GetColor, and maps a Color back through
 * VPConverters.GetIntFromColor, with zero standing for null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters {
    public class DbIntToColorWithNullConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            int intValue = 0;
            // A null value falls back to the parameter. No parameter gives zero. An int or numeric
            // string is parsed, so parameter "5" yields GetColor(5). A Color parameter is returned
            // directly, and anything else throws.
            if (value == null && parameter == null) {
                intValue = 0;
            } else if (value == null) {
                if (parameter.GetType() == typeof(int) || parameter.GetType() == typeof(string)) {
                    if (!int.TryParse(parameter.ToString(), out intValue)) {
                        throw new ArgumentException("Parameter is in incorrect format, cannot convert to Color");
                    }
                } else {
                    if (parameter is Color) return parameter;
                    throw new ArgumentException("Parameter is in incorrect format, cannot convert to Color");
                }
            } else if (!int.TryParse(value.ToString(), out intValue)) {
                throw new ArgumentException("Value is in incorrect format, cannot convert to Color");
            }
            return VPConverters.GetColor(intValue);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            int intValue = VPConverters.GetIntFromColor((Color)value);
            // Zero becomes null, so the null-value, null-parameter path of Convert maps back to
            // null.
            if (intValue == 0) return null;
            return intValue;
        }
    }
}
