using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Dorvolor.Client.Controls.ClientControls.InsuranceControls;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server;
using Dorvolor.Server.PresentationLayer;
using ContactDetail = Dorvolor.DataTypes.DataClasses.ContactDetail;
using FamilyRelationship = Dorvolor.DataTypes.FamilyRelationship;
using Employer = Dorvolor.DataTypes.DataModel.Employer;

namespace Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls
{
    /// <summary>
    /// Interaction logic for EditResponsiblePartyInfoControl.xaml.
    /// </summary>
    public partial class EditResponsiblePartyInfoControl : OurBaseUserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty EmployersProperty = DependencyProperty.Register
            ("Employers", typeof(ObservableCollection<EmployerSmall>), typeof(EditResponsiblePartyInfoControl), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty IsInNewPatientModeProperty = DependencyProperty.Register
            ("IsInNewPatientMode", typeof(Boolean), typeof(EditResponsiblePartyInfoControl), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsNewProperty =
         DependencyProperty.Register("IsNew", typeof(Boolean), typeof(EditResponsiblePartyInfoControl), new FrameworkPropertyMetadata(false));
        #endregion

        private Boolean _settingUpDataContextEmployer;

        public EditResponsiblePartyInfoControl()
        {
            InitializeComponent();
            grdMain.IsEnabled = false;
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(EditResponsiblePartyInfoControl_DataContextChanged);
        }

        #region Events

        public event EventHandler<EventArgs<NewPatientDataGroup>> DataFromPatientRequested;
        #endregion

        #region Event handlers

        private void cboEmployer_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Get selected item
            var selectedEmployer = cboEmployer.SelectedItem as EmployerSmall;
            if (selectedEmployer == null) { return; }

            // Id -1 is the "NEW..." entry added in LoadEmployers; choosing it opens the
            // new-employer dialog instead of selecting an employer.
            if (selectedEmployer.Id == -1)
            {   // Indicates the New Employer
                var windowEmployer = new WindowNewEmployer
                {
                    Owner = this.FindTypedParentInVisualTree<Window>()
                };

                if (windowEmployer.ShowDialog() == true)
                {
                    // The new employer is added to the list and set on the party, so the combo box
                    // then selects it through the SelectedItem binding.
                    selectedEmployer = new EmployerSmall() { Id = windowEmployer.Employer.Id, Name = windowEmployer.Employer.Name };
                    Employers.Add(selectedEmployer);
                    (DataContext as ResponsibleParty).Employer = selectedEmployer;
                }
                else
                {   // Blank line selected
                    // Cancelling returns to the blank entry at index 0, so "NEW..." never stays
                    // selected.
                    cboEmployer.SelectedIndex = 0;
                }
            }
            else if (_settingUpDataContextEmployer)
            {   // DataContext setup, skip
                // Clears the flag after the one selection caused by context setup; later picks
                // from the list go on to the insurance-link check.
                _settingUpDataContextEmployer = false;
            }
            else
            {
                // Just selected employer from drop-down list
                SetInsuranceLinksByEmployer(selectedEmployer.Id);
            }
        }

        private void CopyAddressFromPatient_Click(Object sender, RoutedEventArgs e)
        {
            RaiseDataFromPatientRequested(NewPatientDataGroup.Address);
        }

        private void CopyBiographicalFromPatient_Click(Object sender, RoutedEventArgs e)
        {
            RaiseDataFromPatientRequested(NewPatientDataGroup.Biographical);
        }

        private void CopyContactInfoFromPatient_Click(Object sender, RoutedEventArgs e)
        {
            RaiseDataFromPatientRequested(NewPatientDataGroup.ContactInfo);
        }

        #endregion

        #region Methods

        public Boolean HasAddressChanged
        {
            get
            {
                var responsibleParty = DataContext as ResponsibleParty;
                // Original was created from currents, so if either one is null, they are equal
                if (OriginalAddress == null || responsibleParty == null || responsibleParty.Address == null)
                {
                    return false;
                }

                return !responsibleParty.Address.Equals(OriginalAddress);
            }
        }

        public Boolean HaveContactDetailsChanged
        {
            get
            {
                // Tracking is brought up to date first so that new and edited details count as
                // changes.
                UpdateContactDetailTracking();

                if (OriginalContactDetails != null)
                {
                    // A change is any tracker not Unchanged: Added for new categories, Modified
                    // for edited values.
                    return OriginalContactDetails.FirstOrDefault(detail => detail.State != ObjectState.Unchanged) != null;
                }
                return false;
            }
        }

        public List<ContactDetailTracking> ChangedContactDetails
        {
            get
            {
                // With no tracking list, this returns an empty list, not null.
                return (OriginalContactDetails ?? new List<ContactDetailTracking>()).FindAll(tracker => tracker.State != ObjectState.Unchanged);
            }
        }

        /// <summary>
        /// Determines whole validity of the responsible party to be new or for a patient.
        /// </summary>
        /// <returns>Pass or fail for validation.</returns>
        public Boolean IsValidResParty()
        {
            ResponsibleParty responsibleParty = DataContext as ResponsibleParty;
            // Only first and last name are required; other fields never fail this check.
            if (responsibleParty == null || !responsibleParty.FirstName.HasContent() || !responsibleParty.LastName.HasContent())
            {   // Responsible party object, or firstname or lastname is blank
                return false;
            }

            // All passes, return success
            return true;
        }
        /// <summary>
		/// Updates the operations tracker list (if list is null, it won't be) to account
		/// for new contact details and changes to existing ones.
		/// </summary>
		private void UpdateContactDetailTracking()
        {
            var responsibleParty = DataContext as ResponsibleParty;
            // Tracking starts only once a ResponsibleParty context has set up
            // OriginalContactDetails.
            if (responsibleParty == null || OriginalContactDetails == null) { return; }

            // Look for new details (ones with no matching operations)
            List<ContactDetail> newDetails = responsibleParty.ContactDetails.FindAll(detail =>
                 OriginalContactDetails.FirstOrDefault(
                        tDetail => tDetail.ContactCategoryType == detail.Category.Id) == null
                    );

            // Add them to operations
            newDetails.ForEach(
                detail =>
                    OriginalContactDetails.Add(
                        new ContactDetailTracking()
                        {
                            ContactCategoryName = detail.Category.Description,
                            ContactCategoryType = detail.Category.Id,
                            CurrentValue = detail.Description,
                            NewValue = detail.Description,
                            State = ObjectState.Added
                        }
                        )
                    );

            // Check existing operations for changes and updates operations accordingly
            foreach (ContactDetail detail in responsibleParty.ContactDetails)
            {
                var tracker = OriginalContactDetails.FirstOrDefault(tDetail => tDetail.ContactCategoryType == detail.Category.Id);

                // An Unchanged tracker whose value differs becomes Modified; Added and Modified
                // trackers take each later edit, and a value edited back to the original stays
                // Modified.
                if (tracker != null && (tracker.State != ObjectState.Unchanged || tracker.CurrentValue != detail.Description))
                {
                    tracker.NewValue = detail.Description;
                    if (tracker.State == ObjectState.Unchanged)
                        tracker.State = ObjectState.Modified;
                }
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<EmployerSmall> Employers
        {
            get { return (ObservableCollection<EmployerSmall>)this.GetValue(EditResponsiblePartyInfoControl.EmployersProperty); }
            set { this.SetValue(EditResponsiblePartyInfoControl.EmployersProperty, value); }
        }

        public List<ContactDetailTracking> OriginalContactDetails { get; private set; }

        public Address OriginalAddress { get; private set; }

        /// <summary>
		/// Gets or sets an indicator that instructs the business object layer to set up a new patient.
		/// </summary>
		public Boolean IsInNewPatientMode
		{
			get
			{
				return (Boolean)this.GetValue(EditResponsiblePartyInfoControl.IsInNewPatientModeProperty);
			}
			set
			{
				this.SetValue(EditResponsiblePartyInfoControl.IsInNewPatientModeProperty, value);
			}
		}

        /// <summary>
        /// Gets or sets value to indicate if the control is set to work on a new Responsible Party.
        /// </summary>
        public Boolean IsNew
        {
            get
            {
                return (Boolean)this.GetValue(EditResponsiblePartyInfoControl.IsNewProperty);
            }
            set
            {
                this.SetValue(EditResponsiblePartyInfoControl.IsNewProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expected to be called when the control is being used for creating a new account.
        /// Through a delay and the use of the control's Dispatcher, the initial text box is
        /// listed in focus and the entire text is selected.
        /// </summary>
        internal void FocusFirstNameEntry()
        {
            txtFirstName.Focus();

            // Selection is queued about 200 ms after the focus call and run on the UI thread
            // through the Dispatcher, since selecting at once may be lost while focus settles.
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                System.Threading.Thread.Sleep(200);
                Dispatcher.Invoke(new Action(() => txtFirstName.SelectAll()), null);
            });
        }

        /// <summary>
        /// These header blocks bind IsInNewPatientMode, a property of this control, so their
        /// DataContext is pointed at the control instead of the ResponsibleParty.
        /// </summary>
        private void HeaderTextBlock_Initialized(Object sender, EventArgs e)
        {
            (sender as TextBlock).DataContext = this;
        }

        private void linkEditEmployer_Click(Object sender, RoutedEventArgs e)
        {
            // Get selected item
            var selectedEmployer = cboEmployer.SelectedItem as EmployerSmall;
            // Ids 0 and -1 are the blank and "NEW..." entries, which cannot be edited.
            if (selectedEmployer == null || selectedEmployer.Id <= 0) { return; }

            var windowEmployer = new WindowNewEmployer
            {
                Owner = this.FindTypedParentInVisualTree<Window>(),
                EmployerId = selectedEmployer.Id
            };

            if (windowEmployer.ShowDialog() == true)
            {   // Could have changed some or all fields
                selectedEmployer.Name = windowEmployer.Employer.Name;
                // An employer made inactive is dropped from the list and the selection goes back
                // to the blank entry.
                if (windowEmployer.Employer.IsInactive)
                {   // Employer no longer exists
                    Employers.Remove(selectedEmployer);
                    cboEmployer.SelectedIndex = 0;
                }
                else
                {   // Employer exists... and changed
                    // The employer may have changed, so offer its insurance plans for linking
                    // again.
                    SetInsuranceLinksByEmployer(selectedEmployer.Id);
                }
            }
        }

        // For performance, we do this here when the window is displayed (or at least we should for performance)
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Headers
            if (Globals.IsLoggedIn)
            {
                cmbUserDefList1.ItemsSource = Globals.Data.ResPartyCustomList;
                cmbStatements.ItemsSource = Globals.Data.SendStatementFilters;
                cboRelationship.ItemsSource = CommManager<ISystemData>.Invoke("SystemData", client => client.GetFamilyRelationships());

                // Late Fee
                List<LateFee> lateFees = new List<LateFee>(Globals.Data.LateFees);
                lateFees.Sort((fee1, fee2) => fee1.Description.CompareTo(fee2.Description));
                // "None" with Id 0 is placed first, ahead of the sorted fees, so LateFeeId 0 has
                // an entry to show.
                lateFees.Insert(0, new LateFee() { Description = Messages.NoneLowerCase, Id = 0 });

                cmbLateFee.ItemsSource = lateFees;
            }
        }
        #endregion

        #region Private methods

        private void LoadEmployers()
        {
            List<EmployerSmall> employers = null;
            // The blank and "NEW..." entries are still needed when the global list is missing, so
            // an employer can always be created.
            if (Globals.Data.Employers == null)
            {   // For some reason the employers list is null, still need NEW...
                employers = new List<EmployerSmall>();
            }
            else
            {
                employers = new List<EmployerSmall>(Globals.Data.Employers.Count);
                foreach (Employer employer in Globals.Data.Employers)
                {
                    employers.Add(new EmployerSmall() { Id = employer.Id, Name = employer.Name });
                }
            }

            employers = employers.OrderBy(emp => emp.Name).ToList();
            // The blank entry at 0 and "NEW..." at 1 are fixed slots: the Edit link shows only for
            // SelectedIndex above 1, and cancelling a new employer or removing an inactive one
            // resets to index 0.
            employers.Insert(0, new EmployerSmall() { Id = -1, Name = "NEW..." });
            // Inserted after "NEW...", so it ends up at index 0 with "NEW..." at index 1.
            employers.Insert(0, new EmployerSmall() { Id = 0, Name = String.Empty });

            Employers = new ObservableCollection<EmployerSmall>(employers);
        }

        private void RaiseDataFromPatientRequested(NewPatientDataGroup dataGroupRequested)
        {
            // With no subscriber, the copy links do nothing.
            if (DataFromPatientRequested != null) { DataFromPatientRequested(this, new EventArgs<NewPatientDataGroup>(dataGroupRequested)); }
        }

        private void SetInsuranceLinksByEmployer(Int32 employerId)
        {
            // Skips the blank entry (0), "NEW..." (-1), and the case with no data context.
            if (employerId > 0 && DataContext != null)
            {
                // Just selected an employer from the drop-down list, look for possible
                //  insurance plans that are linked to the same employer used
                var insurancePlans = CommManager<IInsurance>.Invoke("Insurance",
                                                                    client => client.GetInsurancePlansByEmployer(employerId, (DataContext as ResponsibleParty).Id));

                // The link dialog opens only when the employer has at least one insurance plan.
                if (insurancePlans == null || insurancePlans.Count == 0) { return; }

                // Found some links, show dialog with these links, for new and existing responsible party
                var windowLinkEmployer = new LinkResPartyToInsurancePlanWindow
                {
                    Owner = this.FindTypedParentInVisualTree<Window>(),
                    InsurancePlans = new ObservableCollection<InsurancePlan>(insurancePlans),
                    EmployerId = employerId,
                    ResponsiblePartyId = (DataContext as ResponsibleParty).Id
                };

                if (windowLinkEmployer.ShowDialog() == true)
                {   // They asked to link some or all of the available employers
                    (DataContext as ResponsibleParty).InsurancePlanLinks = windowLinkEmployer.InsurancePlanLinks;
                }
            }
        }

        public void EndEdit()
        {
            // Pending edits in the contact editor are committed so its values reach the data
            // context before they are read.
            contactEditor.EndEdit();
        }

        public void OnClosing()
        {
            contactEditor.EndEdit();
        }

        private List<ContactDetailTracking> CreateTrackingItemsForContactDetails(List<ContactDetail> contactDetails)
        {
            if (contactDetails == null) { return new List<ContactDetailTracking>(); }

            var trackingItems = new List<ContactDetailTracking>();
            foreach (ContactDetail contactDetail in contactDetails)
            {
                var trackingItem = new ContactDetailTracking()
                {
                    ContactCategoryType = contactDetail.Category.Id,
                    ContactCategoryName = contactDetail.Category.Description,
                    CurrentValue = contactDetail.Description,
                    State = ObjectState.Unchanged

                };
                trackingItems.Add(trackingItem);
            }
            return trackingItems;
        }

        private void EditResponsiblePartyInfoControl_DataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                // Editing is possible only while a data context is set; the constructor starts the
                // grid disabled.
                grdMain.IsEnabled = true;
            }
            else
            {
                grdMain.IsEnabled = false;
            }
            // The first employer SelectionChanged after a context change comes from binding to the
            // stored Employer, so the handler skips the insurance-link prompt once and clears this
            // flag.
            _settingUpDataContextEmployer = true;

            // On first time the dialog is up, the data context event will be called and its value will be null when used
            if(DataContext != null)
                LoadEmployers();

            var tmpResponsibleParty = e.NewValue as ResponsibleParty;
            // Tracking and the address snapshot are built from the new context, so earlier edits
            // are discarded and null when there is no ResponsibleParty.
            OriginalContactDetails = (tmpResponsibleParty == null ? null : CreateTrackingItemsForContactDetails(tmpResponsibleParty.ContactDetails));
            // The address is copied into a new object so later edits to the live address do not
            // change the snapshot that HasAddressChanged compares against.
            OriginalAddress = (tmpResponsibleParty == null ? null : Clone.PropertyClone<Address>(tmpResponsibleParty.Address, new Address(), false));
        }

        private void cboRelationship_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var responsibleParty = DataContext as ResponsibleParty;
            if (responsibleParty == null) { return; }

            var selected = cboRelationship.SelectedItem as FamilyRelationship;
            // With no relationship selected, the name is set to an empty string rather than null.
            responsibleParty.RelationshipName = selected == null ? String.Empty : selected.CompleteDescription;
        }

        #endregion
    }

    #region Convert classes

    public class EditLinkVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int))
            {
                // A non-int value returns false rather than a Visibility.
                return false;
            }

            // Indexes 0 and 1 are the blank entry and "NEW..."; only a real employer (index 2 or
            // higher) gets the Edit link. Hidden rather than Collapsed keeps the column width
            // steady.
            return (int)value > 1 ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
