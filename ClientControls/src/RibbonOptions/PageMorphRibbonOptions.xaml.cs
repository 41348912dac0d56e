/*
 * Lists the Morph tab's ribbon bars in a tree and shows the selected bar's detail control beside
 * it, leaving out the bar headed "Tool Options". When Tab receives a RibbonTab, the remaining
 * RibbonBar children, ordered by Header, are given to RibbonOptionsHelper.PopulateRootTreeViewItem
 * under the label "Morph". The returned root item replaces the tree's contents. Selecting a tree
 * item shows its Tag in grdSelectedItem.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfRibbon;
    using Dorvolor.Client.Controls.ClientControls.Helpers;

    /// <summary>
    /// Interaction logic for PageMorphRibbonOptions.xaml
    /// </summary>
    public partial class PageMorphRibbonOptions : OurBaseEditorPage {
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
            typeof(PageMorphRibbonOptions),
            new FrameworkPropertyMetadata(OnTabChanged));

        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((PageMorphRibbonOptions)d).OnTabChanged(e);
        }

        /// <summary>
        /// Runs on each change of Tab. A null value keeps the existing tree.
        /// </summary>
        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            if (e.NewValue == null)
                return;

            tvRibbonBars.Items.Clear();

            // Bars whose Header text is exactly "Tool Options" are filtered out before sorting.
            // Header.ToString() is called on every bar, so each RibbonBar here needs a non-null
            // Header.
            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Morph",
                    ((e.NewValue as RibbonTab)
                        .Content as RibbonBarPanel).Children
                        .OfType<RibbonBar>()
                        .Where(w => w.Header.ToString() != "Tool Options")
                        .OrderBy(o => o.Header)
                        .ToArray(),
                    this
                )
            );
        }

        public PageMorphRibbonOptions() {
            InitializeComponent();
        }

        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // Removing the old child first ensures the grid holds only the control for the current
            // selection.
            this.grdSelectedItem.Children.Clear();

            TreeViewItem Item = (sender as TreeView).SelectedItem as TreeViewItem;

            if (Item != null && Item.Tag != null)
                this.grdSelectedItem.Children.Add(Item.Tag as HeaderContentControl);
        }
    }
}
