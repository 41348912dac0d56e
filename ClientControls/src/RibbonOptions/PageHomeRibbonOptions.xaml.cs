/*
 * Lists the ribbon bars of one ribbon tab as a tree and shows the detail control of the selected
 * tree item. Setting Tab rebuilds the tree. The tab's RibbonBar children, ordered by Header, are
 * passed with the root label "Home" to RibbonOptionsHelper.PopulateRootTreeViewItem, and the item
 * it returns becomes the only root. Selecting an item moves that item's Tag into grdSelectedItem.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfRibbon;
    using Dorvolor.Client.Controls.ClientControls.Helpers;

    /// <summary>
    /// Interaction logic for PageHomeRibbonOptions.xaml
    /// </summary>
    public partial class PageHomeRibbonOptions : OurBaseEditorPage {
        public RibbonTab Tab {
            get {
                return (RibbonTab)GetValue(TabProperty);
            }
            set {
                SetValue(TabProperty, value);
            }
        }

        /// <summary>
        /// The change callback runs only when the stored value actually changes, so assigning the
        /// tab that is already set does not rebuild the tree.
        /// </summary>
        public static readonly DependencyProperty TabProperty =
            DependencyProperty.Register("Tab",
            typeof(RibbonTab),
            typeof(PageHomeRibbonOptions),
            new FrameworkPropertyMetadata(OnTabChanged));

        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((PageHomeRibbonOptions)d).OnTabChanged(e);
        }

        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            // Setting Tab back to null leaves the tree holding the previous tab's items.
            if (e.NewValue == null)
                return;

            tvRibbonBars.Items.Clear();

            // The tab's Content is expected to be a RibbonBarPanel. Children that are not
            // RibbonBar are skipped by OfType, and the page itself is passed on to the helper.
            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Home",
                    ((e.NewValue as RibbonTab)
                        .Content as RibbonBarPanel).Children
                        .OfType<RibbonBar>()
                        .OrderBy(o => o.Header)
                        .ToArray(),
                    this
                )
            );
        }

        public PageHomeRibbonOptions() {
            InitializeComponent();
        }

        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // Clearing first keeps at most one detail control in the grid and detaches the
            // previous one, so it can be added again later.
            this.grdSelectedItem.Children.Clear();

            TreeViewItem Item = (sender as TreeView).SelectedItem as TreeViewItem;

            if (Item != null && Item.Tag != null)
                this.grdSelectedItem.Children.Add(Item.Tag as HeaderContentControl);
        }
    }
}
