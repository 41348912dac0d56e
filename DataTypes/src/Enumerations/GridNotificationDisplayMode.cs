using System;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Implicit values, so Collapsed is 0 and the default.
    /// </summary>
    [Serializable]
    public enum GridNotificationDisplayMode
    {
        /// <summary>
        /// The notification bar is collapsed.
        /// </summary>
        Collapsed,
        /// <summary>
        /// The notification bar is expanded.
        /// </summary>
        Extended
    }
}
