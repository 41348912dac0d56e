/*
 * Three report kinds, numbered implicitly 0 to 2, each described by its own name.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum ADSReportType {
        [Description("Standard")]
        Standard,
        [Description("Financial")]
        Financial,
        [Description("Addendum")]
        Addendum
    }
}
