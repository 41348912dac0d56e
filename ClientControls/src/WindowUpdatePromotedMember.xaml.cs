using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation; //for hyperlink
using System.ComponentModel;//for property changed
using System.Threading;
using System.Threading.Tasks;

using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ExtensionMethods;

using Dorvolor.Client;
using Dorvolor.Server.PresentationLayer;
using ContactDetail = Dorvolor.DataTypes.DataModel.ContactDetail;
using FamilyRelationship = Dorvolor.DataTypes.FamilyRelationship;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for window to update rep party and contact details
    /// </summary>
    public partial class WindowUpdatePromotedMember : Window
    {
        #region Private properties
        /// <summary>
        /// A list of newly create responsible parties whether its linked or not depends whether its selected
        /// </summary>
        readonly List<int> _newRespartyIds = new List<int>();
        #endregion

        #region Constructors / Event Handlers
        static WindowUpdatePromotedMember()
        {
            // A class command binding applies to every instance, so the static handlers below
            // receive the window as the target and forward to the instance methods.
            CommandManager.RegisterClassCommandBinding(typeof(WindowUpdatePromotedMember), new CommandBinding(LinkDetailsCommand, OnExecuteLinkDetailsCommand, OnQueryLinkDetailsCommand));
        }

        public WindowUpdatePromotedMember()
        {
            InitializeComponent();
            Loaded += WindowUpdatePromotedMember_Loaded;
            Closing += WindowUpdatePromotedMember_Closing;
        }

        void WindowUpdatePromotedMember_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no loaded or added parties there is nothing to clean up; this also covers a
            // window closed before LoadData finished.
            if (ResParties == null || ResParties.Count == 0) return;
            var uselessRespartiesList = ResParties.FindAll(rp =>
            {
                // A party is deleted only if this dialog created it and it will not be kept: on
                // cancel (DialogResult not true) every new party goes, on OK only the new ones
                // left unticked. Parties that already belonged to the family are never deleted
                // here.
                return _newRespartyIds.Contains(rp.ResParty.Id) && (DialogResult != true || !rp.IsSelected);
            });
            uselessRespartiesList.ForEach(rp =>
            {
                // Runs on the UI thread during Closing, so one service call per unused party
                // delays the close.
                CommManager<IResponsibleParty>.Invoke("ResponsibleParty", client => client.DeleteResponsibleParty(rp.ResParty.Id), ".DeleteResponsibleParty(rp.ResParty.Id)");
            });
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The Id of the family of interest
        /// </summary>
        public int FamilyId { get; set; }
        /// <summary>
        /// This is the Ref object that all new information is to be copied to
        /// </summary>
        public PatientMember PromotedMember { get; set; }
        #endregion

        #region Property: IsLoading
        /// <summary>
        /// DependencyProperty key for IsLoading
        /// </summary>
        private static readonly DependencyPropertyKey IsLoadingPropertyKey = DependencyProperty.RegisterReadOnly("IsLoading", typeof(bool), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(false, OnIsLoadingChanged));
        /// <summary>
        /// DependencyProperty for IsLoading
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty = IsLoadingPropertyKey.DependencyProperty;
        /// <summary>
        /// Get IsLoading value.
        /// </summary>
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
        }
        /// <summary>
        /// Set IsLoading value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected void SetIsLoading(bool value)
        {
            SetValue(IsLoadingPropertyKey, value);
        }
        /// <summary>
        /// Called when IsLoading value has changed.
        /// </summary>
        private static void OnIsLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowUpdatePromotedMember)d).OnIsLoadingChanged(e);
        }
        /// <summary>
        /// Called when IsLoading value has changed.
        /// </summary>
        protected virtual void OnIsLoadingChanged(DependencyPropertyChangedEventArgs e)
        {
            // Shows a busy cursor while LoadData is running and restores the default afterwards.
            Cursor = IsLoading ? Cursors.AppStarting : null;
        }
        #endregion
        #region Command: LinkDetailsCommand
        private static RoutedCommand _linkDetailsCommand = new RoutedCommand("LinkDetails", typeof(WindowUpdatePromotedMember));
        /// <summary>The command to link the details from the details of the promotion</summary>
        public static RoutedCommand LinkDetailsCommand
        {
            get { return _linkDetailsCommand; }
        }
        /// <summary>Called when checking if LinkDetailsCommand can execute</summary>
        private static void OnQueryLinkDetailsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowUpdatePromotedMember control = target as WindowUpdatePromotedMember;
            if (control == null) return;
            args.CanExecute = control.CanLinkDetailsCommandExecute(args);
        }
        /// <summary>Called when executing LinkDetailsCommand</summary>
        private static void OnExecuteLinkDetailsCommand(object target, ExecutedRoutedEventArgs args)
        {
            WindowUpdatePromotedMember control = target as WindowUpdatePromotedMember;
            if (control == null) return;
            control.OnLinkDetailsCommandExecute(target, args);
        }
        /// <summary>Determines whether LinkDetailsCommand can execute</summary>
        protected virtual bool CanLinkDetailsCommandExecute(CanExecuteRoutedEventArgs args)
        {
            // OK stays disabled until at least one responsible party is ticked, so a promoted
            // member always gets one or more party links.
            return PromotedMember != null //should never be null, but in case
                && ResParties != null && ResParties.Any(rp => rp.IsSelected);
        }
        /// <summary>Executes LinkDetailsCommand</summary>
        protected virtual void OnLinkDetailsCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // Commits any cell still being edited in the grid, such as a Relationship change, so
            // the values read below include it.
            dataGrid.EndEdit();//End edits by whoever currently has the focus, cause we can cancel and keep changes

            if (Addresses != null)
                PromotedMember.Address = Addresses.Where(add => add.IsSelected).Select(add => add.Value).FirstOrDefault();
            if (ContactDetails != null)
                PromotedMember.ContactDetails = ContactDetails.Where(detail => detail.IsSelected).Select(detail => detail.ContactDetail).ToList();
            if (ResParties != null)
                PromotedMember.ResPartyLinks = ResParties.Where(rp => rp.IsSelected).Select(rp => new ResponsiblePartyMember() { Detail = rp.ResParty, Relationship = rp.Relationship }).ToList();//Only take the selected ones
            if (Referrers != null)
                PromotedMember.Referrer = Referrers.Where(referrer => referrer.IsSelected).Select(referrer => referrer.Value).FirstOrDefault();
            if (Professionals != null)
                PromotedMember.Professionals = Professionals.Where(professional => professional.IsSelected).Select(professional => professional.Value).ToList();

            // Setting DialogResult closes the window, so the Closing handler runs after
            // PromotedMember has been filled and sees DialogResult true.
            DialogResult = true;
        }
        #region ContactDetails Property
        /// <summary>Identifies the ContactDetails dependency property.</summary>
        public static readonly DependencyProperty ContactDetailsProperty = DependencyProperty.Register("ContactDetails", typeof(List<ContactDetailWrapper>), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(null, OnContactDetailsChanged));
        /// <summary>Gets or sets the ContactDetails property.</summary>
        public List<ContactDetailWrapper> ContactDetails
        {
            get { return (List<ContactDetailWrapper>)GetValue(ContactDetailsProperty); }
            set { SetValue(ContactDetailsProperty, value); }
        }
        /// <summary>ContactDetails property changed handler.</summary>
        private static void OnContactDetailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowUpdatePromotedMember control = d as WindowUpdatePromotedMember;
            if (control != null)
            {
                control.OnContactDetailsChanged(e);
            }
        }
        /// <summary>ContactDetails property changed handler.</summary>
        protected virtual void OnContactDetailsChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region Addresses Property
        /// <summary>Identifies the Addresses dependency property.</summary>
        public static readonly DependencyProperty AddressesProperty = DependencyProperty.Register("Addresses", typeof(List<SelectionWrapper<Address>>), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(null, OnAddressesChanged));
        /// <summary>Gets or sets the Addresses property.</summary>
        public List<SelectionWrapper<Address>> Addresses
        {
            get { return (List<SelectionWrapper<Address>>)GetValue(AddressesProperty); }
            set { SetValue(AddressesProperty, value); }
        }
        /// <summary>Addresses property changed handler.</summary>
        private static void OnAddressesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowUpdatePromotedMember control = d as WindowUpdatePromotedMember;
            if (control != null)
            {
                control.OnAddressesChanged(e);
            }
        }
        /// <summary>Addresses property changed handler.</summary>
        protected virtual void OnAddressesChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region ResParties Property
        /// <summary>Identifies the ResParties dependency property.</summary>
        public static readonly DependencyProperty ResPartiesProperty = DependencyProperty.Register("ResParties", typeof(List<ResPartyWrapper>), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(null, OnResPartiesChanged));
        /// <summary>Gets or sets the ResParties property.</summary>
        public List<ResPartyWrapper> ResParties
        {
            get { return (List<ResPartyWrapper>)GetValue(ResPartiesProperty); }
            set { SetValue(ResPartiesProperty, value); }
        }
        /// <summary>ResParties property changed handler.</summary>
        private static void OnResPartiesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowUpdatePromotedMember control = d as WindowUpdatePromotedMember;
            if (control != null)
            {
                control.OnResPartiesChanged(e);
            }
        }
        /// <summary>ResParties property changed handler.</summary>
        protected virtual void OnResPartiesChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region Referrers Property
        /// <summary>Identifies the Referrers dependency property.</summary>
        public static readonly DependencyProperty ReferrersProperty = DependencyProperty.Register("Referrers", typeof(List<SelectionWrapper<ReferrerSmall>>), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(null));
        /// <summary>Gets or sets the Referrers property.</summary>
        public List<SelectionWrapper<ReferrerSmall>> Referrers
        {
            get { return (List<SelectionWrapper<ReferrerSmall>>)GetValue(ReferrersProperty); }
            set { SetValue(ReferrersProperty, value); }
        }
        #endregion
        #region Professionals Property
        /// <summary>Identifies the Professionals dependency property.</summary>
        public static readonly DependencyProperty ProfessionalsProperty = DependencyProperty.Register("Professionals", typeof(List<SelectionWrapper<ProfessionalSmall>>), typeof(WindowUpdatePromotedMember), new FrameworkPropertyMetadata(null));
        /// <summary>Gets or sets the Professionals property.</summary>
        public List<SelectionWrapper<ProfessionalSmall>> Professionals
        {
            get { return (List<SelectionWrapper<ProfessionalSmall>>)GetValue(ProfessionalsProperty); }
            set { SetValue(ProfessionalsProperty, value); }
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Make sure that an Address cannot be deselected to null, one has to be selected
        /// </summary>
        private void Address_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null) return;

            var selectedAddress = element.DataContext as SelectionWrapper<Address>;
            if (selectedAddress == null || Addresses == null) return;

            // Checking one box unticks every other, giving radio-button behaviour. Unticking the
            // only ticked box raises no Checked event, so it can still leave none selected.
            Addresses.ForEach(address => address.IsSelected = address == selectedAddress);
        }
        /// <summary>
        /// Clicked cancel will close this window and the details not overwritten
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// Load all lists of data needed for this window
        /// </summary>
        private void LoadData()
        {
            SetIsLoading(true);
            // The service calls run off the UI thread so the window stays responsive; FamilyId is
            // read here on the UI thread and passed as the state object.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    int familyId = (int)obj;
                    //Use temp List<ResPartyWrapper> to store values because setting the bound lists will cause the data grid to scroll back to top because
                    //It thinks its a new obj. Results in a hang while the new list is wrapped and a re rendering.
                    var wrappedAddresses = new List<SelectionWrapper<Address>>();
                    // Each list is filled by only one of the parallel actions below, so no lock is
                    // needed while they run.
                    var wrappedResParties = new List<ResPartyWrapper>();
                    var wrappedContactDetails = new List<ContactDetailWrapper>();
                    var wrappedReferrers = new List<SelectionWrapper<ReferrerSmall>>();
                    var wrappedProfessionals = new List<SelectionWrapper<ProfessionalSmall>>();
                    //Load them data on multiple threads
                    Parallel.Invoke(() =>
                    {
                        var addresses = CommManager<IPatient>.Invoke("Patient", client => client.GetFamilyAddresses(familyId));
                        if (addresses != null)
                            addresses.ForEach(add => wrappedAddresses.Add(new SelectionWrapper<Address>(add)));
                    }
                    , () =>
                    {
                        var responsibleParties = CommManager<IPatient>.Invoke("Patient", client => client.GetFamilyResponsibleParties(familyId));
                        if (responsibleParties != null)
                            responsibleParties.ForEach(rp => wrappedResParties.Add(new ResPartyWrapper() { ResParty = rp }));
                    }
                    //Load referrer
                    , () =>
                    {
                        var referrers = CommManager<IReferrer>.Invoke("Referrer", client => client.GetReferrersByFamily(familyId));
                        if (referrers != null)
                            referrers.ForEach(referrer => wrappedReferrers.Add(new SelectionWrapper<ReferrerSmall>(referrer)));
                    },
                    //Load Professionals
                    () =>
                    {

                        var professionals = CommManager<IProfessional>.Invoke("Professional", client => client.GetProfessionalsByFamily(familyId));
                        if (professionals != null)
                            professionals.ForEach(professional => wrappedProfessionals.Add(new SelectionWrapper<ProfessionalSmall>(professional) { IsSelected = true }));
                    },
                    () =>
                    {
                        var contactDetailsForFamily = CommManager<IPatient>.Invoke("Patient", client => client.GetFamilyContactDetails(familyId));
                        if (contactDetailsForFamily == null) return;
                        // Details without a category are dropped. Grouping on category id,
                        // category text and detail text keeps one entry per distinct combination,
                        // so for example two family members sharing the same mobile number appear
                        // once.
                        var detailsGroupedByCategory = contactDetailsForFamily.Where(detail => detail.ContactCategory != null)
                            .GroupBy(detail => new { ContactCategoryId = detail.ContactCategoryId, Category = detail.ContactCategory.Description, Detail = detail.Description })
                            .Select(g => g.Key).ToList();
                        wrappedContactDetails.AddRange(detailsGroupedByCategory.Select(detail =>
                            new ContactDetailWrapper()
                            {
                                ContactDetail = new ContactDetail() { ContactCategoryId = detail.ContactCategoryId, Description = detail.Detail },
                                Category = detail.Category
                            }));
                    });
                    // Bound dependency properties must be set on the UI thread, and each list is
                    // assigned once so every grid and list re-renders once.
                    Dispatcher.Invoke((Action)(() =>
                    {
                        Addresses = wrappedAddresses;
                        ResParties = wrappedResParties;
                        ContactDetails = wrappedContactDetails;
                        Referrers = wrappedReferrers;
                        Professionals = wrappedProfessionals;
                    }));
                }
                catch (Exception ex)
                {
                    // Any failure in one of the parallel loads ends up here, and none of the
                    // lists is assigned.
                    ExceptionManager.HandleClientException(ex, true, true);
                }
                finally
                {
                    // Always clears the loading cursor, even after an error.
                    Dispatcher.Invoke((Action)(() => SetIsLoading(false)));
                }
            }, FamilyId);
        }
        /// <summary>
        /// Referrers radio buttons checked. Only one referrer for a patient
        /// </summary>
        private void Referrer_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement) == null) return;
            SelectionWrapper<ReferrerSmall> selectedReferrer = (sender as FrameworkElement).DataContext as SelectionWrapper<ReferrerSmall>;
            if (selectedReferrer == null || Referrers == null) return;

            // Radio-button behaviour as for addresses: the checked referrer stays ticked and the
            // others are cleared.
            Referrers.ForEach(referrer => referrer.IsSelected = referrer == selectedReferrer);
        }
        private void WindowUpdatePromotedMember_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        #endregion
        #region Button Click Handlers
        /// <summary>
        /// Create a new responsible party that is added to the family
        /// </summary>
        private void NewResponsibleParty_Click(object sender, RoutedEventArgs e)
        {
            WindowNewResponsibleParty newRpWindow = new WindowNewResponsibleParty();
            newRpWindow.Owner = this;
            if (newRpWindow.ShowDialog() != true) return;
            // The id is recorded before the row is added, so the Closing handler can delete this
            // party if the dialog is cancelled or the row is unticked.
            _newRespartyIds.Add(newRpWindow.NewResponsibleParty.Id);
            var newPartyDetail = CommManager<IResponsibleParty>.Invoke("ResponsibleParty", client => client.GetResponsiblePartyMemberDetail(newRpWindow.NewResponsibleParty.Id), ".GetResponsiblePartyMemberDetail(newRpWindow.NewResponsibleParty.Id)");
            if (ResParties == null) ResParties = new List<ResPartyWrapper>();
            // New parties start ticked. The list is a plain List that raises no change
            // notification, so the view has to be refreshed.
            ResParties.Add(new ResPartyWrapper() { IsSelected = true, ResParty = newPartyDetail });
            this.RefreshCollectionViewSource("ResPartyViewSource");
        }
        /// <summary>
        /// Allow a user to link to responsible party for this family
        /// </summary>
        private void LinkToExistingResponsibleParty_Click(object sender, RoutedEventArgs e)
        {
            WindowFastFind rpFastFind = new WindowFastFind(ReportTableType.ResponsibleParty, ReportTableType.ResponsibleParty, informationOnly: true);
            rpFastFind.Owner = this;
            if (rpFastFind.ShowDialog() != true) return;//If the user hits cancel or something goes wrong don't do anything

            if (ResParties == null) ResParties = new List<ResPartyWrapper>();
            // A party already in the list is ticked again rather than added twice.
            ResPartyWrapper existingParty = ResParties.FirstOrDefault(rp => rp.ResParty.Id == rpFastFind.SelectedId);
            if (existingParty != null)
            {
                existingParty.IsSelected = true;//Want to make sure the existing item is selected, someone may have deselected it, and then realized you could reselect it
                // Nothing is added, so no refresh is needed; the wrapper's IsSelected change
                // updates the grid.
                return;
            }
            var newPartyDetail = CommManager<IResponsibleParty>.Invoke("ResponsibleParty", client => client.GetResponsiblePartyMemberDetail(rpFastFind.SelectedId), ".GetResponsiblePartyMemberDetail(rpFastFind.SelectedId)");
            // A party linked from search is not added to _newRespartyIds, so it is never deleted
            // on close.
            ResParties.Add(new ResPartyWrapper() { IsSelected = true, ResParty = newPartyDetail});
            this.RefreshCollectionViewSource("ResPartyViewSource");
        }
        #endregion
        #endregion
        #region Public Classes (for the moment) ContactDetailsWrapper / ResPartyWrapper
        /// <summary>
        /// One row in the contact detail list. Category is display text only; the ContactDetail is
        /// what gets copied to the promoted member.
        /// </summary>
        public class ContactDetailWrapper : INotifyPropertyChanged
        {
            public string Category { get; set; }
            private bool _isSelected;
            public bool IsSelected
            {
                get { return _isSelected; }
                set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
            }
            public ContactDetail ContactDetail { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void RaisePropertyChanged(string name)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        /// <summary>
        /// One row in the responsible party grid. Change notification on IsSelected and
        /// Relationship keeps the grid and the OK button state in step with edits.
        /// </summary>
        public class ResPartyWrapper : INotifyPropertyChanged
        {
            private bool _isSelected;
            public bool IsSelected
            {
                get { return _isSelected; }
                set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
            }
            private FamilyRelationship _relationship;
            public FamilyRelationship Relationship
            {
                get { return _relationship; }
                set { _relationship = value; RaisePropertyChanged("Relationship"); }
            }
            public ResponsiblePartyMemberDetail ResParty { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void RaisePropertyChanged(string name)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
        }
        #endregion
    }
}
