using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines constants that enumerate the InsuranceCodeType static table (using the Character Long Description).
    /// </summary>
    [StaticData(TableName = "InsuranceCodeType", PrimaryKeyColumnName = "inctId", DescriptionColumnName = "inctDescr")]
    public enum InsuranceCodeType
    {
        /// <summary>
        /// ADA code type.
        /// </summary>
        [Description("CDT/ADA")]
        Ada = 1,
        /// <summary>
        /// ICD-9 code tpype.
        /// </summary>
        [Description("ICD-9")]
        Icd9 = 2,
        /// <summary>
        /// ICD-10 code type.
        /// </summary>
        [Description("ICD-10")]
        Icd10 = 3
    }
}
