using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace Dorvolor.Client.Converters
{
    /// <summary>
    /// A class to convert from a status id.
    /// </summary>
    public class StatusIdToStatusCodeConverter : IValueConverter
    {
        /// <summary>
        /// Convert an int ID value to a text status string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-int values, missing data, or an unknown id all show as an empty string.
            if (value == null || !(value is int)
                || Globals.Data == null || Globals.Data.Statuses == null)
            {
                return string.Empty;
            }

            var status = Globals.Data.Statuses.FirstOrDefault(stat => stat.Id == (int)value);

            if (status == null)
            {
                return string.Empty;
            }

            return status.Abbreviation;

        }

        /// <summary>
        /// Converting a status string back to an id is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
