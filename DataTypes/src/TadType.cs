namespace Dorvolor.DataTypes
{

    /// <summary>
    /// Enumeration for Tad types
    /// </summary>
    public enum TadType
    {
        /// <summary>
        /// No Tad
        /// </summary>
        None = 0,

        /// <summary>
        /// Tad on Buccal only
        /// </summary>
        BuccalTad = 1,

        /// <summary>
        /// Tads on Buccal and Lingual
        /// </summary>
        BuccalLingualTad = 2,

        /// <summary>
        /// Tad on Lingual only
        /// </summary>
        LingualTad = 3,

        /// <summary>
        /// Request for Buccal Tads
        /// </summary>
        BuccalTadRequest = 4,

        /// <summary>
        /// Request for Buccal and Lingual Tads
        /// </summary>
        BuccalLingualTadRequest = 5,

        /// <summary>
        /// Request for Lingual Tads
        /// </summary>
        LingualTadRequest = 6,
        /// <summary>
        /// Request for Tads to be extracted
        /// </summary>
        TadExtractionRequest = 7
    }
}
