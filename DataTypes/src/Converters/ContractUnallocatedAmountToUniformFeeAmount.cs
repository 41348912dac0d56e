/*
 * Splits an account's unallocated contract amount evenly across its future fees of one kind,
 * chosen by the converter parameter as a TreatmentFeeType name. The matching future-fee list gives
 * the divisor. An empty list or an unlisted fee type leaves the divisor at 1, so the whole amount
 * comes back. Conversion is one-way.
 */
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Converters
{
    public class ContractUnallocatedAmountToUniformFeeAmount : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Missing input or a missing parameter yields an empty Money instead of an error.
            if (value == null || !(value is LedgerAccount) || parameter == null)
            {
                return new Money();
            }

            // Enum.Parse throws when the parameter text names no TreatmentFeeType member.
            TreatmentFeeType type = (TreatmentFeeType)Enum.Parse(typeof(TreatmentFeeType), parameter.ToString());
            LedgerAccount account = (value as LedgerAccount);

            var total = account.UnallocatedContractAmount;
            int count = 1;
            if (type == TreatmentFeeType.InitialFee && account.FutureInitialFees.Count > 0)
            {
                count = account.FutureInitialFees.Count;
            }
            else if (type == TreatmentFeeType.PeriodFee && account.FuturePeriodFees.Count > 0)
            {
                count = account.FuturePeriodFees.Count;
            }
            else if (type == TreatmentFeeType.Adjustment && account.FutureTreatmentFeeAdjustments.Count > 0)
            {
                count = account.FutureTreatmentFeeAdjustments.Count;
            }
            else if (type == TreatmentFeeType.RetentionFee && account.FutureRetentionFees.Count > 0)
            {
                count = account.FutureRetentionFees.Count;
            }

            // For example, 900 unallocated and three future period fees gives 300 each, through
            // Money's division operator.
            return total / count;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
