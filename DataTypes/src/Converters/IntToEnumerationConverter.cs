/*
 * Converts an integer into a value of the enum type passed as the converter parameter, ignoring
 * targetType, and converts back with an unboxing cast to int.
 */
using System;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters
{
    [ValueConversion(typeof(int), typeof(Enum))]
    public class IntToEnumerationConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return Enum.ToObject(parameter as Type, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            // Works when the boxed enum's underlying type is int; other underlying types throw
            // InvalidCastException.
            return (int)value;
        }

        #endregion
    }
}
