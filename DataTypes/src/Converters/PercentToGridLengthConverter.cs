/*
 * Turns a bound numeric value into a proportional (star) WPF GridLength, for example "30" or 30
 * becoming 30*, so percentages can size grid rows or columns.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters
{
    public class PercentToGridLengthConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is parsed from its string form with the current culture, and the culture
            // argument is not used.
            var returnValue = double.Parse(value.ToString());            
            return new GridLength(returnValue, GridUnitType.Star);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
