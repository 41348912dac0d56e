/*
 * Converts a list of contract class ids into readable text for one-way WPF bindings, and defines a
 * routed event argument that reports whether a contract structure edit was cancelled. The
 * converter looks up ids in the shared Globals.Data list, which includes inactive classes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    public class ContractStructureEditorEventArgs : RoutedEventArgs
    {
        public ContractStructureEditorEventArgs(bool wasCancelled)
        {
            WasCancelled = wasCancelled;
        }
        public ContractStructureEditorEventArgs() { }

        public bool WasCancelled { get; set; }
    }

    internal class ContractClassesToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a List<int>, including null, gives the "none" text.
            var classIds = value as System.Collections.Generic.List<int>;
            if ((classIds == null) ||
                (classIds.Count == 0) ||
                (Globals.Data == null) ||
                (Globals.Data.ContractClassesWithInactive == null))
            {
                return Messages.NoneLowerCase;
            }

            // Ids with no matching class are skipped, and names follow the class list's order
            // rather than the id order.
            var classes = Globals.Data.ContractClassesWithInactive.FindAll(cc => classIds.Contains(cc.Id));
            if (classes.Count == 0)
            {
                return Messages.NoneLowerCase;
            }

            var classNamesString = classes.Aggregate(string.Empty, (str, cc) => str + cc.Description + ", ");
            // Drops the trailing separator, so "Gold, Silver, " becomes "Gold, Silver".
            return classNamesString.Substring(0, classNamesString.Length - ", ".Length);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding that writes back would throw here.
            throw new NotSupportedException();
        }
    }

}
