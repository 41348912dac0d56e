using System.ComponentModel;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration that represents the state of a spacer indicator.
    /// </summary>
    public enum SpacerType
    {
        /// <summary>
        /// No spacer indicator.
        /// </summary>
        None = 0,

        /// <summary>
        /// General spacer indicator.
        /// </summary>
        [Description("Spacer")]
        Spacer = 1,

        /// <summary>
        /// General IPR spacer indicator (no amount specified).
        /// </summary>
        [Description("IPR")]
        Ipr = 2,

        /// <summary>
        /// IPR spacer indicator with amount (0.1 mm).
        /// </summary>
        [Description("IPR (0.1 mm)")]
        Ipr1 = 3,

        /// <summary>
        /// IPR spacer indicator with amount (0.2 mm).
        /// </summary>
        [Description("IPR (0.2 mm)")]
        Ipr2 = 4,

        /// <summary>
        /// IPR spacer indicator with amount (0.3 mm).
        /// </summary>
        [Description("IPR (0.3 mm)")]
        Ipr3 = 5,

        /// <summary>
        /// IPR spacer indicator with amount (0.4 mm).
        /// </summary>
        [Description("IPR (0.4 mm)")]
        Ipr4 = 6,

        /// <summary>
        /// IPR spacer indicator with amount (0.5 mm).
        /// </summary>
        [Description("IPR (0.5 mm)")]
        Ipr5 = 7,

        /// <summary>
        /// IPR spacer indicator with amount (0.6 mm).
        /// </summary>
        [Description("IPR (0.6 mm)")]
        Ipr6 = 8,

        /// <summary>
        /// IPR spacer indicator with amount (0.7 mm).
        /// </summary>
        [Description("IPR (0.7 mm)")]
        Ipr7 = 9,

        /// <summary>
        /// IPR spacer indicator with amount (0.8 mm).
        /// </summary>
        [Description("IPR (0.8 mm)")]
        Ipr8 = 10,

        /// <summary>
        /// IPR spacer indicator with amount (0.9 mm).
        /// </summary>
        [Description("IPR (0.9 mm)")]
        Ipr9 = 11,

        /// <summary>
        /// IPR spacer indicator with amount (1.0 mm).
        /// </summary>
        [Description("IPR (1.0 mm)")]
        Ipr10 = 12
    }
}
