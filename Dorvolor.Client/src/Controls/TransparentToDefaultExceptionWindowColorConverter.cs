using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.Client.Controls
{
    /// <summary>
    /// Gives the error window the system window colour while its content border has no colour of
    /// its own (null or fully transparent); any other brush is passed through.
    /// </summary>
    public class TransparentToDefaultExceptionWindowColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            if (value == null || (brush != null && brush.Color.A == 0))
            {
                return SystemColors.WindowBrush;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
