/*
 * Lists the ribbon bars of a widget library ribbon tab in a tree and shows the selected bar's
 * settings next to it. Assigning Tab replaces the tree with one "Widget Library" root built by
 * RibbonOptionsHelper.PopulateRootTreeViewItem. Choosing a node then hosts that node's Tag in
 * grdSelectedItem.
 */
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevComponents.WpfRibbon;

namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    /// <summary>
    /// Interaction logic for PageWidgetLibraryRibbonOptions.xaml
    /// </summary>
    public partial class PageWidgetLibraryRibbonOptions : OurBaseEditorPage {
        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // Emptying the grid before adding releases the earlier control from its parent, so
            // picking the same node again can add it without error.
            this.grdSelectedItem.Children.Clear();

            TreeViewItem selectedItem = (sender as TreeView).SelectedItem as TreeViewItem;
            if (selectedItem != null && selectedItem.Tag != null) {
                this.grdSelectedItem.Children.Add(selectedItem.Tag as HeaderContentControl);
            }
        }

        public RibbonTab Tab {
            get { return (RibbonTab)GetValue(TabProperty); }
            set { SetValue(TabProperty, value); }
        }

        public static readonly DependencyProperty TabProperty =
            DependencyProperty.Register("Tab", typeof(RibbonTab), typeof(PageWidgetLibraryRibbonOptions),
             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(OnTabChanged)));

        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PageWidgetLibraryRibbonOptions _target = (PageWidgetLibraryRibbonOptions)d;
            _target.OnTabChanged(e);
        }

        /// <summary>
        /// Does nothing on a null tab, leaving the old tree in place; derived pages can override
        /// this to change the rebuild.
        /// </summary>
        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            if (e.NewValue == null) {
                return;
            }

            this.tvRibbonBars.Items.Clear();

            // Only direct RibbonBar children of the tab's RibbonBarPanel content are passed,
            // sorted by Header, with this page handed to the helper.
            this.tvRibbonBars.Items.Add(
                Dorvolor.Client.Controls.ClientControls.Helpers.RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Widget Library",
                    ((e.NewValue as RibbonTab).Content as RibbonBarPanel).Children.OfType<RibbonBar>().OrderBy(o => o.Header).ToArray(),
                    this
                )
            );
        }

        public PageWidgetLibraryRibbonOptions() {
            InitializeComponent();
        }
    }
}
