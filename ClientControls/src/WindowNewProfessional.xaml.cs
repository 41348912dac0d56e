/*
 * Lets the user enter a new professional and save it after a duplicate check on the server. The
 * constructor builds a blank Professional with the title "Dr.", an empty contact list and an
 * Address, and watches it so that a change of professional type is passed to
 * editProfessionalUserDef. A class-wide Save routed command is enabled only while a type is chosen
 * and both names have content. Running it drops blank contact details and starts an asynchronous
 * duplicate check. The callback asks the user to confirm any possible duplicate, then saves
 * synchronously and closes the window; a wait cursor covers the gap between the two.
 */
using Dorvolor.Client.Controls.ClientControls.ProfessionalControls;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server.PresentationLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for WindowNewProfessional.xaml
    /// </summary>
    public partial class WindowNewProfessional : Window
    {
        /// <summary>Initializes a new instance of the WindowNewProfessional class.</summary>
        public WindowNewProfessional()
        {
            this.InitializeComponent();
            this.Professional = new Professional();
            this.Professional.Title = "Dr.";
            this.Professional.ContactDetails = new List<ContactDetail>();
            this.Professional.Address = new Address();
            // The handler is attached only to the Professional created here. An object assigned
            // later through the Professional property is not watched, so its type changes never
            // reach editProfessionalUserDef.
            this.Professional.PropertyChanged += new PropertyChangedEventHandler(Professional_PropertyChanged);
            
        }
        private void Professional_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This compares against the literal property name, so the check stops matching if the
            // property is renamed. Changes to other properties are ignored.
            if (e.PropertyName == "ProfessionalTypeId")//when the professional type is changed, the control must be notified, so it changes layout accordingly.
            {
                // The matching type is looked up by Id in the cached ProfessionalTypes list and
                // handed to the editor, which changes its layout to suit that type.
                ProfessionalType pt = Dorvolor.Client.Globals.Data.ProfessionalTypes.Find(p => p.Id == this.Professional.ProfessionalTypeId);
                this.editProfessionalUserDef.ProfessionalType = pt;
            }
        }
        #region Properties
        public Professional Professional
        {
            get { return (Professional)GetValue(ProfessionalProperty); }
            set { SetValue(ProfessionalProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Professional.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ProfessionalProperty;
        #endregion
        #region Events and Commands

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Save()
        {
            // Entries whose Description fails HasContent are removed. The loop runs backwards so
            // RemoveAt never shifts an unvisited entry. For example, with [A, blank, blank], i=2
            // and then i=1 are removed and A at i=0 is kept.
            for (int i = this.Professional.ContactDetails.Count - 1; i >= 0; i--)
            {
                if (!this.Professional.ContactDetails[i].Description.HasContent())
                {
                    this.Professional.ContactDetails.RemoveAt(i);
                }
            }

            // The object is copied into a local that the delegate captures, so the duplicate check
            // runs against this object.
            Professional professional = this.Professional;

            // The wait cursor is cleared first thing in
            // OnCheckForDuplicateProfessionalInformationReturned. It is cleared on the error path
            // as well.
            Mouse.OverrideCursor = Cursors.Wait;
            CommManager<IProfessional>.InvokeAsync<DuplicateInformation>("Professional",
                delegate(IProfessional client)
                {
                    return client.CheckForDuplicateProfessionalInformation(professional);
                }, this.OnCheckForDuplicateProfessionalInformationReturned, this.Dispatcher);
        }

        private void OnCheckForDuplicateProfessionalInformationReturned(object sender, AsyncInvokeEventArgs<DuplicateInformation> returnArgs)
        {
            // The cursor is reset before the error check, so a failed call does not leave the wait
            // cursor showing.
            Mouse.OverrideCursor = null;

            // On a failed check the exception goes to ExceptionManager and the method returns.
            // Nothing is saved and the window stays open, so the user can try again.
            if (returnArgs.ErrorOccurred)
            {
                Exception returnException = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(returnException, true, true);
                return;
            }

            DuplicateInformation duplicate = returnArgs.Value;

            // A null result means no possible duplicate was found, and the code goes straight to
            // the save.
            if (duplicate != null)
            {
                // The dialog lists the suspected match's name, address and phone numbers. No is
                // the default button.
                MessageBoxResult mbresult = OurMessageBox.Show("The following Professional might be a duplicate.  Do you want to save anyway?"
                    + Environment.NewLine + Environment.NewLine + duplicate.FirstName + " " + duplicate.LastName
                    + Environment.NewLine + duplicate.Address
                    + Environment.NewLine + duplicate.PhoneNumbers,
                    "Duplicate Professional",
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, this);

                // Answering No leaves the window open with the current entries. Blank contact
                // details have already been removed at this point.
                if (mbresult == MessageBoxResult.No)
                {
                    return;
                }
            }

            // The save is synchronous and does not read any return value. The window closes right
            // after it.
            CommManager<IProfessional>.Invoke("Professional",
                client => client.SaveProfessional(this.Professional));

            this.Close();
        }
        /// <summary>Identifies the SaveCommand.</summary>
        private static RoutedCommand _saveCommand = null;
        /// <summary>Returns the command used to save a professional.</summary>
        public static RoutedCommand SaveCommand
        {
            get { return _saveCommand; }
        }

        /// <summary>
        /// This is the CanExecute side of the class binding. If the target is not a
        /// WindowNewProfessional, CanExecute keeps its default of false.
        /// </summary>
        private static void OnQuerySaveCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowNewProfessional window = target as WindowNewProfessional;
            if (window == null)
            {
                return;
            }

            args.CanExecute = window.CanSaveCommandExecute(args);
        }

        private static void OnExecuteSaveCommand(object target, ExecutedRoutedEventArgs args)
        { 
            WindowNewProfessional window = target as WindowNewProfessional;
            if (window == null)
            {
                return;
            }
            // Save is instance code, so the static handler forwards to the window that received
            // the command.
            window.Save();
        }

        /// <summary>
        /// The "is Professional" test is false for null, so an unset Professional disables saving.
        /// A ProfessionalTypeId of 0 also disables it, which means no type has been chosen.
        /// </summary>
        protected virtual bool CanSaveCommandExecute(CanExecuteRoutedEventArgs args)
        {
            return 
                this.Professional is Professional && 
                this.Professional.ProfessionalTypeId != 0 &&
                this.Professional.FirstName.HasContent() && this.Professional.LastName.HasContent();
        }

        /// <summary>
        /// The static constructor registers the Professional dependency property and creates the
        /// Save command. It then binds the command at class level, so every instance handles it
        /// without a binding of its own.
        /// </summary>
        static WindowNewProfessional()
        {
            //register the dependency properties
            WindowNewProfessional.ProfessionalProperty = DependencyProperty.Register("Professional", typeof(Professional), typeof(WindowNewProfessional), new FrameworkPropertyMetadata(null));
            //register all commands
            WindowNewProfessional._saveCommand = null;
            WindowNewProfessional._saveCommand = new RoutedCommand("Save", typeof(WindowNewProfessional));
            // Both handlers are static. Each one casts the target back to the window.
            CommandManager.RegisterClassCommandBinding(typeof(WindowNewProfessional), new CommandBinding(WindowNewProfessional.SaveCommand, OnExecuteSaveCommand, OnQuerySaveCommand));
        }
        #endregion
    }
}
