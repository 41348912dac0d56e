using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// The code set of an insurance detail's diagnostic codes, stored as an int; each value is the
    /// ICD revision number.
    /// </summary>
    public enum DiagnosticCodeType
    {
        [Description("ICD-9")]
        ICD9 = 9,
        [Description("ICD-10")]
        ICD10 = 10
    }
}
