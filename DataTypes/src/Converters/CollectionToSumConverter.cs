/*
 * Sums one numeric property across the items of a list and returns the total as Money. The
 * property name comes from the converter parameter, falling back to Amount, and is looked up on
 * the type of the first item.
 */
using System;
using System.Collections;
using System.Windows.Data;
using System.Reflection;

namespace Dorvolor.DataTypes.Converters
{
    public class CollectionToSumConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            if (!(value is IList))
                return default(Money);

            var list = value as IList;
            // Non-lists and empty lists return default(Money) without looking at any property.
            if (list.Count == 0)
                return default(Money);

            var propertyName = 
            (parameter is string && !string.IsNullOrWhiteSpace(parameter.ToString()))?
                parameter.ToString():"Amount";

            // Every item is later read through this one PropertyInfo taken from the first item's
            // type.
            PropertyInfo propertyData = list[0].GetType().GetProperty(propertyName);
            if(propertyData == null)
                return default(Money);

            decimal result = 0;

            try
            {
                // Null property values count as zero through Convert.ToDecimal. If a read or a
                // conversion throws, the loop stops and the sum so far is returned; for example,
                // 10 and 5.5 followed by a failing item give 15.5.
                foreach (var listItem in list)
                {
                    result+=
                        System.Convert.ToDecimal(propertyData.GetValue(listItem, null));
                }
            }
            catch { }

            return (Money) result;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
