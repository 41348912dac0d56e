/*
 * Subtracts the converter parameter from a double value, but only when the value is larger, and
 * adds the parameter back on ConvertBack.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters {
    [ValueConversion(typeof(double), typeof(double))]
    public class MinusConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            double firstValue = (double)value;
            double secondValue = System.Convert.ToDouble(parameter);
            double returnValue = firstValue;
            // With value 10 and parameter 3 the result is 7, while value 2 stays 2 instead of
            // becoming -1.
            if (firstValue > secondValue) {
                returnValue = firstValue - secondValue;
            }
            return returnValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            double valueToConvertBack = (double)value;
            double returnValue = valueToConvertBack + System.Convert.ToDouble(parameter);
            return returnValue;
        }
    }
}
