/*
 * Binding converter that returns true only when a value's text parses as an int greater than zero.
 */
namespace Biometrics.BiometricsGUI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class IsPositiveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int parsed;

            // "3" gives true; "0" and "abc" give false.
            return int.TryParse(value.ToString(), out parsed) && parsed > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
