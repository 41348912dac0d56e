namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines constants for Imaging setting that indicates if images that are moved should be automatically deleted or should a prompt occur.
    /// </summary>
    public enum ImagingImportDeleteType
    {
        /// <summary>
        /// Explicit values, so a stored setting keeps its meaning if members are reordered.
        /// </summary>
        Never=0,
        Prompt=1,
        Always=2
    }
}
