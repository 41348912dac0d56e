namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions
{
	using Helpers;
	using System.Windows;
	using System.Windows.Controls;
	using DevComponents.WpfRibbon;

	/// <summary>
	/// Interaction logic for PageProfessionalRibbonOptions.xaml
	/// </summary>
	public partial class PageProfessionalRibbonOptions : OurBaseEditorPage
	{
		// Using a DependencyProperty as the backing store for Tab.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty TabProperty =
			DependencyProperty.Register("Tab", typeof (RibbonTab), typeof (PageProfessionalRibbonOptions),
				new FrameworkPropertyMetadata(null, OnTabChanged));

		public RibbonTab Tab
		{
			get { return (RibbonTab) GetValue(TabProperty); }
			set
			{
				SetValue(TabProperty, value);

			}
		}

        /// <summary>
		/// Handles changes to the Tab property.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> on which
		/// the property has changed value.</param>
		/// <param name="e">Event data that is issued by any event that
		/// tracks changes to the effective value of this property.</param>
		private static void OnTabChanged(DependencyObject d,
		   DependencyPropertyChangedEventArgs e)
        {
            ((PageProfessionalRibbonOptions)d).OnTabChanged(e);
        }

		/// <summary>
        /// Provides derived classes an opportunity to handle changes to the Tab property.
        /// </summary>
        protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e)
		{
			// A null Tab leaves the existing tree in place.
			if (e.NewValue == null) return;

			this.tvRibbonBars.Items.Clear();

			// The helper builds the whole tree from the tab with the root labelled "Professional",
			// so this page does no sorting or filtering of its own.
			this.tvRibbonBars.Items.Add(RibbonOptionsHelper.PopulateRootTreeViewItem(e.NewValue as RibbonTab, this, "Professional"));
		}

		public PageProfessionalRibbonOptions()
		{
			InitializeComponent();
		}

		private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// Any options shown for the previous selection are removed first, so only one panel is
			// ever shown.
			this.grdSelectedItem.Children.Clear();
			// SelectedItem is null when the selection is cleared, such as during Items.Clear on a
			// tab change.
			var tvi = (sender as TreeView).SelectedItem as TreeViewItem;
			// Nodes without a Tag have no options panel to show.
			if (tvi != null && tvi.Tag != null)
			{
				this.grdSelectedItem.Children.Add(tvi.Tag as HeaderContentControl);
			}
		}
	}
}
