/*
 * Presents the ribbon bars of the Messaging tab as a tree and shows the detail control of the
 * chosen item in a side grid. Setting Tab clears the tree. The tab's RibbonBar children, ordered
 * by Header, are then passed to RibbonOptionsHelper.PopulateRootTreeViewItem with the label
 * "Messaging", and its result becomes the tree's single root. Selection changes swap
 * grdSelectedItem's content for the selected item's Tag.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfRibbon;
    using Dorvolor.Client.Controls.ClientControls.Helpers;

    /// <summary>
    /// Interaction logic for PageMessagingRibbonOptions.xaml
    /// </summary>
    public partial class PageMessagingRibbonOptions : OurBaseEditorPage {
        public RibbonTab Tab {
            get {
                return (RibbonTab)GetValue(TabProperty);
            }
            set {
                SetValue(TabProperty, value);
            }
        }

        /// <summary>
        /// Because the property is a dependency property, Tab can be bound in XAML, and every
        /// change of value runs OnTabChanged.
        /// </summary>
        public static readonly DependencyProperty TabProperty =
            DependencyProperty.Register("Tab",
            typeof(RibbonTab),
            typeof(PageMessagingRibbonOptions),
            new FrameworkPropertyMetadata(OnTabChanged));

        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((PageMessagingRibbonOptions)d).OnTabChanged(e);
        }

        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e) {
            // No rebuild happens for null, so the tree keeps whatever it last showed.
            if (e.NewValue == null)
                return;

            tvRibbonBars.Items.Clear();

            // Only direct children of the tab's RibbonBarPanel that are RibbonBar instances are
            // listed, ordered by their Header.
            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem(
                    "Messaging",
                    ((e.NewValue as RibbonTab)
                        .Content as RibbonBarPanel).Children
                        .OfType<RibbonBar>()
                        .OrderBy(o => o.Header)
                        .ToArray(),
                    this
                )
            );
        }

        public PageMessagingRibbonOptions() {
            InitializeComponent();
        }

        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            this.grdSelectedItem.Children.Clear();

            // SelectedItem is cast to TreeViewItem, so entries that are TreeViewItem objects with
            // a Tag show a detail control; anything else leaves the grid empty.
            TreeViewItem Item = (sender as TreeView).SelectedItem as TreeViewItem;

            if (Item != null && Item.Tag != null)
                this.grdSelectedItem.Children.Add(Item.Tag as HeaderContentControl);
        }
    }
}
