/*
 * A WPF window for entering a new patient together with one or more responsible parties, and then
 * creating them on the server in one call. The constructor takes the patient data and an optional
 * party, fills the follow-up action list and sizes the window from saved settings. While the
 * window is open, the user adds parties (found by search or newly made) and copies data groups
 * between the patient and the party selected in the combo box. The class-wide save command is
 * enabled only while IsValidPatient holds. Saving runs duplicate checks, strips blank contact
 * details, creates the patient, runs the chosen follow-up action and sets CreatedPatient before
 * the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Client.Settings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.Client;
using Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Client.Controls.ClientControls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dorvolor.Client.Helpers;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for WindowNewPatient.xaml
    /// </summary>
    public partial class WindowNewPatient
    {
        #region NewPatientId

        /// <summary>
        /// Callers can only read this value; it is written through the private key, from
        /// OnCreatedPatientChanged. It stays at the default 0 until a save succeeds.
        /// </summary>
        private static readonly DependencyPropertyKey NewPatientIdPropertyKey =
            DependencyProperty.RegisterReadOnly("NewPatientId", typeof(int), typeof(WindowNewPatient), new FrameworkPropertyMetadata(0));
        public static readonly DependencyProperty NewPatientIdProperty = NewPatientIdPropertyKey.DependencyProperty;

        public int NewPatientId
        {
            get { return (int)GetValue(NewPatientIdProperty); }
        }

        protected void SetNewPatientId(int value)
        {
            SetValue(NewPatientIdPropertyKey, value);
        }

        #endregion

        #region NewPatient

        /// <summary>
        /// Holds the patient being edited. The constructor sets it once, and the change callback
        /// forwards to the overridable instance handler.
        /// </summary>
        private static readonly DependencyPropertyKey NewPatientPropertyKey =
            DependencyProperty.RegisterReadOnly("NewPatient", typeof(PatientInfo), typeof(WindowNewPatient), new FrameworkPropertyMetadata(null, OnNewPatientChanged));
        public static readonly DependencyProperty NewPatientProperty = NewPatientPropertyKey.DependencyProperty;

        public PatientInfo NewPatient
        {
            get { return (PatientInfo)GetValue(NewPatientProperty); }
        }

        protected void SetNewPatient(PatientInfo value)
        {
            SetValue(NewPatientPropertyKey, value);
        }

        private static void OnNewPatientChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowNewPatient)d).OnNewPatientChanged(e);
        }

        #endregion

        #region NewResponsibleParties

        /// <summary>
        /// The metadata default is one collection instance shared by every window that never
        /// assigns its own. The constructor gives each window its own collection for that reason.
        /// </summary>
        public static readonly DependencyProperty NewResponsiblePartiesProperty =
            DependencyProperty.Register("NewResponsibleParties", typeof(ObservableCollection<ResponsibleParty>), typeof(WindowNewPatient), new FrameworkPropertyMetadata(new ObservableCollection<ResponsibleParty>()));

        public ObservableCollection<ResponsibleParty> NewResponsibleParties
        {
            get { return (ObservableCollection<ResponsibleParty>)GetValue(NewResponsiblePartiesProperty); }
            set { SetValue(NewResponsiblePartiesProperty, value); }
        }

        #endregion

        #region CreatedPatient

        /// <summary>
        /// Set only at the end of a successful save. Its change callback copies the Id into
        /// NewPatientId, so a caller can read either one after the dialog returns.
        /// </summary>
        private static readonly DependencyPropertyKey CreatedPatientPropertyKey =
            DependencyProperty.RegisterReadOnly("CreatedPatient", typeof(Patient), typeof(WindowNewPatient), new FrameworkPropertyMetadata(null, OnCreatedPatientChanged));
        public static readonly DependencyProperty CreatedPatientProperty = CreatedPatientPropertyKey.DependencyProperty;


        public Patient CreatedPatient
        {
            get { return (Patient)GetValue(CreatedPatientProperty); }
        }

        protected void SetCreatedPatient(Patient value)
        {
            SetValue(CreatedPatientPropertyKey, value);
        }

        private static void OnCreatedPatientChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowNewPatient)d).OnCreatedPatientChanged(e);
        }

        #endregion

        #region SaveNewPatient Command

        private static RoutedCommand _SaveNewPatientCommand = null;

        public static RoutedCommand SaveNewPatientCommand
        {
            get { return _SaveNewPatientCommand; }
        }

        /// <summary>
        /// Registering a class command binding lets every WindowNewPatient handle
        /// SaveNewPatientCommand without any binding per instance. The command's CanExecute is
        /// answered by IsValidPatient each time WPF re-queries it.
        /// </summary>
        static WindowNewPatient()
        {
            _SaveNewPatientCommand = new RoutedCommand("SaveNewPatient", typeof(WindowNewPatient));

            CommandManager.RegisterClassCommandBinding(typeof(WindowNewPatient), new CommandBinding(SaveNewPatientCommand, OnExecuteSaveNewPatientCommand, OnQuerySaveNewPatientCommand));
        }

        private static void OnQuerySaveNewPatientCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // When the target is not this window type, CanExecute stays at its default of false.
            WindowNewPatient newPatientWindow = target as WindowNewPatient;
            if (newPatientWindow == null)
                return;

            args.CanExecute = newPatientWindow.IsValidPatient();
        }

        private static void OnExecuteSaveNewPatientCommand(object target, ExecutedRoutedEventArgs args)
        {
            WindowNewPatient newPatientWindow = target as WindowNewPatient;
            if (newPatientWindow == null)
                return;

            newPatientWindow.OnSaveNewPatientCommandExecute(target, args);
        }

        /// <summary>
        /// The steps run in this order: patient duplicate check, removal of blank contact details,
        /// duplicate check for each party, then creation. Answering No at any prompt returns with
        /// nothing created and the window left open. If the No comes at a party prompt, the blank
        /// contact details have already been removed by then.
        /// </summary>
        protected virtual void OnSaveNewPatientCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // The server result is a flags value. The name-and-birthdate match is tested first, so
            // when it is set the name-only branch is skipped and the user must confirm twice
            // instead of once.
            DuplicatePatientInformation duplicateTestResult = (DuplicatePatientInformation)CommManager<IPatient>.Invoke("Patient",
                client => client.CheckForDuplicatePatientInformation(this.NewPatient));
            if ((duplicateTestResult & DuplicatePatientInformation.FirstAndLastNameAndBirthdate) == DuplicatePatientInformation.FirstAndLastNameAndBirthdate)
            {
                // The two strong-match prompts are owned by the main application window, while the
                // name-only prompt is owned by this window.
                MessageBoxResult firstResult = OurMessageBox.Show("There are other patients with the first name of \"" + NewPatient.FirstName + "\" and the last name of \"" + NewPatient.LastName + "\" and the birthdate of \"" + NewPatient.BirthDate.Value.ToShortDateString() + "\".  Do you wish to continue?", "Warning: Possible Duplicate patient", MessageBoxButton.YesNo, MessageBoxImage.Question, Globals.MainApplication.MainWindow);
                if (firstResult == MessageBoxResult.No)
                    return;
                MessageBoxResult secondResult = OurMessageBox.Show("Are you sure you want to create a patient with the same first name, last name and birthdate?", "Warning: Possible Duplicate patient", MessageBoxButton.YesNo, MessageBoxImage.Question, Globals.MainApplication.MainWindow);
                if (secondResult == MessageBoxResult.No)
                    return;
            }
            else if ((duplicateTestResult & DuplicatePatientInformation.FirstAndLastName) == DuplicatePatientInformation.FirstAndLastName)
            {
                MessageBoxResult result = OurMessageBox.Show("There are other patients with the first name of \"" + NewPatient.FirstName + "\" and the last name of \"" + NewPatient.LastName + "\".  Do you wish to continue?", "Warning: Possible duplicate patient", MessageBoxButton.YesNo, MessageBoxImage.Question, this);
                if (result == MessageBoxResult.No)
                    return;
            }

            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet. For example, with [0] "" and [1] "555", i=1 is kept and then i=0 is removed,
            // leaving ["555"].
            for (var i = NewPatient.ContactDetails.Count - 1; i >= 0; i--)
            {
                if (NewPatient.ContactDetails[i].Description == null || NewPatient.ContactDetails[i].Description.Trim() == "")
                {
                    NewPatient.ContactDetails.RemoveAt(i);
                }
            }

            // The same blank-detail removal is applied to every responsible party, because the
            // parties are sent to the server along with the patient.
            foreach (ResponsibleParty rp in NewResponsibleParties)
            {
                for (var i = rp.ContactDetails.Count - 1; i >= 0; i--)
                {
                    if (rp.ContactDetails[i].Description == null || rp.ContactDetails[i].Description.Trim() == "")
                    {
                        rp.ContactDetails.RemoveAt(i);
                    }
                }
            }

            // Each party makes its own server call, and a null result means no duplicate was
            // found. The first party the user declines stops the whole save, and later parties are
            // not checked.
            foreach (ResponsibleParty responsibleParty in NewResponsibleParties)
            {
                DuplicateInformation duplicateRpInformation = CommManager<IResponsibleParty>.Invoke<DuplicateInformation>("ResponsibleParty", client => client.CheckForDuplicateResPartyInformation(responsibleParty));
                if (duplicateRpInformation != null)
                {
                    if (OurMessageBox.Show("The following Responsible Party might be a duplicate.  Do you want to save anyway?" + Environment.NewLine + Environment.NewLine +
                        duplicateRpInformation.FirstName + " " + duplicateRpInformation.LastName + Environment.NewLine +
                        duplicateRpInformation.Address + Environment.NewLine +
                        duplicateRpInformation.PhoneNumbers, "Duplicate Responsible Party", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, this) == MessageBoxResult.No)
                    {
                        return;
                    }
                }
            }

            // Copies the observable collection into a plain List for the service call.
            List<ResponsibleParty> rps = NewResponsibleParties.ToList();
            // The returned patient carries the server-assigned Id that the follow-up actions and
            // CreatedPatient use.
            var patient = CommManager<IPatient>.Invoke("Patient", client => client.CreateNewPatient(this.NewPatient, rps));

            // The chosen action is stored as the new default before it runs, so the next window
            // preselects it in the constructor.
            DorvolorMain.Default.DefaultNewPatientAction = (NewPatientCreationAction)cboNewPatientAction.SelectedItem;
            switch (DorvolorMain.Default.DefaultNewPatientAction)
            {
                case NewPatientCreationAction.OpenFolder:
                    OurRoutedEventManager.RaiseOpenPatientEvent(this, patient.Id, PatientFolderSubPageType.Home);
                    break;
                case NewPatientCreationAction.Schedule:
                    // Fetches the next appointment data from the Grid service for the new Id. The
                    // smart scheduler is opened as well only when the grid setting asks for it.
                    OurRoutedEventManager.RaiseGotoNextAppointmentEvent(this, patient.Id, CommManager<IGrid>.Invoke("Grid", client => client.GetNextAppointmentData(patient.Id)));
                    if (Dorvolor.Client.Settings.Modules.Default.GridSettings.ShowExplorerWhenClickingOnNeedsAppointment)
                    {
                        OurRoutedEventManager.RaiseOpenSmartSchedulerEvent(this, patient.Id);
                    }
                    break;
                // Any other action value throws. By this point the patient has already been
                // created on the server, and the CreatedPatient and Close steps below are not
                // reached.
                default:
                    throw new NotImplementedException("This new patient folder action has not been implemented: " + DorvolorMain.Default.DefaultNewPatientAction.ToString());
            }
            

            this.Cleanup();
            // CreatedPatient is set before Close, so NewPatientId is already filled in when the
            // code that opened the window resumes.
            SetCreatedPatient(patient);
            Close();
        }
        #endregion



        /// <summary>
        /// InitializeComponent must run first so the named controls such as the combo boxes exist
        /// before they are assigned to. newPatientInfo becomes NewPatient as passed.
        /// </summary>
        public WindowNewPatient(PatientInfo newPatientInfo, ResponsibleParty newResponsibleParty)
        {
            InitializeComponent();
            SetNewPatient(newPatientInfo);

            // Gives this window its own collection instead of the shared default before this
            // window's party is added.
            NewResponsibleParties = new ObservableCollection<ResponsibleParty>();
            if (newResponsibleParty != null)
            {
                NewResponsibleParties.Add(newResponsibleParty);
                // Selecting the passed party shows it for editing right away. Without any party,
                // the save command stays disabled until one is added.
                cboResponsibleParties.SelectedItem = newResponsibleParty;
            }

            cboNewPatientAction.ItemsSource = Enum.GetValues(typeof(NewPatientCreationAction));
            cboNewPatientAction.SelectedItem = DorvolorMain.Default.DefaultNewPatientAction;

            // Uses the Windows Forms screen that contains the window's top-left point. Each saved
            // dimension is capped at the working area; for example, a saved height of 900 on a
            // working area 768 high gives 768.
            System.Drawing.Rectangle workingArea = Screen.FromPoint(new System.Drawing.Point((int)this.Left, (int)this.Top)).WorkingArea;
            this.Height = workingArea.Height > SettingsWrapper.Default.NewPatientWindowHeight ? SettingsWrapper.Default.NewPatientWindowHeight : workingArea.Height;
            this.Width = workingArea.Width > SettingsWrapper.Default.NewPatientWindowWidth ? SettingsWrapper.Default.NewPatientWindowWidth : workingArea.Width;
        }

        /// <summary>
        /// Builds an empty patient with an empty address and empty lists, so the copy and save code
        /// can add to them directly. No party is passed in.
        /// </summary>
        public WindowNewPatient() : this(new PatientInfo()
        {
            Address = new Address(),
            ContactDetails = new List<ContactDetail>(),
            Referrers = new List<Referrer>(),
            Professionals = new List<ProfessionalSmall>()
        }, null)
        {
        }

        public void Cleanup()
        {
            
        }

        protected virtual void OnCreatedPatientChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only a non-null created patient updates NewPatientId; a null value leaves the
            // previous Id in place.
            if(CreatedPatient != null)
            {
                SetNewPatientId(CreatedPatient.Id);
            }
        }

        protected virtual void OnNewPatientChanged(DependencyPropertyChangedEventArgs e)
        {
            
        }

        protected virtual void OnNewResponsiblePartyChanged(DependencyPropertyChangedEventArgs e)
        {
            
        }

        #region Event Handlers
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The search dialog is owned by the nearest Window found above this one in the visual
        /// tree. Anything other than a true dialog result leaves the party list unchanged.
        /// </summary>
        private void cmdAddExisitingRP_Click(object sender, RoutedEventArgs e)
        {
            var fastFind = new WindowFastFind(ReportTableType.ResponsibleParty, ReportTableType.ResponsibleParty, true);
            fastFind.Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this);
            var result = fastFind.ShowDialog();
            if (result != true)
            {
                return;
            }

            // The header is fetched asynchronously, and the callback is dispatched on this
            // window's Dispatcher at Normal priority so it can change the collection and the combo
            // box.
            CommManager<IResponsibleParty>.InvokeAsync("ResponsibleParty",
                client => client.GetResponsiblePartyHeader(fastFind.SelectedId),
                OnGetResponsiblePartyHeaderReturned, this.Dispatcher, null, DispatcherPriority.Normal);
        }

        private void OnGetResponsiblePartyHeaderReturned(object sender, AsyncInvokeEventArgs<ResponsibleParty> returnArgs)
        {
            // On failure the exception is handed to the client exception manager and no party is
            // added.
            if (returnArgs.ErrorOccurred)
            {
                Exception ex = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(ex, true, true);
                return;
            }

            ResponsibleParty rp = returnArgs.Value;
            NewResponsibleParties.Add(rp);
            cboResponsibleParties.SelectedItem = rp;
        }

        /// <summary>
        /// The null check replaces a missing collection before the count and Add calls below use
        /// it.
        /// </summary>
        private void cmdAddNewRP_Click(object sender, RoutedEventArgs e)
        {
            if (NewResponsibleParties == null)
            {
                NewResponsibleParties = new ObservableCollection<ResponsibleParty>();
            }
            var rp = new ResponsibleParty()
            {
                ContactDetails = new List<ContactDetail>(),
                LateFeeId = DorvolorMain.Default.FinancialSettings.DefaultMiscChargeLateFeeId,
                Address = new Address()
            };

            // "New" is the first name unless this is the first party, in which case the patient's
            // name overwrites it just below.
            rp.FirstName = "New";
            //apply a unique new patient name.
            if (NewResponsibleParties.Count == 0)
            {
                rp.FirstName = NewPatient.FirstName;
                rp.LastName = NewPatient.LastName;
                if(NewPatient.Address != null)
                    rp.Address = NewPatient.Address.Clone();
                if(NewPatient.ContactDetails != null)
                {
                    // Select is lazy, so each clone is made as the foreach reaches it.
                    var copiedNewPatientContactDetails = NewPatient.ContactDetails.Select(detail => detail.Clone());
                    foreach(var cd in copiedNewPatientContactDetails)
                    {
                        cd.PatientId = null;
                        rp.ContactDetails.Add(cd);
                    }
                }
            }
            else
            {
                // Finds the first free last name in the sequence ResParty, ResParty1, ResParty2
                // and so on, comparing without regard to case. For example, if "ResParty" and
                // "resparty1" are already used, i=0 and i=1 are taken and the result is
                // "ResParty2". The loop ends because the list is finite.
                for (int i = 0; ; i++)
                {
                    var lastName = string.Format("{0}{1}", "ResParty", (i == 0 ? string.Empty : i.ToString(CultureInfo.InvariantCulture)));
                    if (!NewResponsibleParties.Any(rp2 => string.Equals(rp2.LastName, lastName, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        rp.LastName = lastName;
                        break;
                    }
                }
            }

            NewResponsibleParties.Add(rp);
            cboResponsibleParties.SelectedItem = rp;

            // Moves focus to the party's first-name box so the user can overwrite the placeholder
            // name.
            respartyInfoControl.FocusFirstNameEntry();
        }

        private void cmdRemoveRP_Click(object sender, RoutedEventArgs e)
        {
            // After removing the selected party, the first remaining party is selected, if any are
            // left.
            if (cboResponsibleParties.SelectedItem != null)
            {
                NewResponsibleParties.Remove(cboResponsibleParties.SelectedItem as ResponsibleParty);
                if (NewResponsibleParties.Count > 0)
                {
                    cboResponsibleParties.SelectedIndex = 0;
                }
            }
        }

        #region Copy Data Clicks

        /// <summary>
        /// Copies the patient's address into the selected party. The user is asked to confirm only
        /// when the party already has a first address line or a city, and Yes is the default
        /// button. A clone is assigned so the two addresses stay independent.
        /// </summary>
        private void CopyAddressFromPatient()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null)
                return;
            var rp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (rp.Address != null)
            {
                if (rp.Address.AddressLine1.HasContent() || rp.Address.City.HasContent())
                {
                    if (OurMessageBox.Show("This will overwrite any existing address information.  Are you sure you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, this) != MessageBoxResult.Yes)
                        return;
                }
            }

            rp.Address = NewPatient.Address.Clone();
        }

        /// <summary>
        /// Copies the selected party's address onto the patient. The confirmation is based on the
        /// patient's existing address, since that is what gets overwritten.
        /// </summary>
        private void CopyAddressFromResParty()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null)
                return;
            var rp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (NewPatient.Address != null)
            {
                if (NewPatient.Address.AddressLine1.HasContent() || NewPatient.Address.City.HasContent())
                {
                    if (OurMessageBox.Show("This will overwrite any existing address information.  Are you sure you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, this) != MessageBoxResult.Yes)
                        return;
                }
            }

            NewPatient.Address = rp.Address.Clone();
        }

        /// <summary>
        /// Besides copying the name fields, this clears the party's Greeting. The reverse
        /// direction, from party to patient, copies the name fields only.
        /// </summary>
        private void CopyBiographicalFromPatient()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null)
                return;
            var rp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (rp.FirstName.HasContent() || rp.LastName.HasContent())
            {
                if (OurMessageBox.Show("This will overwrite any existing biographical information.  Are you sure you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, this) != MessageBoxResult.Yes)
                    return;
            }

            rp.FirstName = NewPatient.FirstName;
            rp.LastName = NewPatient.LastName;
            rp.MiddleInitial = NewPatient.MiddleInitial;
            rp.Greeting = string.Empty;
        }

        private void CopyBiographicalFromResParty()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null)
                return;
            var rp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (NewPatient.FirstName.HasContent() || NewPatient.LastName.HasContent())
            {
                if (OurMessageBox.Show("This will overwrite any existing biographical information.  Are you sure you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, this) != MessageBoxResult.Yes)
                    return;
            }

            NewPatient.FirstName = rp.FirstName;
            NewPatient.LastName = rp.LastName;
            NewPatient.MiddleInitial = rp.MiddleInitial;
        }

        /// <summary>
        /// Adds only the category and description pairs the party does not already have, as new
        /// ContactDetail objects tied to the party's Id. For example, if the patient has Phone 555
        /// and Email x, and the party already has Phone 555, only Email x is added.
        /// </summary>
        private void CopyContactInfoFromPatient()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null || NewPatient.ContactDetails == null)
                return;
            var destinationRp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (destinationRp.ContactDetails == null)
            {
                destinationRp.ContactDetails = new List<ContactDetail>();
            }

            NewPatient.ContactDetails.ForEach((detail) =>
            {
                if (destinationRp.ContactDetails.FirstOrDefault((rpdetail) => rpdetail.Category == detail.Category && rpdetail.Description == detail.Description) == null)
                {
                    destinationRp.ContactDetails.Add(new ContactDetail() { Category = detail.Category, Description = detail.Description, ResponsiblePartyId = destinationRp.Id });
                }
                return;
            });
            // Assigns a new list with the same items, so the property receives a new instance
            // instead of only the list that was changed in place.
            destinationRp.ContactDetails = new List<ContactDetail>(destinationRp.ContactDetails);
        }

        private void CopyContactInfoFromResParty()
        {
            if (NewPatient == null || cboResponsibleParties == null || cboResponsibleParties.SelectedItem == null || NewPatient.ContactDetails == null)
                return;
            var orgrp = cboResponsibleParties.SelectedItem as ResponsibleParty;

            if (NewPatient.ContactDetails == null)
            {
                NewPatient.ContactDetails = new List<ContactDetail>();
            }
            
            // Mirrors the party-to-patient direction: details are matched on category and
            // description, and the new ones are tied to the patient's Id.
            orgrp.ContactDetails.ForEach((detail) =>
            {
                if (NewPatient.ContactDetails.FirstOrDefault((rpdetail) => rpdetail.Category == detail.Category && rpdetail.Description == detail.Description) == null)
                {
                    NewPatient.ContactDetails.Add(new ContactDetail() { Category = detail.Category, Description = detail.Description, PatientId = NewPatient.Id});
                }
                return;
            });
            NewPatient.ContactDetails = new List<ContactDetail>(NewPatient.ContactDetails);
        }

        #endregion

        /// <summary>
        /// Unlike CopyAddressFromPatient, this handler overwrites the party's address without
        /// asking for confirmation.
        /// </summary>
        private void cmdCopyPatientAddress_Click(object sender, RoutedEventArgs e)
        {
            if (cboResponsibleParties.SelectedItem != null)
            {
                var rp = cboResponsibleParties.SelectedItem as ResponsibleParty;
                rp.Address = NewPatient.Address.Clone();
            }
        }

        /// <summary>
        /// Save needs a valid patient form, at least one party, and a first and last name on every
        /// party. For example, two parties where the second has a blank last name give false, and
        /// the save command is disabled.
        /// </summary>
        private bool IsValidPatient()
        {
            if (!patientInfoControl.IsValidPatient())
                return false;

            if (NewResponsibleParties.Count == 0)
                return false;

            foreach (ResponsibleParty rp in NewResponsibleParties)
            {
                if(!rp.FirstName.HasContent() || !rp.LastName.HasContent())
                    return false;
            }

            return true;
        }

        #endregion

        private void NewPatientWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts initial focus on the patient form once the window has loaded.
            patientInfoControl.SetNewPatientFocus();
        }

        private void patientInfoControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Raised by the patient form to pull a data group from the selected party into the
        /// patient. A group value with no case here throws.
        /// </summary>
        private void PatControl_CopyFromResParty(object sender, EventArgs<NewPatientDataGroup> e)
        {
            switch (e.Value)
            {
                case NewPatientDataGroup.Biographical:
                    CopyBiographicalFromResParty();
                    break;
                case NewPatientDataGroup.Address:
                    CopyAddressFromResParty();
                    break;
                case NewPatientDataGroup.ContactInfo:
                    CopyContactInfoFromResParty();
                    break;
                default:
                    throw new NotImplementedException("This new patient data group has not been implemented: " + e.Value.ToString());
            }
        }

        /// <summary>
        /// Raised by the party form to push a data group from the patient into the selected party,
        /// the opposite direction of PatControl_CopyFromResParty.
        /// </summary>
        private void RpControl_CopyDataFromPatient(object sender, EventArgs<NewPatientDataGroup> e)
        {
            switch (e.Value)
            {
                case NewPatientDataGroup.Biographical:
                    CopyBiographicalFromPatient();
                    break;
                case NewPatientDataGroup.Address:
                    CopyAddressFromPatient();
                    break;
                case NewPatientDataGroup.ContactInfo:
                    CopyContactInfoFromPatient();
                    break;
                default:
                    throw new NotImplementedException("This new patient data group has not been implemented: " + e.Value.ToString());
            }
        }

        private void newPatientWindow_Closing(object sender, CancelEventArgs e)
        {
            // The size is saved on every close, whether the user saved or cancelled, and the
            // constructor reads it back next time, capped at the screen size.
            SettingsWrapper.Default.NewPatientWindowHeight = this.Height;
            SettingsWrapper.Default.NewPatientWindowWidth = this.Width;
        }

        
    }
}
