using System;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines which look/display style(s) the Dental Edge grid can accept.
    /// </summary>
    [Serializable]
    public enum GridSchedulerDisplayMode
    {
        /// <summary>
        /// Magenta/black/precision/classic.
        /// </summary>
        Classic,
        /// <summary>
        /// Chrome/dark theme.
        /// </summary>
        Edge,
    }
}
