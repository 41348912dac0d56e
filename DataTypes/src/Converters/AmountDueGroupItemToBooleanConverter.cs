/*
 * Turns a WPF grouping node into a boolean for bindings. Non-group values give false and
 * bottom-level groups give true. Other groups give true only when HasAmountDue, searching nested
 * subgroups depth-first, finds an item whose AmountDue.Amount is above zero. Conversion is
 * one-way.
 */
using System;
using System.Windows.Data;
using Dorvolor.DataTypes.DataClasses;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters
{
    public class AmountDueGroupItemToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is CollectionViewGroup)
            {
                // Bottom-level groups report true without their items being inspected.
                if ((value as CollectionViewGroup).IsBottomLevel)
                {
                    return true;
                }
                else
                {
                    return HasAmountDue(value as CollectionViewGroup);
                }
            }

            return false;
        }

        private bool HasAmountDue(CollectionViewGroup collectionViewGroup)
        {
            foreach (object item in collectionViewGroup.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // Returns true as soon as any subgroup has an amount due; otherwise later
                    // sibling subgroups are examined too.
                    if (HasAmountDue(item as CollectionViewGroup))
                    {
                        return true;
                    }
                }
                else if ((item as LedgerAccount).AmountDue.Amount > 0)
                {
                    // Only a positive amount counts: an amount of 0 or -5 keeps the search going,
                    // and a group with no such item yields false.
                    return true;
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
