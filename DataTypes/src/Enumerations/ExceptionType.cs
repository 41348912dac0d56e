/*
 * Exception kinds numbered 0 to 6 in declaration order, each with a Description that spells out
 * the member name with spaces. The two InvalidPrinter members split a printer failure into the
 * case with no printer and the case with invalid settings.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum ExceptionType {
        [Description("Exception")]                                      Exception,
        [Description("Argument Exception")]                             ArgumentException,
        [Description("Argument Null Exception")]                        ArgumentNullException,
        [Description("Invalid Printer Exception No Printer")]           InvalidPrinterExceptionNoPrinter,
        [Description("Invalid Printer Exception Invalid Settings")]     InvalidPrinterExceptionInvalidSettings,
        [Description("Directory Not Found Exception")]                  DirectoryNotFoundException,
        [Description("File Not Found Exception")]                       FileNotFoundException
    }
}
