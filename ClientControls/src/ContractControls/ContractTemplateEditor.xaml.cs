/*
 * A WPF control for editing one ContractTemplate, which the host assigns through TemplateToEdit.
 * Each new template fills the contract class picker, checks the section toggles and recomputes the
 * percent limits before notifying the host through UpdateBreakdown. Fee creator events add details
 * and delete buttons remove them, and both paths end in RefreshContractTemplateViews. That method
 * recomputes allocations, rebuilds period fee groups and refreshes the filtered lists. The host
 * learns of edits only through the InactiveChanged and UpdateBreakdown events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Dorvolor.DataTypes.DataClasses;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.Client.Controls;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for ContractTemplateEditor.xaml
	/// </summary>
	public partial class ContractTemplateEditor : OurBaseUserControl
	{
		/// <summary>
		/// Assigning a template runs the static callback, which forwards to the instance
		/// OnTemplateToEditChanged so that a subclass can override the reaction.
		/// </summary>
		public static readonly DependencyProperty TemplateToEditProperty = DependencyProperty.Register(
			"TemplateToEdit",
			typeof(ContractTemplate),
			typeof(ContractTemplateEditor),
			new FrameworkPropertyMetadata(null, OnTemplateToEditChanged));

		public ContractTemplate TemplateToEdit
		{
			get { return (ContractTemplate)GetValue(TemplateToEditProperty); }
			set { SetValue(TemplateToEditProperty, value); }
		}

		private static void OnTemplateToEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContractTemplateEditor)d).OnTemplateToEditChanged(e);
		}

		public event EventHandler<EventArgs> InactiveChanged;
		public event EventHandler<EventArgs> UpdateBreakdown;

		public static readonly DependencyProperty ShowTemplateDetailsProperty = DependencyProperty.Register(
			"ShowTemplateDetails",
			typeof(bool),
			typeof(ContractTemplateEditor),
			new FrameworkPropertyMetadata(true));

		public bool ShowTemplateDetails
		{
			get { return (bool)GetValue(ShowTemplateDetailsProperty); }
			set { SetValue(ShowTemplateDetailsProperty, value); }
		}

		public static readonly DependencyProperty LateFeesProperty = DependencyProperty.Register(
			"LateFees",
			typeof(List<LateFee>),
			typeof(ContractTemplateEditor),
			new FrameworkPropertyMetadata(null));

		public List<LateFee> LateFees
		{
			get { return (List<LateFee>)GetValue(LateFeesProperty); }
			set { SetValue(LateFeesProperty, value); }
		}

		public ContractTemplateEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The picker and toggles are set from the template before the allocations are recomputed,
		/// and the host is told afterwards.
		/// </summary>
		protected virtual void OnTemplateToEditChanged(DependencyPropertyChangedEventArgs e)
		{
			SetContractClasses();
			SetContainerVisibility();

			UpdateAllocationStates();
			RaiseUpdateBreakdown();
		}

		private void chkInactive_Click(object sender, RoutedEventArgs e)
		{
			RaiseInactiveChanged();
		}

		private void RaiseInactiveChanged()
		{
			if (InactiveChanged != null)
			{
				InactiveChanged(this, new EventArgs());
			}
		}

		private void RaiseUpdateBreakdown()
		{
			if (UpdateBreakdown != null)
			{
				UpdateBreakdown(this, new EventArgs());
			}
		}

		/// <summary>
		/// SelectedItems is read as the description-keyed dictionary that ByDescription builds, so
		/// each selected description adds exactly one Id. OfType drops any value that is not a
		/// ContractClass.
		/// </summary>
		private void ContractClassComboBox_OnSelectionChanged(object sender, EventArgs e)
		{
			if (TemplateToEdit == null)
			{
				return;
			}

			TemplateToEdit.ContractClassIds.Clear();
			TemplateToEdit.ContractClassIds.AddRange(((Dictionary<string, object>)ContractClassComboBox.SelectedItems).Values.OfType<ContractClass>().Select(cClass => cClass.Id));
		}

		private void SetContainerVisibility()
		{
			if (TemplateToEdit == null)
			{
				return;
			}

			// A toggle is checked when its list holds at least one entry, so a new template opens
			// with only its populated sections checked.
			initialFeeVisibilityToggle.IsChecked = TemplateToEdit.InitialFees.Count > 0;
			adjustmentVisibilityToggle.IsChecked = TemplateToEdit.Adjustments.Count > 0;
			periodFeeVisibilityToggle.IsChecked = TemplateToEdit.PeriodFeeGroups.Count > 0;
			retentionFeeVisibilityToggle.IsChecked = TemplateToEdit.RetentionFees.Count > 0;
		}

		private void SetContractClasses()
		{
			var contractClassList = new List<ContractClass>();
			var selectedContractClasses = new List<ContractClass>();

			// Duplicate contractClassName cleaning code, because the contract classes had duplicate descriptions. In an ideal world, this code wouldn't need to be here, 
			// but if users don't know they've been duplicated, at least they won't be bothered.
			#region DuplicateCleanUp

			//Get a list of the descriptions shared by more than one active contract class
			var duplicates = Globals.Data.ContractClassesWithInactive
				.Where(w => w.IsInactive == false)
				.GroupBy(g => g.Description)
				.SelectMany(s => s.Skip(1))
				.Select(s => s.Description)
				.Distinct()
				.ToList();

			//Add the first duplicate contract class to the valid contract class list. The rest will be ignored.
			foreach (var dup in duplicates)
			{
				// For each repeated description, the active class with the lowest Id is kept. For
				// example, active classes 4 and 9 both described "A" add only class 4. Min cannot
				// meet an empty set here, because the description came from at least two active
				// classes.
				contractClassList.Add(Globals.Data.ContractClassesWithInactive.Where(w => w.Id == Globals.Data.ContractClassesWithInactive.Where(w1 => w1.Description == dup && w1.IsInactive == false).Min(m => m.Id)).FirstOrDefault());
			}

			#endregion

			// With no template the Id list is empty, so the picker offers active classes only.
			// With a template, inactive classes it already uses are offered too.
			var contractClassIds = (TemplateToEdit == null) ? new List<int>() : TemplateToEdit.ContractClassIds;
			//add the rest of the valid contract classes
			contractClassList.AddRange(Globals.Data.ContractClassesWithInactive.Where(cClass => (cClass.IsInactive == false || contractClassIds.Contains(cClass.Id)) && (duplicates.Contains(cClass.Description) == false)));
			// The items are keyed by description, one entry per description, so an inactive class
			// the template uses does not repeat the description of an active one.
			ContractClassComboBox.ItemsSource = ByDescription(contractClassList);

			//Want this code to remain here, because this will also set the duplicates to true.
			selectedContractClasses.AddRange(Globals.Data.ContractClassesWithInactive.Where(cClass => contractClassIds.Contains(cClass.Id)));
			// The selection starts from every class whose Id the template holds, including
			// inactive ones and repeated descriptions. ByDescription then leaves one key per
			// description, matching the keys of the item list.
			ContractClassComboBox.SelectedItems = ByDescription(selectedContractClasses);
		}

		/// <summary>
		/// Keys the classes by description. Of classes sharing a description, an active one is
		/// taken before an inactive one, and then the lowest Id.
		/// </summary>
		internal static Dictionary<string, object> ByDescription(IEnumerable<ContractClass> contractClasses)
		{
			// For example, class 7 inactive, class 3 inactive and class 5 active, all described
			// "B", give the key "B" the value 5. Without class 5 the value would be class 3.
			// ToDictionary throws when a key is null, so every Description must be non-null.
			return contractClasses.GroupBy(contractClass => contractClass.Description)
				.ToDictionary(group => group.Key, group => (object)group.OrderBy(contractClass => contractClass.IsInactive).ThenBy(contractClass => contractClass.Id).First());
		}

		#region Add/Remove/Update Treatment Fees
		
		private void FeeCreator_ContractTemplateDetailCreated(object sender, CreateContractTemplateDetailEventArgs e)
		{
			AddTemplateDetails(e.CreatedContractTemplateDetails);
		}

		/// <summary>
		/// The views are refreshed even when nothing was added.
		/// </summary>
		private void AddTemplateDetails(IEnumerable<ContractTemplateDetail> details)
		{
			if (TemplateToEdit != null && details != null)
			{
				TemplateToEdit.ContractTemplateDetails.AddRange(details);
			}

			RefreshContractTemplateViews();
		}

		private void DeleteInitialFee_Click(object sender, RoutedEventArgs e)
		{
			var initialFee = lstInitialFees.SelectedItem as ContractTemplateDetail;
			RemoveTemplateDetails(new List<ContractTemplateDetail> { initialFee });
		}

		private void DeleteAdjustment_Click(object sender, RoutedEventArgs e)
		{
			var adjustment = lstAdjustments.SelectedItem as ContractTemplateDetail;
			RemoveTemplateDetails(new List<ContractTemplateDetail> { adjustment });
		}

		private void DeletePeriodFee_Click(object sender, RoutedEventArgs e)
		{
			var periodFeeGroup = lstPeriodFees.SelectedItem as ContractTemplatePeriodFeeGroup;
			if (periodFeeGroup == null)
			{
				return;
			}

			// Every detail whose GroupId equals the group's is removed together, and details
			// without a GroupId never match. ToList takes the matches first, so the query is not
			// enumerated while the same collection shrinks.
			var periodFeeGroupToRemove = periodFeeGroup.GroupId;
			var details = TemplateToEdit.ContractTemplateDetails.Where(detail => (detail.GroupId != null && detail.GroupId.Value == periodFeeGroupToRemove));
			RemoveTemplateDetails(details.ToList());
		}

		private void DeleteRetentionFee_Click(object sender, RoutedEventArgs e)
		{
			var retentionFee = lstRetentionFees.SelectedItem as ContractTemplateDetail;
			RemoveTemplateDetails(new List<ContractTemplateDetail> { retentionFee });
		}

		private void RemoveTemplateDetails(List<ContractTemplateDetail> details)
		{
			if (TemplateToEdit == null || details == null)
			{
				return;
			}

			// Each detail is removed by the collection's own equality, and one refresh follows all
			// the removals.
			details.ForEach(detail => TemplateToEdit.ContractTemplateDetails.Remove(detail));
			RefreshContractTemplateViews();
		}

		private void UpdateMaxPercentages()
		{
			// Percents are fractions of 1.0. With AllocatedPercent at 0.25, every fee creator may
			// offer at most 0.75.
			var maxTreatmentPercent = 1.0f;

			if (TemplateToEdit != null)
			{
				maxTreatmentPercent -= TemplateToEdit.AllocatedPercent;
			}

			retentionFeeCreator.MaxPercent = initialFeeCreator.MaxPercent = adjustmentFeeCreator.MaxPercent = periodFeeCreator.MaxPercent = maxTreatmentPercent;
		}

		private void UpdatePeriodFeePercentages()
		{
			if (TemplateToEdit == null)
			{
				return;
			}

			// Only period fees with a positive percent share the whole. Three such fees get 1/3
			// each, and zero-percent fees keep 0. With none, the float division yields infinity,
			// but nothing is assigned.
			var periodDetails = TemplateToEdit.ContractTemplateDetails.Where(detail => (detail.TreatmentFeeTypeId == TreatmentFeeType.PeriodFee && detail.Percent > 0f)).ToList();
			var individualPortion = 1.0f / periodDetails.Count;
			periodDetails.ForEach(fee => fee.Percent = individualPortion);
		}

		#endregion

		#region Treatment Fee Views

		/// <summary>
		/// This filter and the two below keep only details of their own fee type. Items that are
		/// not details keep the incoming Accepted value.
		/// </summary>
		private void InitialFeeViewSource_Filter(object sender, FilterEventArgs e)
		{
			var detail = e.Item as ContractTemplateDetail;
			if (detail != null)
			{
				e.Accepted = detail.TreatmentFeeTypeId == TreatmentFeeType.InitialFee;
			}
		}

		private void AdjustmentViewSource_Filter(object sender, FilterEventArgs e)
		{
			var detail = e.Item as ContractTemplateDetail;
			if (detail != null)
			{
				e.Accepted = detail.TreatmentFeeTypeId == TreatmentFeeType.Adjustment;
			}
		}

		private void RetentionFeeViewSource_Filter(object sender, FilterEventArgs e)
		{
			var detail = e.Item as ContractTemplateDetail;
			if (detail != null)
			{
				e.Accepted = detail.TreatmentFeeTypeId == TreatmentFeeType.RetentionFee;
			}
		}

		/// <summary>
		/// Allocations are recomputed first, and the period fee groups are rebuilt before the
		/// period list is refreshed, so that list shows the new groups.
		/// </summary>
		private void RefreshContractTemplateViews()
		{
			UpdateAllocationStates();

			if (TemplateToEdit != null)
			{
				TemplateToEdit.RefreshPeriodFeeGroup();
			}

			// The filters only run again when a view is refreshed, so every view is refreshed
			// after the details list and the period fee groups changed.
			var viewSourceKeys = new[] { "InitialFeeViewSource", "AdjustmentViewSource", "PeriodFeeViewSource", "RetentionFeeViewSource" };
			foreach (var key in viewSourceKeys)
			{
				// FindResource throws when a key is not found. The null checks cover a resource of
				// another type and a view that has not been created yet.
				var cViewSource = FindResource(key) as CollectionViewSource;
				if (cViewSource != null && cViewSource.View != null)
				{
					cViewSource.View.Refresh();
				}
			}
		}

		/// <summary>
		/// The limits are set first and the period split second, so the host sees both updated when
		/// UpdateBreakdown fires.
		/// </summary>
		private void UpdateAllocationStates()
		{
			UpdateMaxPercentages();
			UpdatePeriodFeePercentages();
			RaiseUpdateBreakdown();
		}

		/// <summary>
		/// Both name handlers raise UpdateBreakdown, so the host sees the name while it is typed
		/// and again when the box loses focus.
		/// </summary>
		private void txtEditName_LostFocus(object sender, RoutedEventArgs e)
		{
			RaiseUpdateBreakdown();
		}

		private void txtEditName_TextChanged(object sender, TextChangedEventArgs e)
		{
			RaiseUpdateBreakdown();
		}

		#endregion
	}
}
