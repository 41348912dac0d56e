/*
 * Maps a boolean to a FontStyle for binding, Italic for true and Normal otherwise, and maps a
 * FontStyle back by comparing it with Italic.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters
{
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class BooleanToItalicsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
        object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean treats null as false and accepts convertible values such as the
            // string "True".
            bool returnValue = System.Convert.ToBoolean(value);

            if (returnValue == true)
            {
                return FontStyles.Italic;
            }
            else
            {
                return FontStyles.Normal;
            }
        }

        public object ConvertBack(object value, Type targetType,
        object parameter, CultureInfo culture)
        {
            FontStyle returnValue = (FontStyle)value;

            // Any other style, Oblique included, converts back to false.
            if (returnValue == FontStyles.Italic)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
