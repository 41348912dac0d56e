using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Represents the different method of claim submission acceptable for a plan.
    /// </summary>
    [Serializable]
    public enum InsuranceSubmissionType
    {
        /// <summary>
        /// All is shown as prompting for the type, not as allowing both without a choice.
        /// </summary>
        [Description( "Prompt for type" )]
        All,
        [Description( "Paper" )]
        PaperOnly,
        [Description( "Electronic" )]
        ElectronicOnly
    }
}
