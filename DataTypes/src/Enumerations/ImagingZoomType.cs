using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines values for the different zoom types that can be selected by the user.
    /// </summary>
    public enum ImagingZoomType
    {
        /// <summary>
        /// The Description names which mouse buttons pan and zoom in each mode, as shown to the
        /// user.
        /// </summary>
        [Description("Left-Click Pan / Right-Click Zoom")]
        Standard = 0,
        [Description("Left-Click Drag Box Zoom / Right-Click Pan")]
        DragBoxZoom = 1
    }
}
