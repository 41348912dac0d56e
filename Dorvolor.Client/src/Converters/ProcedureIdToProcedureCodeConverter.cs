/*
 * Maps a procedure id to short display text. It returns the Abbr of a matching single procedure,
 * else the Code of a matching recall procedure, else an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Dorvolor.Client.Converters
{
    // Provides a ProcedureCode for a given procedure id.
    public class ProcedureIdToProcedureCodeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // A value that is not an int, or missing procedure data, yields an empty string rather
            // than null.
            if (!(value is int) || Globals.Data == null || Globals.Data.Procedures == null)
            {
                return string.Empty;
            } 

            // Try to find it in the procedure list
            var valFromMainProceduresList = Globals.Data.Procedures.FirstOrDefault(
                proc => proc.Id == (int)value && proc.ProcedureGroupType == Dorvolor.DataTypes.Enumerations.ProcedureGroupType.Single);

            if (valFromMainProceduresList != null)
            {
                return valFromMainProceduresList.Abbr;
            }

            // Next, try to find it in the recall procedures list

            var valFromRecallListOfProceduresList = Globals.Data.RecallProcedures.FirstOrDefault(proc => proc.Id == (int)value);
            if (valFromRecallListOfProceduresList != null)
            {
                // Code is returned as stored, so a recall procedure whose Code is null yields null
                // here.
                return valFromRecallListOfProceduresList.Code;
            }

            return string.Empty;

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
