using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the different include types for a mail merge file.
    /// </summary>
    public enum MergeIncludeType
    {
        /// <summary>
        /// Unknown is 0, EnvelopeAndLetter 1 and LetterOnly 2.
        /// </summary>
        Unknown,
        EnvelopeAndLetter = 1,
        LetterOnly
    }
}
