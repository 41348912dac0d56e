using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters
{
    /// <summary>
    /// Passes a bool on, negated when the parameter is "Inverse"; to a Visibility target true
    /// gives Visible and false Collapsed.
    /// </summary>
    public class BooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = value is bool && (bool)value;
            if ("Inverse".Equals(parameter))
            {
                result = !result;
            }
            if (targetType == typeof(Visibility))
            {
                return result ? Visibility.Visible : Visibility.Collapsed;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = value is bool ? (bool)value : value is Visibility && (Visibility)value == Visibility.Visible;
            return "Inverse".Equals(parameter) ? !result : result;
        }
    }
}
