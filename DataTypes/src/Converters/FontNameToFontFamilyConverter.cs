/*
 * Turns a font name into a FontFamily for binding, defaulting to Arial when the value is null, and
 * reads the family's Source name back.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters {
    public class FontNameToFontFamilyConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null) return new FontFamily("Arial");
            try {
                return new FontFamily(value.ToString());
            } catch (Exception) {
                throw new ArgumentException("Value is in incorrect format, cannot convert to Font Family");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var fontName = (value as FontFamily).Source;
            return fontName;
        }
    }
}
