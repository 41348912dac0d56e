/*
 * Finds the earliest Date among the ledger and contract proposal transactions in a WPF grouping
 * node, skipping items of other types. As with the maximum, a subgroup's result is returned as
 * soon as that subgroup is met, so later items are not examined. Convert returns null for
 * non-group input but substitutes the current time when no transaction is found.
 */
using System;
using System.Windows.Data;
using Dorvolor.DataTypes.DataClasses;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters
{
    public class CollectionGroupToTransactionMinDateConverter : IValueConverter
    {
        private DateTime? GetMinDate(CollectionViewGroup collectionViewGroup)
        {
            DateTime? min = null;

            foreach (object item in collectionViewGroup.Items)
            {
                if (item is CollectionViewGroup)
                {
                    return GetMinDate(item as CollectionViewGroup);
                }
                else if (item is LedgerTransaction)
                {
                    // An unset min takes the first date; after that only strictly earlier dates
                    // replace it.
                    if (!min.HasValue || (item as LedgerTransaction).Date < min.Value)
                    {
                        min = (item as LedgerTransaction).Date;
                    }
                }
                else if (item is ContractProposalTransaction)
                {
                    if (!min.HasValue || (item as ContractProposalTransaction).Date < min.Value)
                    {
                        min = (item as ContractProposalTransaction).Date;
                    }
                }
            }

            return min;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is CollectionViewGroup))
            {
                return null;
            }

            DateTime? dt = GetMinDate(value as CollectionViewGroup);
            // A group whose items are neither transaction type therefore shows the current moment
            // instead of null.
            return dt.HasValue ? dt.Value : DateTime.Now;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
