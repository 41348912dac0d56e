/*
 * Builds a tree of the ribbon bars on an imaging tab and shows the selected entry's detail control
 * beside it. Assigning a RibbonTab to Tab triggers the rebuild. The tab's RibbonBar children are
 * ordered by Header and handed, with the label "Imaging" and this page, to
 * RibbonOptionsHelper.PopulateRootTreeViewItem, and the single root item it returns fills the
 * tree. Choosing a tree item places its Tag into grdSelectedItem.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfRibbon;
    using Dorvolor.Client.Controls.ClientControls.Helpers;

    /// <summary>
    /// Interaction logic for PageImagingRibbonOptions.xaml
    /// </summary>
    public partial class PageImagingRibbonOptions : OurBaseEditorPage {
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
            typeof(PageImagingRibbonOptions),
            new FrameworkPropertyMetadata(OnTabChanged));

        /// <summary>
        /// WPF invokes this static callback for whichever instance changed; the cast holds because
        /// the property is registered only for this class.
        /// </summary>
        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((PageImagingRibbonOptions)d).OnTabChanged(e);
        }

        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            // A null tab returns before the clear, so the last tree stays visible.
            if (e.NewValue == null)
                return;

            // The tree always ends up with exactly one root, the one built for the current tab.
            tvRibbonBars.Items.Clear();

            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Imaging",
                    ((e.NewValue as RibbonTab)
                        .Content as RibbonBarPanel).Children
                        .OfType<RibbonBar>()
                        .OrderBy(o => o.Header)
                        .ToArray(),
                    this
                )
            );
        }

        public PageImagingRibbonOptions() : base() {
            InitializeComponent();
        }

        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            this.grdSelectedItem.Children.Clear();

            TreeViewItem Item = (sender as TreeView).SelectedItem as TreeViewItem;

            // The selected item's Tag is shown only when it is set. The previous detail control
            // has already been removed above.
            if (Item != null && Item.Tag != null)
                this.grdSelectedItem.Children.Add(Item.Tag as HeaderContentControl);
        }
    }
}
