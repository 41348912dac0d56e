using System;
using System.Globalization;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters
{
    /// <summary>
    /// Negates a bool both ways; anything that is not true counts as false.
    /// </summary>
    public class BooleanToNotBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
