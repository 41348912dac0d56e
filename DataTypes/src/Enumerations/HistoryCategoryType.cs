using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines the ALTER type history categories that can be inserted in the history.
    /// </summary>
    [Serializable]
    public enum HistoryCategoryType
    {
        /// <summary>
        /// No specific category.
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,
        /// <summary>
        /// Notepad entries in history.
        /// </summary>
        [Description("Notepad")]
        Notepad = 1,
        /// <summary>
        /// Correspondence entries in history.
        /// </summary>
        [Description("Correspondence History")]
        CorrespondenceHistory = 2,
        /// <summary>
        /// Practice entries in history.
        /// </summary>
        [Description("Practice")]
        Practice = 3
    }
}
