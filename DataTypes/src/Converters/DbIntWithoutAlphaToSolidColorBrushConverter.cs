/*
 * Wraps DbIntToSolidColorBrushConverter and makes brushes whose color has zero alpha opaque,
 * keeping their red, green and blue; ConvertBack delegates unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters
{
    public class DbIntWithoutAlphaToSolidColorBrushConverter : IValueConverter
    {

        /// <summary>
        /// One shared instance serves every converter of this type.
        /// </summary>
        private static DbIntToSolidColorBrushConverter _converter = 
            new DbIntToSolidColorBrushConverter();
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            SolidColorBrush result = _converter.Convert(value,targetType,parameter,culture) as
                                     SolidColorBrush;
            // A nonzero alpha is kept as it is; otherwise FromRgb rebuilds the color with alpha
            // 255, so A 0, R 255, G 0, B 0 becomes opaque red.
            if (result.Color.A != 0)
                return result;
            return 
                new SolidColorBrush(Color.FromRgb(result.Color.R, result.Color.G, result.Color.B));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            return _converter.ConvertBack(value,targetType,parameter,culture);
        }

        #endregion
    }
}
