using System.Collections.Generic;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the different display styles that the LightBar control may choose to use when it is displayed.
    /// </summary>
    public enum LightBarStyle
    {
        /// <summary>
        /// Implicit values from 0, so Location is the default.
        /// </summary>
        Location,
        Queue
    }
}
