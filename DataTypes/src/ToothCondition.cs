namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Enumeration for tooth conditions.
    /// </summary>
    public enum ToothCondition
    {
        /// <summary>
        /// No condition.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Tooth has caries.
        /// </summary>
        Caries = 1,

        /// <summary>
        /// Tooth has porcelain crown.
        /// </summary>
        CrownPorcelain = 2,

        /// <summary>
        /// Tooth has filling.
        /// </summary>
        Filling = 4,

        /// <summary>
        /// Tooth has been extracted.
        /// </summary>
        Extracted = 8,

        /// <summary>
        /// Tooth extraction requested.
        /// </summary>
        ExtractionRequest = 16,

        /// <summary>
        /// Tooth is impacted.
        /// </summary>
        Impacted = 32,

        /// <summary>
        /// Tooth has implant.
        /// </summary>
        Implant = 64,

        /// <summary>
        /// Tooth has pontic.
        /// </summary>
        Pontics = 128,

        /// <summary>
        /// Tooth has root canal.
        /// </summary>
        Endo = 256,

        /// <summary>
        /// Tooth is congenitally missing.
        /// </summary>
        CongenitallyMissing = 512,

        /// <summary>
        /// Tooth has gold crown.
        /// </summary>
        CrownGold = 1024,

        /// <summary>
        /// Tooth with PPID value "Keep".
        /// </summary>
        Keep = 2048
    }
}
