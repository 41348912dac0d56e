/*
 * Exposes a Money's Amount as a decimal for editing and turns parsed decimal text back into Money.
 */
using System;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters {
    public class MoneyToDecimalConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null) return Money.MoneyFromBaseCurrency(0L);
            return ((Money)value).Amount;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            decimal returnValue = 0;
            if (value == null) return Money.MoneyFromBaseCurrency(0L);
            if (decimal.TryParse(value.ToString(), out returnValue)) return (Money)returnValue;
            // Text that is not a decimal yields a Money of -1 rather than the base-currency zero
            // that null input gets.
            return new Money(-1m);
        }
    }
}
