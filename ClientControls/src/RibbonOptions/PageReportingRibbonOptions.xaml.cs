namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions
{
	using Helpers;
	using System.Windows;
	using System.Windows.Controls;
	using DevComponents.WpfRibbon;
	using System.Linq;

	/// <summary>
	/// Interaction logic for PageReportingRibbonOptions.xaml
	/// </summary>
	public partial class PageReportingRibbonOptions : OurBaseEditorPage
	{
		// Using a DependencyProperty as the backing store for Tab.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty TabProperty =
			DependencyProperty.Register("Tab", typeof (RibbonTab), typeof (PageReportingRibbonOptions),
				new FrameworkPropertyMetadata(null, OnTabChanged));

		public RibbonTab Tab
		{
			get { return (RibbonTab) GetValue(TabProperty); }
			set { SetValue(TabProperty, value); }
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
			((PageReportingRibbonOptions) d).OnTabChanged(e);
		}

		/// <summary>
		/// Provides derived classes an opportunity to handle changes to the Tab property.
		/// </summary>
		protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e)
		{
			// A null Tab keeps whatever tree was built before.
			if (e.NewValue == null) return;

			this.tvRibbonBars.Items.Clear();

			// The tab Content must be a RibbonBarPanel. Only its direct RibbonBar children become
			// nodes under "Reporting".
			this.tvRibbonBars.Items.Add(
				RibbonOptionsHelper.PopulateRootTreeViewItem(
					"Reporting",
					((RibbonBarPanel)((e.NewValue as RibbonTab).Content)).Children
						.OfType<RibbonBar>()
						.OrderBy(o => o.Header)
						.ToArray(),
						this));
		}

		public PageReportingRibbonOptions()
		{
			InitializeComponent();
		}

		private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// The options grid holds at most one panel, the one for the current selection.
			this.grdSelectedItem.Children.Clear();
			// SelectedItem is null when the selection is cleared, such as while the tree is
			// rebuilt.
			var tvi = (sender as TreeView).SelectedItem as TreeViewItem;
			if (tvi != null && tvi.Tag != null)
			{
				this.grdSelectedItem.Children.Add(tvi.Tag as HeaderContentControl);
			}
		}
	}
}
