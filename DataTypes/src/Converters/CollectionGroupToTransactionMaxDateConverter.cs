/*
 * Finds the latest Date among the ledger and contract proposal transactions in a WPF grouping
 * node, for display with the group. Items of other types are skipped. When a subgroup is met, its
 * own result is returned at once, so a nested group takes its value from its first subgroup.
 * Non-group input, or a group with no transactions, yields null.
 */
using System;
using System.Windows.Data;
using Dorvolor.DataTypes.DataClasses;
using System.Globalization;

namespace Dorvolor.DataTypes.Converters
{
    public class CollectionGroupToTransactionMaxDateConverter : IValueConverter
    {
        private DateTime? GetMaxDate(CollectionViewGroup collectionViewGroup)
        {
            DateTime? max = null;

            foreach (object item in collectionViewGroup.Items)
            {
                if (item is CollectionViewGroup)
                {
                    return GetMaxDate(item as CollectionViewGroup);
                }
                else if (item is LedgerTransaction)
                {
                    // The first transaction seeds max, and after that only strictly later dates
                    // replace it; for example, Monday, Friday, Wednesday gives Friday.
                    if ((!max.HasValue) || (item as LedgerTransaction).Date > max.Value)
                    {
                        max = (item as LedgerTransaction).Date;
                    }
                }
                else if (item is ContractProposalTransaction)
                {
                    if ((!max.HasValue) || (item as ContractProposalTransaction).Date > max.Value)
                    {
                        max = (item as ContractProposalTransaction).Date;
                    }
                }
            }

            return max;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is CollectionViewGroup))
            {
                return null;
            }

            return GetMaxDate(value as CollectionViewGroup);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
