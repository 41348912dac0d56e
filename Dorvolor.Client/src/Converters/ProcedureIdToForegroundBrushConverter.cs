/*
 * Turns a procedure id bound in WPF into a SolidColorBrush for its text colour. The id is looked
 * up first among single procedures in Globals.Data.Procedures, then in
 * Globals.Data.RecallProcedures, and white is the fallback.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorvolor.Client.Converters
{
    // Provides a Brush color for the foreground of a procedure.
    public class ProcedureIdToForegroundBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Default
            SolidColorBrush converted = System.Windows.Media.Brushes.White;

            // A value that is not an int, or missing procedure data, gives the white default.
            if (!(value is int) || Globals.Data == null || Globals.Data.Procedures == null)
            {
                return converted;
            }

            // Try to find it in the procedure list
            var valFromMainProceduresList = Globals.Data.Procedures.FirstOrDefault(
                proc => proc.Id == (int)value && proc.ProcedureGroupType == Dorvolor.DataTypes.Enumerations.ProcedureGroupType.Single);

            // Only procedures whose ProcedureGroupType is Single match in the main list; a grouped
            // procedure with the same id falls through to the recall list.
            if (valFromMainProceduresList != null)
            {
                return new SolidColorBrush(Dorvolor.DataTypes.VPConverters.GetColor(valFromMainProceduresList.Foreground));
            }

            // Next, try to find it in the recall procedures list

            var valFromRecallListOfProceduresList = Globals.Data.RecallProcedures.FirstOrDefault(proc => proc.Id == (int)value);
            if (valFromRecallListOfProceduresList != null)
            {
                // A recall procedure with no stored foreground gives white rather than a colour.
                if (valFromRecallListOfProceduresList.Foreground != null)
                {
                    return
                        new SolidColorBrush(
                            Dorvolor.DataTypes.VPConverters.GetColor(
                                (int)valFromRecallListOfProceduresList.Foreground));
                }
            }

            return converted;
        }

        /// <summary>
        /// Binding back is refused, so this converter only suits one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
