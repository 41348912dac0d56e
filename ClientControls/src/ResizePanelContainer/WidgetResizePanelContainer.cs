using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes;
using System.Windows.Data;

namespace Dorvolor.Client.Controls.ClientControls.ResizePanelContainer
{
    public class WidgetResizePanelContainer : AutoResizePanelContainer
    {
        // Static constructor to set the default style key.

        static WidgetResizePanelContainer() {
            // Set the DefaultStyleKey property to the type of the control
            // so that the control finds and references the appropriate
            // generic theme file.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WidgetResizePanelContainer),
                new FrameworkPropertyMetadata(typeof(WidgetResizePanelContainer)));
        }

        /// <summary>
        /// Binds the forced expanded mode to the user's dashboard-expanded setting, so every
        /// container follows that setting as it changes. A local value set later replaces this
        /// binding.
        /// </summary>
        public WidgetResizePanelContainer() {
            var binding = new Binding("InDashboardPanelExpandedMode");
            binding.Source = Dorvolor.Client.SettingsWrapper.Default;
            this.SetBinding(ForceExpandedModeProperty, binding);
        }
    }
}
