/*
 * Selectable date formats for Imaging. Member names follow .NET custom format letters (d, dd, M,
 * MM, MMM, yy, yyyy), and each Description shows a sample date in that format.
 */
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines constants that represent selectable date formats for dates in the Imaging software.
    /// </summary>
    public enum ImagingDateFormat
    {
        /// <summary>
        /// Mdyyyy is 0, which makes it default(ImagingDateFormat), so an unset field reads as this
        /// format.
        /// </summary>
        [Description("1/30/2011")]
        Mdyyyy = 0,
        [Description("1/30/11")]
        Mdyy = 1,
        [Description("01/30/11")]
        MMddyy = 2,
        [Description("01/30/2011")]
        MMddyyyy = 3,
        [Description("01 Jan 11")]
        ddMMMyy = 4,
        [Description("01 Jan 2011")]
        ddMMMyyyy = 5,
        [Description("Jan 1, 2011")]
        MMMdyyyy = 6,
        [Description("30/1/2011")]
        dMyyyy = 7,
        [Description("30/1/11")]
        dMyy = 8,
        [Description("30/01/11")]
        ddMMyy = 9,
        [Description("30/01/2011")]
        ddMMyyyy = 10,
    }
}
