namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for types of numbering used in tooth charts.
    /// </summary>
    public enum ToothNumberingType
    {
        /// <summary>
        /// Universal numbering.
        /// </summary>
        Universal = 0,

        /// <summary>
        /// FDI/Notation numbering.
        /// </summary>
        FdiNotation = 1,

        /// <summary>
        /// Palmer/Notation numbering.
        /// </summary>
        PalmerNotation = 2,

        /// <summary>
        /// Universal numbering with extract only action.
        /// </summary>
        UniversalExtractOnly = 3,

        /// <summary>
        /// FDI/Notation numbering with extract only action.
        /// </summary>
        FdiNotationExtractOnly = 4,

        /// <summary>
        /// Palmer/Notation numbering with extract only action.
        /// </summary>
        PalmerNotationExtractOnly = 5
    }
}
