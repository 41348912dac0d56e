// Stand-ins for the vendor's dock layout (not served by any registry), written from their callers
// (MelsaFen): a DockSite docks SplitPanels to its sides (the last one fills the rest), a
// SplitPanel shares its room among its DockWindowGroups, and a DockWindowGroup shows its
// DockWindows as tabs.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevComponents.WpfDock
{
    public class DockWindowGroup : TabControl
    {
        /// <summary>The selected window, or null.</summary>
        public DockWindow SelectedDockWindow
        {
            get { return SelectedItem as DockWindow; }
        }

        /// <summary>Hides the group while it has windows and all of them are auto-hidden.</summary>
        internal void UpdateVisibility()
        {
            bool hidden = Items.Count > 0;
            foreach (object item in Items)
            {
                DockWindow window = item as DockWindow;
                if (window == null || !window.IsAutoHide)
                    hidden = false;
            }
            Visibility = hidden ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public class SplitPanel : UniformGrid
    {
        public SplitPanel()
        {
            Columns = 1;
        }
    }

    public class DockSite : DockPanel
    {
        /// <summary>The side a child of the DockSite is docked to; the same property as DockPanel.Dock.</summary>
        public static readonly DependencyProperty DockProperty = DockPanel.DockProperty.AddOwner(typeof(DockSite));

        public static Dock GetDock(UIElement element)
        {
            return (Dock)element.GetValue(DockProperty);
        }

        public static void SetDock(UIElement element, Dock dock)
        {
            element.SetValue(DockProperty, dock);
        }
    }
}
