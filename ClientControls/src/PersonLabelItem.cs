using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Label for one person, identified by Id and interpreted by Mode. OpenPersonCommand opens that
    /// person's record, and a hover popup shows their contact details.
    /// </summary>
    public class PersonLabelItem : InfoLabelItem
    {
        #region Fields

        /// <summary>
        /// The default of 0 means no person. The command stays disabled and the popup is never
        /// filled until a positive Id is set.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register
            (
                "Id",
                typeof(int),
                typeof(PersonLabelItem),
                new FrameworkPropertyMetadata(0)
            );

        public static readonly DependencyProperty PrimaryProperty = DependencyProperty.Register
            (
                "Primary",
                typeof(bool),
                typeof(PersonLabelItem),
                new FrameworkPropertyMetadata(false)
            );

        public static readonly DependencyProperty DoesPatientLiveWithRpProperty = DependencyProperty.Register
            (
                "DoesPatientLiveWithRp",
                typeof(bool),
                typeof(PersonLabelItem),
                new FrameworkPropertyMetadata(false)
            );

        /// <summary>
        /// Defaults to true, so every label gets a popup unless this is set to false. Each change
        /// rebuilds or drops the popup control.
        /// </summary>
        public static readonly DependencyProperty ShowContactInfoPopupProperty = DependencyProperty.Register
            (
                "ShowContactInfoPopup",
                typeof(bool),
                typeof(PersonLabelItem),
                new FrameworkPropertyMetadata(true, OnShowContactInfoPopupChanged)
            );


        /// <summary>
        /// A single command instance is shared by every PersonLabelItem. It is created in the
        /// static constructor before any instance exists.
        /// </summary>
        static RoutedCommand _OpenPersonCommand = null;
        #endregion  

        #region Construction
        static PersonLabelItem()
        {
            // Without this override the label would pick up the InfoLabelItem style rather than a
            // style keyed on PersonLabelItem.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PersonLabelItem), new FrameworkPropertyMetadata(typeof(PersonLabelItem)));

            _OpenPersonCommand = new RoutedCommand("OpenPerson", typeof(PersonLabelItem));

            // A class-level binding lets every instance handle the command without adding its own
            // CommandBinding.
            CommandManager.RegisterClassCommandBinding
            (
                typeof(PersonLabelItem),
                new CommandBinding
                    (
                        PersonLabelItem._OpenPersonCommand,
                        OnExecuteOpenPersonCommand,
                        OnQueryOpenPersonCommand
                    )
            );
        }

        public PersonLabelItem()
            : base()
        {
            // This runs before any property is set from markup, so it sees ShowContactInfoPopup at
            // its default of true.
            this.SetupPopup();
        }

        #endregion

        #region Implementation




        /// <summary>
        /// Invoked when the <see cref="Mode"/> changed
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnModeChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The default is ResponsibleParty. Id is read as a responsible party, patient,
        /// professional or other-referrer id according to this value.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register
            (
            "Mode",
            typeof(DataTypes.Enumerations.PersonLabelMode),
            typeof(PersonLabelItem),
            new FrameworkPropertyMetadata(PersonLabelMode.ResponsibleParty, OnModeChanged)
            );

        /// <summary>
        /// Invoked the open person command.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="args">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnOpenPersonCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // A Mode not listed here raises no event, so the command does nothing.
            switch (this.Mode)
            {               
                case PersonLabelMode.ResponsibleParty:
                    OurRoutedEventManager.RaiseOpenResponsiblePartyEvent(this, this.Id);
                    break;
                case PersonLabelMode.Patient:
                    // Patients open on the overview page.
                    OurRoutedEventManager.RaiseOpenPatientEvent(this, this.Id, PatientFolderSubPageType.Home, null, null);
                    break;
                case PersonLabelMode.Professional:
                    OurRoutedEventManager.RaiseOpenProfessionalEvent(this, this.Id);
                    break;
                case PersonLabelMode.ReferralOther:
                    OurRoutedEventManager.RaiseOpenOtherReferrerEvent(this, this.Id);
                    break;
            }
        }

        /// <summary>
        /// Invoked when the <see cref="ShowContactInfoPopup"/> changed.                         
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnShowContactInfoPopupChanged(DependencyPropertyChangedEventArgs e)
        {
            this.SetupPopup();
        }

        /// <summary>
        /// Handles the PopupOpening event of the PersonLabelItem control.
        /// </summary>
        private void PersonLabelItem_PopupOpening(object sender, EventArgs e)
        {
            // Content is built on the first opening and then reused for later openings. An Id
            // below 1 leaves the popup empty and is checked again on the next opening.
            if (this.PopupControl.PopupContent != null || this.Id < 1)
            {
                return;
            }

            // The ContactLabel is attached only for the four modes handled below. For any other
            // mode the content stays null, so the next opening builds it again.
            ContactLabel label = new ContactLabel();
            label.ShowBlankContactDetails = false;
            switch (this.Mode)
            {
                case PersonLabelMode.ResponsibleParty:
                    label.ResponsiblePartyId = this.Id;                                       
                    this.PopupControl.PopupContent = label;
                    break;
                case PersonLabelMode.Patient:
                    label.PatientId = this.Id;                    
                    this.PopupControl.PopupContent = label;
                    break;
                case PersonLabelMode.Professional:
                    label.ProfessionalId = this.Id;                    
                    this.PopupControl.PopupContent = label;
                    break;
                case PersonLabelMode.ReferralOther:
                    label.ReferrerOtherId = this.Id;                   
                    this.PopupControl.PopupContent = label;
                    break;
            }
        }

        /// <summary>
        /// Sets up the popup.
        /// </summary>
        private void SetupPopup()
        {
            // Turning the popup off drops the whole control, not just its content.
            if (!this.ShowContactInfoPopup)
            {
                this.PopupControl = null;
                return;
            }

            this.PopupControl = new OurPopupControl();
            this.PopupControl.Mode = DataTypes.Enumerations.PopupMode.Hover;
            this.PopupControl.PopupPlacement = PopupPlacementPosition.Right;
            // The content is filled lazily when the popup opens, rather than here, so the label
            // does not load contact details it may never show.
            this.PopupOpening += new EventHandler<EventArgs>(this.PersonLabelItem_PopupOpening); 
        }
        #endregion

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [Description("Gets or sets the id.")]
        [Category("Common")]
        public int Id
        {
            get
            {
                return (int)GetValue(IdProperty);
            }
            set
            {
                SetValue(IdProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PersonLabelItem"/> is the primary one.
        /// </summary>
        /// <value>
        /// <c>true</c> if primary; otherwise, <c>false</c>.
        /// </value>
        [Description("Gets or sets a value indicating whether this person is the primary one.")]
        [Category("Common")]
        public bool Primary
        {
            get
            {
                return (bool)GetValue(PrimaryProperty);
            }
            set
            {
                SetValue(PrimaryProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PersonLabelItem"/> patient live with responsible party.
        /// </summary>
        /// <value>
        /// <c>true</c> if the patient lives with the responsible party; otherwise, <c>false</c>.
        /// </value>
        [Description("Gets or sets a value indicating whether this patient live with responsible party.")]
        [Category("Common")]
        public bool DoesPatientLiveWithRp
        {
            get
            {
                return (bool)GetValue(DoesPatientLiveWithRpProperty);
            }
            set
            {
                SetValue(DoesPatientLiveWithRpProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the popup with contact info shows up when hovering over the label.
        /// </summary>
        /// <value>
        /// <c>true</c> if to show the popup; otherwise, <c>false</c>.
        /// </value>
        [Description("Gets or sets a value indicating whether the popup with contact info shows up when hovering over the label.")]
        [Category("Common")]
        public bool ShowContactInfoPopup
        {
            get
            {
                return (bool)GetValue(ShowContactInfoPopupProperty);
            }
            set
            {
                SetValue(ShowContactInfoPopupProperty, value);
            }
        }

        /// <summary>
        /// Invoked when the <see cref="ShowContactInfoPopup"/> changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnShowContactInfoPopupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PersonLabelItem)d).OnShowContactInfoPopupChanged(e);
        }

        /// <summary>
        /// Gets the open person command.
        /// </summary>
        public static RoutedCommand OpenPersonCommand
        {
            get { return PersonLabelItem._OpenPersonCommand; }
        }

        /// <summary>
        /// Called whether command can execute.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="args">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private static void OnQueryOpenPersonCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // If the target is not a PersonLabelItem, CanExecute keeps its default of false.
            PersonLabelItem control = target as PersonLabelItem;
            if (control == null)
            {
                return;
            }

            // This uses the same rule as the popup: only positive ids count as a person.
            args.CanExecute = (control.Id > 0);
        }

        /// <summary>
        /// Called when the open person command should execute.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="args">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private static void OnExecuteOpenPersonCommand(object target, ExecutedRoutedEventArgs args)
        {
            PersonLabelItem control = target as PersonLabelItem;
            if (control == null)
            {
                return;
            }

            // The static handler forwards to the virtual instance method so a subclass can change
            // what opening does.
            control.OnOpenPersonCommandExecute(target, args);
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>                                         
        /// <value>
        /// The mode.
        /// </value>
        [Description("Gets or sets the mode.")]
        [Category("Common")]
        public DataTypes.Enumerations.PersonLabelMode Mode
        {
            get
            {
                return (DataTypes.Enumerations.PersonLabelMode)GetValue(ModeProperty);
            }
            set
            {
                SetValue(ModeProperty, value);
            }
        }

        /// <summary>
        /// Invoked when the <see cref="Mode"/> changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PersonLabelItem)d).OnModeChanged(e);
        }
    }
}
