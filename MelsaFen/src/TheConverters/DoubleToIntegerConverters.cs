using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace MelsaFen.TheConverters
{
    /// <summary>
    /// Shows an integer setting in a slider or a text box and writes back the rounded whole number.
    /// </summary>
    public class DoubleToIntegerConverter : IValueConverter
    {
        protected virtual double Factor
        {
            get { return 1; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double shown = System.Convert.ToDouble(value, culture) / Factor;
            return targetType == typeof(string) ? shown.ToString(culture) : (object)shown;
        }

        /// <summary>
        /// Text that is not a number leaves the setting as it was.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double shown;
            if (!double.TryParse(System.Convert.ToString(value, culture), NumberStyles.Float, culture, out shown))
                return DependencyProperty.UnsetValue;
            return (int)Math.Round(shown * Factor);
        }
    }

    /// <summary>
    /// The same for settings kept at ten times the shown value: a setting of 250 shows as 25.
    /// </summary>
    public class DoubleToInteger10XConverter : DoubleToIntegerConverter
    {
        protected override double Factor
        {
            get { return 10; }
        }
    }
}
