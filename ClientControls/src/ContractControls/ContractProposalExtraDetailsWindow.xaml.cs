/*
 * Backs a window for the extra details of contract proposals: a contract-class multi-select for
 * each proposal and a phase date whose expected appliance removal date is kept in step with a
 * treatment-month count. The constructor fills DueDates once. Loaded seeds the month text from the
 * phase dates and only then subscribes the month, start and removal handlers, so the seeding write
 * does not itself move the removal date. After that, a change to the month text or start date sets
 * removal to start plus months, and a change to the removal date rewrites the month text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractProposalExtraDetailsWindow.xaml
    /// </summary>
    public partial class ContractProposalExtraDetailsWindow 
    {
        public List<GenericDbItem> DueDates
        {
            get { return (List<GenericDbItem>)GetValue(DueDatesProperty); }
            set { SetValue(DueDatesProperty, value); }
        }
        /// <summary>
        /// Holds the due-date choices built by SetDueDates. Nothing in this class changes them
        /// later.
        /// </summary>
        public static readonly DependencyProperty DueDatesProperty =
            DependencyProperty.Register("DueDates", typeof (List<GenericDbItem>), typeof (ContractProposalExtraDetailsWindow),
                new FrameworkPropertyMetadata(null));

        public PhaseDate PhaseDate
        {
            get { return (PhaseDate) GetValue(PhaseDateProperty); }
            set { SetValue(PhaseDateProperty, value); }
        }
        public static readonly DependencyProperty PhaseDateProperty =
            DependencyProperty.Register("PhaseDate", typeof (PhaseDate), typeof (ContractProposalExtraDetailsWindow),
                new FrameworkPropertyMetadata(null, OnPhaseDateChanged));
        private static void OnPhaseDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractProposalExtraDetailsWindow) d).OnPhaseDateChanged(e);
        }
        protected virtual void OnPhaseDateChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        public List<ContractProposal> ContractProposals
        {
            get { return (List<ContractProposal>)GetValue(ContractProposalsProperty); }
            set { SetValue(ContractProposalsProperty, value); }
        }
        public static readonly DependencyProperty ContractProposalsProperty =
            DependencyProperty.Register("ContractProposals", typeof(List<ContractProposal>), typeof(ContractProposalExtraDetailsWindow),
                new FrameworkPropertyMetadata(null));

        public ContractProposalExtraDetailsWindow()
        {
            InitializeComponent();
            Closing += ContractProposalExtraDetailsWindow_Closing;
            Loaded += ContractProposalExtraDetailsWindow_Loaded;
            SetDueDates();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ContractClassComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as MultiSelectComboBox;
            if (comboBox == null)
                return;

            // A combo box whose row carries no proposal gets its item source cleared so it offers
            // nothing.
            var contractProosal = comboBox.DataContext as ContractProposal;
            if(contractProosal == null)
            {
                comboBox.ItemsSource = null;
                return;
            }

            // Loaded can fire more than once in WPF. Leaving an existing source alone keeps the
            // items and selection from being rebuilt over the user's edits.
            if(comboBox.ItemsSource != null)
                return;

            var selectedIds = contractProosal.ContractClassIds;
            // Inactive classes stay offered only when this proposal already uses them.
            comboBox.ItemsSource =
                ContractTemplateEditor.ByDescription(Data.ContractClassesWithInactive.Where(cClass => !cClass.IsInactive || selectedIds.Contains(cClass.Id)));
            // The selection is taken from the same inactive-inclusive set as the items. For
            // example, with ContractClassIds {3} and class 3 inactive, class 3 is both offered and
            // selected, while other inactive classes are hidden.
            comboBox.SelectedItems =
                ContractTemplateEditor.ByDescription(Data.ContractClassesWithInactive.Where(cClass => (selectedIds.Contains(cClass.Id))));
        }

        private void ContractClassComboBox_OnSelectionChanged(object sender, System.EventArgs e)
        {
            var comboBox = sender as MultiSelectComboBox;
            if (comboBox == null)
                return;

            var contractProosal = comboBox.DataContext as ContractProposal;
            if (contractProosal == null)
                return;

            // The existing list is cleared and refilled rather than replaced, so anything holding
            // the same ContractClassIds list sees the new selection. Only ContractClass values
            // among the selected items are kept.
            contractProosal.ContractClassIds.Clear();
            contractProosal.ContractClassIds.AddRange(comboBox.SelectedItems.Values.OfType<ContractClass>().Select(cClass => cClass.Id));
        }

        private void ContractProposalExtraDetailsWindow_Closing(object sender, CancelEventArgs e)
        {
        }

        private void ContractProposalExtraDetailsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The month text is seeded only when both dates are set. With TotalMonths of 30 for
            // removal and 18 for start, the box shows "12".
            if (PhaseDate != null && PhaseDate.StartDate != null && PhaseDate.ExpectedApplianceRemovalDate != null)
            {
                txtTreatmentMonths.Text = (PhaseDate.ExpectedApplianceRemovalDate.Value.TotalMonths() - PhaseDate.StartDate.Value.TotalMonths()).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // These subscriptions come after the seeding above. If they were attached earlier, the
            // seeding write would run UpdateTreatmentMonths.
            txtTreatmentMonths.TextChanged += TreatmentMonths_TextChanged;
            startDatePicker.SelectedDateChanged += StartDate_SelectedDateChanged;
            removalDatePicker.SelectedDateChanged += RemovalDatePicker_SelectedDateChanged;
        }

        private void RemovalDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PhaseDate == null || PhaseDate.StartDate == null || PhaseDate.ExpectedApplianceRemovalDate == null)
                return;
            // A removal date on or before the start date leaves the month text unchanged instead
            // of showing zero or a negative count.
            if (PhaseDate.ExpectedApplianceRemovalDate.Value.Date <= PhaseDate.StartDate.Value.Date)
                return;
            txtTreatmentMonths.Text = (PhaseDate.ExpectedApplianceRemovalDate.Value.TotalMonths() - PhaseDate.StartDate.Value.TotalMonths()).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds 32 entries with Ids 0 to 31. Id 0 has an empty name, and each other Id is named
        /// by i.ToOridinalString().
        /// </summary>
        private void SetDueDates()
        {
            var dates = new List<GenericDbItem>(32);
            for (var i = 0; i < 32; i++)
            {
                dates.Add(new GenericDbItem
                {
                    Name = (i == 0 ? string.Empty : i.ToOridinalString()),
                    Id = i
                });
            }
            DueDates = dates;
        }

        private void StartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PhaseDate == null)
                return;
            // Clearing the start date also clears the removal date, since the removal date is
            // derived from the start.
            if (PhaseDate.StartDate == null)
            {
                PhaseDate.ExpectedApplianceRemovalDate = null;
                return;
            }
            if (string.IsNullOrWhiteSpace(txtTreatmentMonths.Text))
                return;

            int val;
            if (!int.TryParse(txtTreatmentMonths.Text, out val))
                return;
            // With no removal date yet, the date is set straight from the start plus the typed
            // months. For example, 12 months gives StartDate.AddMonths(12).
            if (PhaseDate.ExpectedApplianceRemovalDate == null)
            {
                PhaseDate.ExpectedApplianceRemovalDate = PhaseDate.StartDate.Value.AddMonths(val);
                return;
            }

            var removalVal =
                PhaseDate.ExpectedApplianceRemovalDate.Value.TotalMonths() -
                PhaseDate.StartDate.Value.TotalMonths();

            // The removal date is reassigned only when its month gap differs from the typed count,
            // so a date that already matches keeps its exact day.
            if (removalVal != val)
            {
                PhaseDate.ExpectedApplianceRemovalDate = PhaseDate.StartDate.Value.AddMonths(val);
            }
        }

        private void TreatmentMonths_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateTreatmentMonths();
        }

        /// <summary>
        /// Runs on every text change. Empty, blank or non-integer text leaves the dates untouched,
        /// so a half-typed entry does nothing.
        /// </summary>
        private void UpdateTreatmentMonths()
        {
            if (string.IsNullOrWhiteSpace(txtTreatmentMonths.Text) || PhaseDate == null)
                return;

            int val;
            if (!int.TryParse(txtTreatmentMonths.Text, out val))
                return;
            
            // Zero or a negative month count clears the removal date instead of placing it on or
            // before the start.
            if (val <= 0)
            {
                if (PhaseDate != null)
                {
                    PhaseDate.ExpectedApplianceRemovalDate = null;
                }
                return;
            }

            // Without a start date there is nothing to add months to, so the removal date is left
            // as it is.
            if (PhaseDate.StartDate == null)
                return;
            if (PhaseDate.ExpectedApplianceRemovalDate == null)
            {
                PhaseDate.ExpectedApplianceRemovalDate = PhaseDate.StartDate.Value.AddMonths(val);
                return;
            }
            
            var removalVal =
                PhaseDate.ExpectedApplianceRemovalDate.Value.TotalMonths() -
                PhaseDate.StartDate.Value.TotalMonths();

            // This is the same match check as in StartDate_SelectedDateChanged. When the removal
            // date already matches the typed months, no write is made, so it stays unchanged.
            if (removalVal != val)
            {
                PhaseDate.ExpectedApplianceRemovalDate = PhaseDate.StartDate.Value.AddMonths(val);
            }
        }
    }
}
