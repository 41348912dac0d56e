/*
 * Video views numbered 0 to 5, each with a display Description and a short lowercase Abbreviation,
 * e.g. "uo" for UpperOcclusal. All comes last, at 5, and abbreviates to "all".
 */
using Dorvolor.DataTypes.Attributes;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    public enum ClinCheckVideoFormat
    {
        [Description("Anterior"), Abbreviation("an")]
        Anterior,
        [Description("Upper Occlusal"), Abbreviation("uo")]
        UpperOcclusal,
        [Description("Lower Occlusal"), Abbreviation("lo")]
        LowerOcclusal,
        [Description("Right Buccal"), Abbreviation("rb")]
        RightBuccal,
        [Description("Left Buccal"), Abbreviation("lb")]
        LeftBuccal,
        [Description("All"), Abbreviation("all")]
        All
    }
}
