/*
 * Maps a boolean to text decorations, the underline collection for true and none otherwise, and
 * maps a decoration collection back to a boolean by comparing it with the underline collection.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters
{
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class BooleanToUnderlinedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
        object parameter, CultureInfo culture)
        {
            bool returnValue = System.Convert.ToBoolean(value);

            if (returnValue == true)
            {
                return TextDecorations.Underline;
            }
            else
            {
                // A null decoration collection leaves the text without underline or any other
                // decoration.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType,
        object parameter, CultureInfo culture)
        {
            System.Windows.TextDecorationCollection returnValue = (System.Windows.TextDecorationCollection)value;

            // A null value or any other collection converts back to false.
            if (returnValue == TextDecorations.Underline)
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
