using Dorvolor.DataTypes.Attributes;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the different include types for a mail merge file.
    /// </summary>
    [StaticData("miid", "miidDescr")]
    public enum MailMergeIncludeType
    {
        /// <summary>
        /// The mail merge file type is both a letter and an envelope.
        /// </summary>
        [Description( "Letter And Envelope" )]
        LetterAndEnvelope = 1,
        /// <summary>
        /// The mail merge file type is a letter only.
        /// </summary>
        [Description( "Letter Only" )]
        LetterOnly = 2
    }
}
