using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Converters
{
    /// <summary>
    /// Turns a color stored as a database int into a SolidColorBrush and back. A null or DBNull
    /// value reads as 0.
    /// </summary>
    public class DbIntToSolidColorBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            int result = 0;

            if (value != null && value != DBNull.Value && !Int32.TryParse(value.ToString(), out result))
            {
                throw new ArgumentException(
                    "Value is in incorrect format, cannot convert to solid color brush");
            }

            return new SolidColorBrush(VPConverters.GetColor(result));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            Color convertedColor = (value as SolidColorBrush).Color;
            return VPConverters.GetIntFromColor(convertedColor);
        }

        #endregion
    }
}
