/*
 * Lets the user enter a new responsible party, save it after a duplicate check, and link it to a
 * patient when one is given. The constructor builds a blank party whose late fee comes from the
 * default misc-charge setting. NewResponsibleParty and Patient are read-only dependency properties
 * that only the protected setters can change. The SaveNewResponsibleParty command is enabled when
 * respartyInfoControl reports a valid party. Running it prunes blank contact details, sets a busy
 * flag and starts an asynchronous duplicate check. The callback clears the flag, confirms any
 * possible duplicate with the user, saves and stores the returned Id, links the party to a patient
 * with a positive Id, and closes the window with DialogResult true.
 */
using Dorvolor.Client.Settings;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.PresentationLayer;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for WindowNewResponsibleParty.xaml
    /// </summary>
    public partial class WindowNewResponsibleParty : Window
    {
        #region Public Members

        static WindowNewResponsibleParty()
        {
            // The command is created before it is bound. The public SaveNewResponsiblePartyCommand
            // getter just returns this field, so the order matters.
            _saveNewResponsiblePartyCommand = new RoutedCommand("SaveNewResponsibleParty", typeof(WindowNewResponsibleParty));
            CommandManager.RegisterClassCommandBinding(typeof(WindowNewResponsibleParty),
                new CommandBinding(SaveNewResponsiblePartyCommand, OnExecuteSaveNewResponsiblePartyCommand, OnQuerySaveNewResponsiblePartyCommand));
        }

        /// <summary>Creates a New instance of the <see cref="WindowNewResponsibleParty"/> class.</summary>
        public WindowNewResponsibleParty()
        {
            this.InitializeComponent();

            // The Address and ContactDetails are created here so the editing controls start with
            // non-null objects. The late fee defaults to the financial settings value.
            ResponsibleParty newResParty = new ResponsibleParty()
            {
                 Address = new Address(),
                 ContactDetails = new List<ContactDetail>(),
                 LateFeeId = DorvolorMain.Default.FinancialSettings.DefaultMiscChargeLateFeeId
            };

            // NewResponsibleParty is read-only to outside code, so it has to be set through its
            // key.
            this.SetNewResponsibleParty(newResParty);
        }

        /// <summary>Creates a New instance of the <see cref="WindowNewResponsibleParty"/> class.</summary>
        public WindowNewResponsibleParty(PatientInfo patientInfo)
            : this()
        {
            // The chained this() runs first, so the blank party already exists when the patient is
            // attached.
            this.SetPatient(patientInfo);
        }        
        #endregion

        #region Commands

        #region SaveNewResponsiblePartyCommand

        private static RoutedCommand _saveNewResponsiblePartyCommand = null;

        /// <summary>
        /// This is true only while a duplicate check is in progress.
        /// OnSaveNewResponsiblePartyCommandExecute ignores repeated save requests until the
        /// callback clears it.
        /// </summary>
        private bool _isCheckingForDuplicate = false;

        /// <summary>Gets the SaveNewResponsiblePartyCommand command.</summary>
        public static RoutedCommand SaveNewResponsiblePartyCommand
        {
            get { return _saveNewResponsiblePartyCommand; }
        }

        private static void OnQuerySaveNewResponsiblePartyCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowNewResponsibleParty window = target as WindowNewResponsibleParty;
            if (window == null)
            {
                return;
            }

            args.CanExecute = window.CanSaveNewResponsiblePartyCommandExecute(args);
        }

        private static void OnExecuteSaveNewResponsiblePartyCommand(object target, ExecutedRoutedEventArgs args)
        { 
            WindowNewResponsibleParty window = target as WindowNewResponsibleParty;
            if (window == null)
            {
                return;
            }
            
            window.OnSaveNewResponsiblePartyCommandExecute(target, args);
        }

        /// <summary>Provides a handler for the SaveNewResponsiblePartyCommand command.</summary>
        protected virtual void OnSaveNewResponsiblePartyCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // A second save during a pending check returns here, so no second check or save is
            // started.
            if (this._isCheckingForDuplicate)
            {
                return;
            }

            // Contact details with a null Description, or one that is only whitespace, are
            // removed. For example, " " trims to "" and is removed. The loop runs backwards so the
            // removals do not skip entries.
            for (int i = this.NewResponsibleParty.ContactDetails.Count - 1; i >= 0; i--)
            {
                if (this.NewResponsibleParty.ContactDetails[i].Description == null ||
                    this.NewResponsibleParty.ContactDetails[i].Description.Trim() == "")
                {
                    this.NewResponsibleParty.ContactDetails.RemoveAt(i);
                }
            }

            // The party is copied into a local that the delegate captures for the asynchronous
            // call.
            ResponsibleParty resparty = this.NewResponsibleParty;

            Mouse.OverrideCursor = Cursors.Wait;
            // The flag is set just before the call, and the callback clears it on every path.
            this._isCheckingForDuplicate = true;
            CommManager<IResponsibleParty>.InvokeAsync<DuplicateInformation>("ResponsibleParty",
                delegate(IResponsibleParty client)
                {
                    return client.CheckForDuplicateResPartyInformation(resparty);
                }, this.OnCheckForDuplicateResPartyInformationReturned, this.Dispatcher);
        }

        private void OnCheckForDuplicateResPartyInformationReturned(object sender, AsyncInvokeEventArgs<DuplicateInformation> returnArgs)
        {
            Mouse.OverrideCursor = null;
            // The flag is cleared before the error check, so the user can save again after a
            // failure or after answering No.
            this._isCheckingForDuplicate = false;

            if (returnArgs.ErrorOccurred)
            {
                Exception returnException = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(returnException, true, true);
                return;
            }

            DuplicateInformation duplicate = returnArgs.Value;

            // A null result means no possible duplicate was found, and the save goes ahead without
            // a prompt.
            if (duplicate != null)
            {
                MessageBoxResult mbresult = OurMessageBox.Show("The following Responsible Party might be a duplicate.  Do you want to save anyway?"
                    + Environment.NewLine + Environment.NewLine + duplicate.FirstName + " " + duplicate.LastName
                    + Environment.NewLine + duplicate.Address
                    + Environment.NewLine + duplicate.PhoneNumbers, 
                    "Duplicate Responsible Party", 
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, this);

                // Answering No leaves the window open and nothing is saved.
                if (mbresult == MessageBoxResult.No)
                {
                    return;
                }
            }

            // The save is synchronous and returns the new party's Id.
            int newResPartyId = CommManager<IResponsibleParty>.Invoke<int>("ResponsibleParty",
                client => client.SaveResponsibleParty(this.NewResponsibleParty));

            // The Id is stored on the party before it is passed to NewRespartyMembers, so the
            // patient link refers to the saved record.
            this.NewResponsibleParty.Id = newResPartyId;

            //save the new res party with the patient
            List<ResponsibleParty> resparties = new List<ResponsibleParty>();
            resparties.Add(this.NewResponsibleParty);
            
            // Patient is null when the parameterless constructor is used. A patient with an Id of
            // 0 or less is also skipped, so in both cases the party is saved without a link.
            if (this.Patient != null && this.Patient.Id > 0)
            {
                CommManager<IPatient>.Invoke("Patient",
                    client => client.NewRespartyMembers(this.Patient.Id, resparties));
            }

            // The caller sees DialogResult true only on this path. Cancel closes the window
            // without setting it.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>Provides a handler for the CanSaveNewResponsiblePartyCommand query.</summary>
        protected virtual bool CanSaveNewResponsiblePartyCommandExecute(CanExecuteRoutedEventArgs args)
        {
            // Validation is left entirely to the embedded info control.
            return this.respartyInfoControl.IsValidResParty();
        }
        #endregion
        #endregion

        #region Dependency Properties

        #region NewResponsibleParty

        /// <summary>Gets the NewResponsibleParty property.</summary>
        public ResponsibleParty NewResponsibleParty
        {
            // There is no setter, because NewResponsiblePartyPropertyKey is private. Only
            // SetNewResponsibleParty can change the value.
            get { return (ResponsibleParty)this.GetValue(NewResponsiblePartyProperty); }
        }

        /// <summary>Provides a secure method for setting the NewResponsibleParty property.</summary>
        protected void SetNewResponsibleParty(ResponsibleParty value)
        {
            this.SetValue(NewResponsiblePartyPropertyKey, value);
        }

        /// <summary>Identifies the <see cref="DependencyPropertyKey"/> of the NewResponsibleParty <see cref="DependencyProperty"/>.</summary>
        private static readonly DependencyPropertyKey NewResponsiblePartyPropertyKey =
            DependencyProperty.RegisterReadOnly("NewResponsibleParty", typeof(ResponsibleParty), typeof(WindowNewResponsibleParty),
                new FrameworkPropertyMetadata((ResponsibleParty)null, OnNewResponsiblePartyChanged));

        /// <summary>Identifies the NewResponsibleParty <see cref="DependencyProperty"/>.</summary>
        public static readonly DependencyProperty NewResponsiblePartyProperty = NewResponsiblePartyPropertyKey.DependencyProperty;

        /// <summary>
        /// The static callback forwards each change to the virtual instance hook. That hook is
        /// empty here, so only a subclass override reacts to a change.
        /// </summary>
        private static void OnNewResponsiblePartyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowNewResponsibleParty)d).OnNewResponsiblePartyChanged(e);
        }

        /// <summary>Provides a handler for the NewResponsiblePartyChanged event.</summary>
        protected virtual void OnNewResponsiblePartyChanged(DependencyPropertyChangedEventArgs e) { }

        #endregion

        #region Patient

        /// <summary>Gets the Patient property.</summary>
        public PatientInfo Patient
        {
            // This is null unless the window was built with the PatientInfo constructor.
            get { return (PatientInfo)this.GetValue(PatientProperty); }
        }

        /// <summary>Provides a secure method for setting the Patient property.</summary>
        protected void SetPatient(PatientInfo value)
        {
            this.SetValue(PatientPropertyKey, value);
        }

        /// <summary>Identifies the <see cref="DependencyPropertyKey"/> of the Patient <see cref="DependencyProperty"/>.</summary>
        private static readonly DependencyPropertyKey PatientPropertyKey =
            DependencyProperty.RegisterReadOnly("Patient", typeof(PatientInfo), typeof(WindowNewResponsibleParty),
                new FrameworkPropertyMetadata((PatientInfo)null));

        /// <summary>Identifies the Patient <see cref="DependencyProperty"/>.</summary>
        public static readonly DependencyProperty PatientProperty = PatientPropertyKey.DependencyProperty;
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// The window closes without setting DialogResult, so nothing is saved or linked.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
