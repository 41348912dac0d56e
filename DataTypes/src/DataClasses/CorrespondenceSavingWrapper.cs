namespace Dorvolor.DataTypes.DataClasses
{
    using System;

    /// <summary>
    /// Wrapper to pass data to correspondence saving service method
    /// </summary>
    public class CorrespondenceSavingWrapper
    {
        /// <summary>
        /// Gets or sets the correspondence to save.
        /// </summary>
        /// <value>The correspondence to save.</value>
        public Correspondence CorrespondenceToSave { get; set; }

        /// <summary>
        /// Gets or sets the temp id.
        /// </summary>
        /// <value>The temp id.</value>
        public Guid TempId { get; set; }
    }
}
