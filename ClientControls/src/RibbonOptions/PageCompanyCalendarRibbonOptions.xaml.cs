using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Dorvolor.Client.Controls.ClientControls.Helpers;

using DevComponents.WpfRibbon;

namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions
{
    /// <summary>
    /// Interaction logic for PageCompanyCalendarRibbonOptions.xaml.
    /// </summary>
    public partial class PageCompanyCalendarRibbonOptions : OurBaseEditorPage
    {
        #region Fields

        /// <summary>
        /// Assigning a tab rebuilds the ribbon-bar tree from that tab.
        /// </summary>
        public static readonly DependencyProperty TabProperty = DependencyProperty.Register
           (
               "Tab",
               typeof(RibbonTab),
               typeof(PageCompanyCalendarRibbonOptions),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnTabChanged)
           );
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PageCompanyCalendarRibbonOptions"/> class.
        /// </summary>
        public PageCompanyCalendarRibbonOptions()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation

       
        public RibbonTab Tab
        {
            get
            {
                return (RibbonTab)GetValue(TabProperty);
            }
            set
            {
                SetValue(TabProperty, value);
            }
        }

        /// <summary>
        /// Invoked when the <see cref="Tab"/> changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PageCompanyCalendarRibbonOptions)d).OnTabChanged(e);
        }

        /// <summary>
        /// Invoked when the tab changed.
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e)
        {
            // A null tab leaves the current tree and selection as they are.
            if (e.NewValue == null)
            {
                return;
            }

            //Setup the collection to draw to the user

            tvRibbonBars.Items.Clear();            
            // The tree is cleared first, so it only ever holds one "Company Calendar" root with
            // its bars sorted by Header. This assumes the tab's Content is a RibbonBarPanel;
            // anything else throws here.
            tvRibbonBars.Items.Add(
                RibbonOptionsHelper.PopulateRootTreeViewItem("Company Calendar",
                                                    ((e.NewValue as RibbonTab).Content as RibbonBarPanel).Children.OfType<RibbonBar>().OrderBy(o => o.Header).ToArray(),
                                                        this
                                              )
                                    );          
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the tvRibbonBars control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;Object&gt;"/> instance containing the event data.</param>
        private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Clearing first ensures only the editor for the current selection is shown. A node
            // without a Tag, or no selection, leaves the pane empty.
            grdSelectedItem.Children.Clear();
            TreeViewItem item = (sender as TreeView).SelectedItem as TreeViewItem;
            if (item != null && item.Tag != null)
            {
                // Each node's Tag carries the editor control displayed for it.
                grdSelectedItem.Children.Add(item.Tag as HeaderContentControl);
            }
        }

        #endregion  

    }
}
