using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.ResizePanel {
    /// <summary>
    /// Adds nothing beyond its own default style key, so a theme can style widget panels apart from
    /// other auto-resize panels.
    /// </summary>
    public class WidgetResizePanel : AutoResizePanel {
        // Static constructor to set the default style key.

        static WidgetResizePanel() {
            // Set the DefaultStyleKey property to the type of the control
            // so that the control finds and references the appropriate
            // generic theme file.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WidgetResizePanel),
                new FrameworkPropertyMetadata(typeof(WidgetResizePanel)));
        }

        public WidgetResizePanel() { }
    }
}
