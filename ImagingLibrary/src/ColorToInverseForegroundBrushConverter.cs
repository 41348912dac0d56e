using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters
{
    /// <summary>
    /// Turns a background Color into a black or white text brush that stays readable on it: black
    /// on light colours, white on dark ones (by luminance 0.299 R + 0.587 G + 0.114 B against
    /// 128). A value that is not a Color gives black.
    /// </summary>
    public class ColorToInverseForegroundBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Color))
            {
                return Brushes.Black;
            }
            Color color = (Color)value;
            double luminance = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
            return luminance < 128 ? Brushes.White : Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
