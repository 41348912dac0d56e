/*
 * Builds a selectable tree of the ribbon bars on a patient ribbon tab, and shows an options panel
 * for the chosen bar. Setting Tab runs OnTabChanged, which rebuilds tvRibbonBars under one
 * "Patient" root. RibbonOptionsHelper turns each kind of child panel into a subtree. Selecting a
 * tree item then shows the HeaderContentControl held in that item's Tag inside grdSelectedItem.
 */
namespace Dorvolor.Client.Controls.ClientControls.RibbonOptions
{
	using Helpers;
	using System.Windows;
	using System.Windows.Controls;
	using DevComponents.WpfRibbon;
	using System.Linq;

	/// <summary>
	/// Interaction logic for PagePatientRibbonOptions.xaml
	/// </summary>
	public partial class PagePatientRibbonOptions : OurBaseEditorPage
	{
		// Using a DependencyProperty as the backing store for Tab.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty TabProperty =
			DependencyProperty.Register("Tab", typeof (RibbonTab), typeof (PagePatientRibbonOptions),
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
			((PagePatientRibbonOptions) d).OnTabChanged(e);
		}

		/// <summary>
		/// Provides derived classes an opportunity to handle changes to the Tab property.
		/// </summary>
		protected virtual void OnTabChanged(DependencyPropertyChangedEventArgs e)
		{
			// A null tab returns before the clear, so the previous tree stays visible.
			if (e.NewValue == null) return;

			// Clearing first keeps repeated Tab changes from stacking several Patient roots.
			this.tvRibbonBars.Items.Clear();

			var PatientTreeViewItem = new TreeViewItem() {Header = "Patient"};

			// The tab's Content must be a RibbonBarPanel, or this cast throws; its children are
			// handled in order, one branch each.
			foreach (object obj in ((RibbonBarPanel) (((RibbonTab) (e.NewValue)).Content)).Children)
			{
				// Panels are matched by runtime type name, not by type. A child that matches no
				// branch, such as OurRichTextBoxFormat, adds nothing.
				if (obj.GetType().Name == "FinancialRibbonBars")
				{
					PatientTreeViewItem.Items.Add(
						RibbonOptionsHelper.PopulateRootTreeViewItem(
							"Financial",
							((RibbonBarPanel)obj).Children
								.OfType<RibbonBar>()
								.OrderBy(o => o.Header.ToString()),
								this));
				}
				else if (obj is RibbonBar)
				{
					// A loose RibbonBar gets its own node directly under Patient.
					PatientTreeViewItem.Items.Add(RibbonOptionsHelper.PopulateRootTreeViewItem(obj as RibbonBar, this));
				}
				else if (obj is OurRichTextBoxFormat)
				{

				}
				else if (obj.GetType().Name == "TxChartRibbonBars")
				{
					var treatmentChartRibbon = obj as RibbonBarPanel;
					// Bars directly in the treatment chart panel are sorted by header text and
					// become the "Treatment Chart" node.
					var txChartRoot = RibbonOptionsHelper.PopulateRootTreeViewItem(
						"Treatment Chart",
						treatmentChartRibbon.Children
							.OfType<RibbonBar>()
							.OrderBy(o => o.Header.ToString()),
							this);

					// The nested "Tooth Chart" node is built from the first ToothChartRibbonBars
					// child panel, which must exist for .Children to be read.
					txChartRoot.Items.Add(RibbonOptionsHelper.PopulateRootTreeViewItem(
						"Tooth Chart",
						treatmentChartRibbon.Children
							.OfType<RibbonBarPanel>()
							.Where(w => w.GetType().Name == "ToothChartRibbonBars")
							.FirstOrDefault()
							.Children
							.OfType<RibbonBar>()
							.OrderBy(o => o.Header.ToString()),
						this));

					PatientTreeViewItem.Items.Add(txChartRoot);
				}
				else if (obj.GetType().Name == "TxFindingsRibbonBars")
				{
					var txFindingsRibbon = obj as RibbonBarPanel;
					var txFindingsRoot = RibbonOptionsHelper.PopulateRootTreeViewItem(
						"Treatment Findings",
						txFindingsRibbon.Children
							.OfType<RibbonBar>()
							.OrderBy(o => o.Header.ToString()),
							this);

					// This is the same nesting as the treatment chart: the findings panel also
					// needs a ToothChartRibbonBars child.
					txFindingsRoot.Items.Add(RibbonOptionsHelper.PopulateRootTreeViewItem(
						"Tooth Chart",
						txFindingsRibbon.Children
							.OfType<RibbonBarPanel>()
							.Where(w => w.GetType().Name == "ToothChartRibbonBars")
							.FirstOrDefault()
							.Children
							.OfType<RibbonBar>()
							.OrderBy(o => o.Header.ToString()),
						this));

					PatientTreeViewItem.Items.Add(txFindingsRoot);
				}
				else if (obj.GetType().Name == "TxPlanRibbonBars")
				{
					PatientTreeViewItem.Items.Add(
						RibbonOptionsHelper.PopulateRootTreeViewItem(
							"Treatment Plan",
							((RibbonBarPanel)obj).Children
								.OfType<RibbonBar>()
								.OrderBy(o => o.Header.ToString()),
							this));
				}
			}

			// The root is attached only after every child is processed, giving exactly one
			// top-level item.
			this.tvRibbonBars.Items.Add(PatientTreeViewItem);
		}

		public PagePatientRibbonOptions()
		{
			InitializeComponent();
		}

		private void tvRibbonBars_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// The detail grid is emptied on every selection change. Selecting nothing, or an item
			// without a Tag, leaves it blank.
			this.grdSelectedItem.Children.Clear();
			var tvi = (sender as TreeView).SelectedItem as TreeViewItem;
			if (tvi != null && tvi.Tag != null)
			{
				this.grdSelectedItem.Children.Add(tvi.Tag as HeaderContentControl);
			}
		}
	}
}
