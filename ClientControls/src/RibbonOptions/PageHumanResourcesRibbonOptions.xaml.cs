/*
 * Shows the ribbon bars of the Human Resources tab in a tree, next to a panel for the selected
 * entry. When a non-null RibbonTab is assigned to Tab, the tab's RibbonBar children, ordered by
 * Header, go to RibbonOptionsHelper.PopulateRootTreeViewItem under the label "Human Resources".
 * The item it returns replaces the tree's contents. A tree selection then shows the selected
 * item's Tag in grdSelectedItem.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfRibbon;
    using Dorvolor.Client.Controls.ClientControls.Helpers;

    /// <summary>
    /// Interaction logic for PageHumanResourcesRibbonOptions.xaml
    /// </summary>
    public partial class PageHumanResourcesRibbonOptions : OurBaseEditorPage {
        public RibbonTab Tab {
            get {
                return (RibbonTab)GetValue(TabProperty);
            }
            set {
                SetValue(TabProperty, value);
            }
        }

        public static readonly DependencyProperty TabProperty =
            DependencyProperty.Register("Tab",
            typeof(RibbonTab),
            typeof(PageHumanResourcesRibbonOptions),
            new FrameworkPropertyMetadata(OnTabChanged));

        /// <summary>
        /// The static callback required by the registration forwards to the virtual instance
        /// method, so a derived page can override the rebuild.
        /// </summary>
        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((PageHumanResourcesRibbonOptions)d).OnTabChanged(e);
        }

        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            if (e.NewValue == null)
                return;

            // Clearing before adding makes each new tab replace the old root item rather than
            // adding a second one.
            tvRibbonBars.Items.Clear();

            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Human Resources",
                    ((e.NewValue as RibbonTab)
                        .Content as RibbonBarPanel).Children
                        .OfType<RibbonBar>()
                        .OrderBy(o => o.Header)
                        .ToArray(),
                    this
                )
            );
        }
        public PageHumanResourcesRibbonOptions() {
            InitializeComponent();
        }

        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // Emptied on every selection change. An item without a Tag, or a cleared selection,
            // leaves the panel blank.
            this.grdSelectedItem.Children.Clear();

            TreeViewItem Item = (sender as TreeView).SelectedItem as TreeViewItem;

            if (Item != null && Item.Tag != null)
                this.grdSelectedItem.Children.Add(Item.Tag as HeaderContentControl);
        }
    }
}
