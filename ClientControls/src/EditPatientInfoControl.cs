/*
 * A WPF user control edits a patient record that arrives as a PatientInfo in its DataContext. When
 * the data context changes it takes a snapshot of the phase, primary code, office, orthodontist,
 * contact details and address, and the Has...Changed properties compare the live record against
 * that snapshot. OnApplyTemplate fills the drop-down sources from global XML and fills empty
 * status, phase, office and orthodontist values from saved defaults. Referrers and professionals
 * are added through modal fast-find dialogs, and the handlers keep one referrer marked primary
 * whenever any exist. A reminder plugin loaded through MEF and chosen by a configured guid backs
 * the two spelling buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using Dorvolor.Client.Helpers;
using Dorvolor.Client.Integrations.PluginInterfaces;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using ObjectState = Dorvolor.DataTypes.DataModel.ObjectState;
using Professional = Dorvolor.DataTypes.DataModel.Professional;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.EventArguments;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.Server;

namespace Dorvolor.Client.Controls.ClientControls
{
	public partial class EditPatientInfoControl : OurBaseUserControl
	{
		#region Fields

		/// <summary>
		/// Filled by the composition done in the constructor and read there right afterwards, so
		/// the constructor would fail if composition were skipped.
		/// </summary>
		[ImportMany(typeof(IReminder))]
		private ObservableCollection<IReminder> _reminders;
		private CompositionContainer _container;
		/// <summary>
		/// The reminder whose guid matches the configured active reminder; it stays null when none
		/// matches, and every method that uses it returns early in that case.
		/// </summary>
		private IReminder _reminder;

		#endregion Fields

		#region Dependency Properties

		public static readonly DependencyProperty IsTreatmentVisibleProperty =
			DependencyProperty.Register("IsTreatmentVisible", typeof(bool), typeof(EditPatientInfoControl), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsTreatmentSetDefaultVisibleProperty =
			DependencyProperty.Register("IsTreatmentSetDefaultVisible", typeof(bool), typeof(EditPatientInfoControl), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsNewPatientProperty =
			DependencyProperty.Register("IsNewPatient", typeof(bool), typeof(EditPatientInfoControl), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// The change callback passes the change on to the virtual instance method
		/// OnIsInNewPatientModeChanged, which is empty here, so subclasses can react by overriding
		/// it.
		/// </summary>
		public static readonly DependencyProperty IsInNewPatientModeProperty =
			DependencyProperty.Register("IsInNewPatientMode", typeof(bool), typeof(EditPatientInfoControl), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsInNewPatientModeChanged)));

		public bool IsTreatmentVisible
		{
			get { return (bool)this.GetValue(IsTreatmentVisibleProperty); }
			set { this.SetValue(IsTreatmentVisibleProperty, value); }
		}

		public bool IsTreatmentSetDefaultVisible
		{
			get { return (bool)this.GetValue(IsTreatmentSetDefaultVisibleProperty); }
			set { this.SetValue(IsTreatmentSetDefaultVisibleProperty, value); }
		}

		public bool IsNewPatient
		{
			get { return (bool)this.GetValue(IsNewPatientProperty); }
			set { this.SetValue(IsNewPatientProperty, value); }
		}

		public bool IsInNewPatientMode
		{
			get { return (bool)this.GetValue(IsInNewPatientModeProperty); }
			set { this.SetValue(IsInNewPatientModeProperty, value); }
		}

		private static void OnIsInNewPatientModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((EditPatientInfoControl)d).OnIsInNewPatientModeChanged(e);
		}

		#endregion Dependency Properties

		#region Constructor

		public EditPatientInfoControl()
		{
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(EditPatientInfoControl_DataContextChanged);

	        _changePrimaryCode = false;
			
			InitializeComponent();

            // The selector both searches and selects families. Its search box starts read-only and
            // becomes editable only after a family is created or picked.
            this.fastFindSelector.SelectionType = ReportTableType.Family;
            this.fastFindSelector.SearchType = ReportTableType.Family;
            //This is a new family IF it is in new patient mode, otherwise, we do not let you change the family.
            this.fastFindSelector.SearchBox.IsReadOnly = true;
			// Builds a catalog over the plugin folder, passing the host public key to
			// StrongNameCatalog, then composes this control against it; this is the step that
			// fills _reminders.
			AggregateCatalog catalog = new AggregateCatalog();
			catalog.Catalogs.Add(new StrongNameCatalog(Globals.PluginPath,new byte[][]{StrongNameCatalog.HostPublicKey}));
			_container = new CompositionContainer(catalog);
			_container.LoadCatalog(this);

			//This should be a single reminder
			foreach(IReminder reminder in _reminders)
			{
				// The guid is compared as a string with the configured value, and the first match
				// wins.
				if (reminder.Guid.ToString() == Settings.Integrations.Default.PatientReminder.ReminderActive)
				{
					_reminder = reminder;

					break;
				}
			}
			// If we don't have a plugin for spelling yet, we need to disable the spelling buttons.
			if (_reminder == null)
			{
				// With no reminder both spelling buttons are disabled; their click handlers also
				// check for null.
				btnTestFirstName.IsEnabled = false;
				btnTestPhonetic.IsEnabled = false;
			}
		}

		#endregion Constructor

		#region Private Properties

		/// <summary>
		/// Snapshot values set in EditPatientInfoControl_DataContextChanged. The primary code and
		/// phase id are overwritten only when the new record has a code or phase, so an earlier
		/// record's values can remain.
		/// </summary>
		private string _originalPrimaryCode { get; set; }
		private int _originalPhaseId { get; set; }
        private int _originalOfficeId ;
        private int _originalOrthodontistId ;

		#endregion Private Properties

		#region Public properties

		/// <summary>
		/// Returns false when either address is missing, so a record without an address never
		/// reports a change; otherwise relies on Address.Equals against the copy taken at the data
		/// context change.
		/// </summary>
		public bool HasAddressChanged
		{
			get
			{
				PatientInfo patInfo = this.DataContext as PatientInfo;
				if (OriginalAddress == null || patInfo == null || patInfo.Address == null)
				{
					return false;
				}

				return !patInfo.Address.Equals(OriginalAddress);

			}
		}

		/// <summary>
		/// An empty original code counts as no change, so a patient who had no code when loaded
		/// never reports a code change here.
		/// </summary>
		public bool HasPrimaryCodeChanged
		{
			get
			{
				PatientInfo patInfo = this.DataContext as PatientInfo;
				return (patInfo != null && _originalPrimaryCode.HasContent() &&
							patInfo.PrimaryCode != _originalPrimaryCode);
			}
		}

		/// <summary>
		/// Unlike the phase and code checks there is no guard for an original id of 0, so an office
		/// filled in from 0, for example to 3, counts as a change.
		/// </summary>
		public bool HasOfficeChanged
		{
			get
			{
				PatientInfo patInfo = this.DataContext as PatientInfo;
				return (patInfo != null && _originalOfficeId != patInfo.OfficeId);
			}
		}
		public bool HasOrthodontistChanged
		{
			get
			{
				PatientInfo patInfo = this.DataContext as PatientInfo;
				return (patInfo != null && _originalOrthodontistId != patInfo.OrthodontistId);
			}
		}

		public bool HasTreatmentChanged
		{
			get
			{
				PatientInfo patInfo = this.DataContext as PatientInfo;
				// An original phase id of 0 or less means no phase was loaded, so no change is
				// reported.
				return (patInfo != null && _originalPhaseId > 0 && (patInfo.Phase.Id != _originalPhaseId));
			}
		}

		/// <summary>
		/// Tracker states leave Unchanged only when UpdateContactDetailTracking runs, so call it
		/// before reading this.
		/// </summary>
		public bool HasContactDetailsChanged
		{
			get
			{
				if (null == this.OriginalContactDetails)
				{
					return false;
				}
				else
				{
					return null != this.OriginalContactDetails.FirstOrDefault(detail => detail.State != ObjectState.Unchanged);
				}
			}
		}

		/// <summary>
		/// Ignores deletions: if the only difference is a removed contact detail, this returns
		/// false while HasContactDetailsChanged returns true.
		/// </summary>
		public bool HasContactDetailsChangedIgnoreDelete
		{
			get
			{
				if (null == this.OriginalContactDetails)
				{
					return false;
				}
				else
				{
					return null != this.OriginalContactDetails.FirstOrDefault(detail => detail.State != ObjectState.Unchanged && detail.State != ObjectState.Deleted);
				}
			}
		}

		/// <summary>
		/// We need to maintain this value for a minute because when someone chnages the ID, we bail out of Edit Patient and call edit
		/// come back with the new ID so if they chnage back, they need to tell us orginal ID :)
		/// </summary>
		public string OriginalPrimaryCode
		{
			get
			{
				return _originalPrimaryCode;
			}
		}
	
		/// <summary>
		/// When true, we will save and get out of dodge.
		/// </summary>
		public bool _changePrimaryCode { get; set; }

		/// <summary>
		/// Rebuilt on every data context change. UpdateContactDetailTracking also appends Added
		/// trackers to it, so it can hold more than the original details.
		/// </summary>
		public List<ContactDetailTracking> OriginalContactDetails
		{
			get;
			private set;
		}

		/// <summary>
		/// A copy of the address made by PropertyClone into a new Address when the data context
		/// changes; HasAddressChanged compares against it.
		/// </summary>
		public Address OriginalAddress
		{
			get;
			private set;
		}

		#endregion

		#region Public Events

		/// <summary>
		/// Carries only which group of data to copy, and the subscriber does the copying.
		/// </summary>
		public event EventHandler<DataTypes.EventArguments.EventArgs<NewPatientDataGroup>> DataFromResPartyRequested;

		#endregion

		protected virtual void OnIsInNewPatientModeChanged(DependencyPropertyChangedEventArgs e)
		{
		}

		private void AddressEditor_LostFocus(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Needs both a reminder and either spelling module. Without a module a modal
		/// MissingModuleWindow is shown instead.
		/// </summary>
		private void btnTestFirstName_Click(object sender, RoutedEventArgs e)
		{
			if (null == _reminder)
			{
				return;
			}
            if (Globals.IsModuleEnabled(EdgeModule.Spelling) || Globals.IsModuleEnabled(EdgeModule.SpellingBasic))
			{
				_reminder.TestPhonetic(this.txtFirstName.Text);
			}
			else
			{
				Window dialog = new MissingModuleWindow();
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// Same checks as the first-name button, but tests the phonetic text box.
		/// </summary>
		private void btnTestPhonetic_Click(object sender, RoutedEventArgs e)
		{
			if (null == _reminder)
			{
				return;
			}
            if (Globals.IsModuleEnabled(EdgeModule.Spelling) || Globals.IsModuleEnabled(EdgeModule.SpellingBasic))
			{
				_reminder.TestPhonetic(this.txtPhonetic.Text);
			}
			else
			{
				Window dialog = new MissingModuleWindow();
				dialog.ShowDialog();
			}
		}

        private void cboAssistant_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataContext == null)
                return;

            PatientInfo pInfo = this.DataContext as PatientInfo;
            // Copies the abbreviation of the chosen assistant item, built in OnApplyTemplate, into
            // the record.
            var asst = this.cboAssistant.SelectedItem as GenericDbItem;
            pInfo.AssistantAbbreviation = asst.Name;
        }

        private void cboOffice_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            if (this.DataContext == null)
                return;

            PatientInfo pInfo = this.DataContext as PatientInfo;
            // Office items are XmlElements from the "offices" data provider, and the abbreviation
            // is read from their ofAbbr child element.
            var office = this.cboOffice.SelectedItem as System.Xml.XmlElement;
            pInfo.OfficeAbbreviation = office.SelectSingleNode("ofAbbr").InnerText;
        }

        private void cboOrthodontist_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            if (this.DataContext == null)
                return;

            PatientInfo pInfo = this.DataContext as PatientInfo;
            var orth = this.cboOrthodontist.SelectedItem as System.Xml.XmlElement;
            // Orthodontist items come from the "orthodontists" provider, and the abbreviation is
            // read from their orAbbr child.
            pInfo.OrthodontistAbbreviation = orth.SelectSingleNode("orAbbr").InnerText;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			// Commits any pending grid edit before the referrer flags are changed.
			EndEdit();
			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			Referrer referrerThatIsChecked = (e.Source as FrameworkElement).DataContext as Referrer;
			// Makes the checked referrer the only primary one by clearing Primary on every other
			// referrer.
			foreach (Referrer referrer in patInfo.Referrers)
			{
				if (referrer != referrerThatIsChecked)
				{
					referrer.Primary = false;
				}
			}
			((IReferrers)patInfo).NotifyPropertyChanged("Referrers");	//forces it to update selected icons in user control.
		}

		private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			EndEdit();
			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			// Stops the list from ending up with no primary. With referrers A (primary) and B,
			// unchecking A gives a count of 0, so index 0, A, becomes primary again. If B was
			// primary and is unchecked, A becomes primary.
			int primaryCount = 0;
			foreach (Referrer referrer in patInfo.Referrers)
			{
				if (referrer.Primary)
				{
					primaryCount++;
				}
			}
			if (primaryCount == 0)
			{
				patInfo.Referrers[0].Primary = true;
			}
			((IReferrers)patInfo).NotifyPropertyChanged("Referrers");	//forces it to update selected icons in user control.
		}

		private void cmdAddNewFamily_Click(object sender, RoutedEventArgs e)
		{
			PatientInfo pInfo = this.DataContext as PatientInfo;  
			if (pInfo == null)
			{
				return;
			}
			//Hard code it for now using the last name and 1st address line.
			Family fam = new Family();
			// Id 0 marks a family that is not yet stored. Its name falls back to "New Family" and
			// its address to an empty string when the patient fields are blank.
			fam.Id = 0;        
			if (string.IsNullOrWhiteSpace(pInfo.LastName))
				fam.Name = "New Family"; 
			else
				fam.Name = pInfo.LastName;
            if (string.IsNullOrWhiteSpace(pInfo.Address.AddressLine1))
                fam.Address = string.Empty;
            else
    			fam.Address = pInfo.Address.AddressLine1;

			pInfo.Family = fam;   
			//okay, enable changes again.
			this.fastFindSelector.SearchBox.IsReadOnly = false;
			this.fastFindSelector.SelectedObject = fam;
		}

		private void cmdAddPatientReferrer_Click(object sender, RoutedEventArgs e)
		{
			EndEdit();
			WindowFastFind win = new WindowFastFind(ReportTableType.Patient, ReportTableType.Patient, true);
			win.Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this);
			bool? result = win.ShowDialog();
			// A cancelled or closed dialog gives false or null, and nothing is added.
			if (!result.HasValue || !result.Value)
			{
				return;
			}

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			Referrer referrer = new Referrer();
			referrer.TypeName = "Patient";
			referrer.TypeValue = ReferrerType.Patient;
			referrer.Id = win.SelectedId;
			referrer.Name = win.SelectedName;

			// Duplicates are detected through Referrers.Contains, so the equality rules of
			// Referrer decide what counts as the same referrer.
			if (patInfo.Referrers.Contains(referrer))
			{
				return;
			}
			// The first referrer added becomes primary, which keeps the one-primary rule the
			// checkbox handlers enforce.
			if (patInfo.Referrers.Count == 0)	//Auto "set as primary" if it's the first one being added.
			{
				referrer.Primary = true;
			}
			patInfo.Referrers.Add(referrer);

			// The grid is refreshed and the property change is raised so both the grid and the
			// bound icons update.
			this.dgReferrers.Items.Refresh();
			((IReferrers)patInfo).NotifyPropertyChanged("Referrers");	//forces it to update selected icons in user control.
		}

		private void cmdAddProfessional_Click(object sender, RoutedEventArgs e)
		{
			// Unlike the referrer handlers, this handler does not call EndEdit first.
			WindowFastFind win = new WindowFastFind(ReportTableType.Professional, ReportTableType.Professional, true);
			win.Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this);
			bool? result = win.ShowDialog();
			if (!result.HasValue || !result.Value)
			{
				return;
			}

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			Professional selectedProf = win.SelectedObject as Professional;
			if (selectedProf == null)
			{
				return;
			}

			ProfessionalSmall profSmall = new ProfessionalSmall() { Id = selectedProf.Id, FullName = selectedProf.FullName };
			// The professional's type name comes from the dialog's second selected object, taken
			// as text.
			profSmall.TypeName = win.SelectedObject2.ToString();
		
			if (patInfo.Professionals.Contains(profSmall))
			{
				return;
			}
			patInfo.Professionals.Add(profSmall);
			dgProfessionals.Items.Refresh();
            ((IProfessionalsSmall)patInfo).NotifyPropertyChanged("Professionals");
		}

		private void cmdAddProfessionalReferrer_Click(object sender, RoutedEventArgs e)
		{
			
			EndEdit();
			WindowFastFind win = new WindowFastFind(ReportTableType.Professional, ReportTableType.Professional, true);
			win.Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this);
			bool? result = win.ShowDialog();
			if (!result.HasValue || !result.Value)
			{
				return;
			}

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			Professional selectedProf = win.SelectedObject as Professional;
			if (selectedProf == null)
			{
				return;
			}

			Referrer referrer = new Referrer();
			// Professional referrers take their type name from the dialog's second selection,
			// whereas patient and other referrers use fixed names.
			referrer.TypeName = win.SelectedObject2.ToString();
			referrer.TypeValue = ReferrerType.Professional;
			referrer.Id = win.SelectedId;
			referrer.Name = win.SelectedName;

			if (patInfo.Referrers.Contains(referrer))
			{
				return;
			}
			if (patInfo.Referrers.Count == 0)	//Auto "set as primary" if it's the first one being added.
			{
				referrer.Primary = true;
			}
			patInfo.Referrers.Add(referrer);
			dgReferrers.Items.Refresh();
			((IReferrers)patInfo).NotifyPropertyChanged("Referrers");	//forces it to update selected icons in user control.
		}

		private void cmdAddReferralOtherReferrer_Click(object sender, RoutedEventArgs e)
		{
			EndEdit();
			WindowFastFind win = new WindowFastFind(ReportTableType.Referral, ReportTableType.Referral, true);
			win.Owner = Window.GetWindow(this);
			// Runs the search before the dialog opens so the referral list is already filled when
			// it appears.
			win.FastFindControl.Search();
			bool? result = win.ShowDialog();
			if (!result.HasValue || !result.Value)
			{
				return;
			}

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			Referrer referrer = new Referrer();
			referrer.TypeName = "Other";
			referrer.TypeValue = ReferrerType.Other;
			referrer.Id = win.SelectedId;
			referrer.Name = win.SelectedName;

			if (patInfo.Referrers.Contains(referrer))
			{
				return;
			}
			if (patInfo.Referrers.Count == 0)	//Auto "set as primary" if it's the first one being added.
			{
				referrer.Primary = true;
			}
			patInfo.Referrers.Add(referrer);

			dgReferrers.Items.Refresh();
			((IReferrers)patInfo).NotifyPropertyChanged("Referrers");	//forces it to update selected icons in user control.
		}

		private void cmdRemoveProfessional_Click(object sender, RoutedEventArgs e)
		{
			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			if (dgProfessionals.SelectedItem != null)
			{
				// After removal the first remaining professional is selected, if there is one.
				patInfo.Professionals.Remove(dgProfessionals.SelectedItem as ProfessionalSmall);
				dgProfessionals.Items.Refresh();

				if (patInfo.Professionals.Count > 0) 
				{
					dgProfessionals.SelectedIndex = 0;
				}
				((IProfessionalsSmall)patInfo).NotifyPropertyChanged("Professionals");
			}
		}

		private void cmdRemoveReferrer_Click(object sender, RoutedEventArgs e)
		{
			EndEdit();

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			if (dgReferrers.SelectedItem != null)
			{
				// After removal, if no primary remains, the first remaining referrer is promoted.
				// Removing primary A from A, B, C leaves B, C with none primary, so B becomes
				// primary.
				patInfo.Referrers.Remove(dgReferrers.SelectedItem as Referrer);

				int primaryCount = 0;
				foreach (Referrer referrer in patInfo.Referrers)
				{
					if (referrer.Primary)
					{
						primaryCount++;
					}
				}
				if (patInfo.Referrers.Count > 0 && primaryCount == 0)	//was the one removing
				{
					patInfo.Referrers[0].Primary = true;
				}

				dgReferrers.Items.Refresh();

				if (patInfo.Referrers.Count > 0)
				{
					dgReferrers.SelectedIndex = 0;
				}
				((IReferrers)patInfo).NotifyPropertyChanged("Referrers");
			}
		}

        private void CopyAddressFromResParty_Click(object sender, RoutedEventArgs e)
        {
            // Each copy button raises the same event and differs only in the data group it names.
            RaiseDataFromResPartyRequested(NewPatientDataGroup.Address);
        }

        private void CopyBiographicalInfoFromResParty_Click(object sender, RoutedEventArgs e)
        {
            RaiseDataFromResPartyRequested(NewPatientDataGroup.Biographical);
        }

        private void CopyContactInfoFromResParty_Click(object sender, RoutedEventArgs e)
        {
            RaiseDataFromResPartyRequested(NewPatientDataGroup.ContactInfo);
        }

		public void dgReferrers_CellEditEnding(object sender, RoutedEventArgs e)
		{
			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

            //causes currently editied field to be verified as newly filled.  not sure that it is needed for anything present, as we don't know what fields user is editing.
            patInfo.NotifyPropertyChanged("SomethingChanged");
		}

		private void EditPatientInfoControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Takes the snapshot that the Has...Changed properties compare against. A null context
			// clears the contact and address snapshots but keeps the id fields.
			PatientInfo pInfo = e.NewValue as PatientInfo;
			if (pInfo != null)
			{
				if (pInfo.Phase != null)
				{
					_originalPhaseId = pInfo.Phase.Id;
				}
				if (pInfo.PrimaryCode != null)
				{
					_originalPrimaryCode = pInfo.PrimaryCode;
				}
                _originalOfficeId = pInfo.OfficeId;
                _originalOrthodontistId = pInfo.OrthodontistId;
            }

            // A record with no contact details yields an empty tracker list, not null.
            OriginalContactDetails = (pInfo == null) ? null : CreateTrackingItemsForContactDetails(pInfo.ContactDetails);
            OriginalAddress = (pInfo == null) ? null : pInfo.Address.PropertyClone<Address>(new Address(), false);

            // Access is applied again on every data context change.
            SetSecurity();
        }

        private void SetSecurity() 
        {
            // The office and orthodontist can be changed only with full access to the matching
            // transfer permission.
            this.cboOffice.IsEnabled = Globals.SecurityModel.TransferOffice == EdgeSecurityMode.FullAccess;
            this.cboOrthodontist.IsEnabled = Globals.SecurityModel.TransferOrthodontist == EdgeSecurityMode.FullAccess;
        }

        private void fastFindSelector_SelectionChanged(object sender, EventArgs e)
		{
            // Picking a family writes it to the record and unlocks the search box.
            var fam = fastFindSelector.SelectedObject as Family;
            (this.DataContext as PatientInfo).Family = fam;
            this.fastFindSelector.SearchBox.IsReadOnly = false;
        }

		private void HeaderTextBlock_Initialized(object sender, EventArgs e)
		{
			(sender as TextBlock).DataContext = this;
		}

		private void linkSetAsDefault_Click(object sender, RoutedEventArgs e)
		{
			//need to check for nulls before assigning hte defaults.
			var status = this.cboStatus.SelectedItem as Status;
			// Saves the current choices as the defaults used for new patients in OnApplyTemplate;
			// each value is saved only when one is chosen.
			if (status != null)
				SettingsWrapper.Default.DefaultNewPatientStatusId = status.Id;

			var phase = this.cboTreatment.SelectedItem as Phase;
			if (phase != null)
				SettingsWrapper.Default.DefaultNewPatientPhaseId = phase.Id;

            // Office and orthodontist ids are saved only when greater than 0.
            if(this.cboOffice.SelectedValue != null && (Convert.ToInt32(this.cboOffice.SelectedValue)) > 0)
                SettingsWrapper.Default.DefaultNewPatientOfficeId = Convert.ToInt32(this.cboOffice.SelectedValue);

            if(this.cboOrthodontist.SelectedValue != null && (Convert.ToInt32(this.cboOrthodontist.SelectedValue)) > 0)
                SettingsWrapper.Default.DefaultNewPatientOrthodontistId = Convert.ToInt32(this.cboOrthodontist.SelectedValue);
        }

        private void txtPrimaryCode_LostFocus(object sender, RoutedEventArgs e)
        {
	        // Any difference from the snapshot code asks for confirmation.
	        if(_originalPrimaryCode != this.txtPrimaryCode.Text)
	        {
		        MessageBoxResult result = MessageBox.Show("The ID Number has been changed.  Confirm change.", "Attention", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                if (result == MessageBoxResult.Yes)
		        {
					// If Save cannot run, nothing changes, so the text still differs and the
					// prompt appears again on the next loss of focus.
					if (ApplicationCommands.Save.CanExecute(null, this))
					{
						// The flag is true only while Save runs, so code that runs during the save
						// can see that the ID is being changed.
						_changePrimaryCode = true;
						PatientInfo pInfo = this.DataContext as PatientInfo;
						pInfo.PrimaryCode = this.txtPrimaryCode.Text;
						//trigger save, call new patient.
						ApplicationCommands.Save.Execute(null, this);

						//if all was a go, then update our information and let user continue.
						_originalPrimaryCode = this.txtPrimaryCode.Text;
                        _changePrimaryCode = false;
                    }

		        }
		        else if (result == MessageBoxResult.No)
		        {
			        PatientInfo pInfo = this.DataContext as PatientInfo;
			        // Declining puts the record's current code back into the text box.
			        this.txtPrimaryCode.Text = pInfo.PrimaryCode;
		        }
	        }
        }

        #region Public Methods

        public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Plugin settings load before the data context check, so they load even when no
			// patient is bound.
			LoadSettings();

			PatientInfo patInfo = this.DataContext as PatientInfo;
			if (patInfo == null)
			{
				return;
			}

			#region Setup Drop Down Data Sources - Offices, Orthodontists

			// Populate offices and orthodontists drop down lists for combo boxes
			var officesXml = new System.Xml.XmlDocument();
			// With no resolver set, parsing does not fetch external resources.
			officesXml.XmlResolver = null;
			// The full office list, previous offices included, is loaded so the combo box can
			// still select an office a patient already has.
			officesXml.LoadXml(Globals.Data.OfficesAllXml);	//This is required for new patient titled with previous offices as we cannot set the selected item with no offices ListItemBox :P
			XmlDataProvider officesXdp = (XmlDataProvider)this.Resources["offices"];
			officesXdp.Document = officesXml;

			var ordoXml = new System.Xml.XmlDocument();
			ordoXml.XmlResolver = null;
			ordoXml.LoadXml(Globals.Data.OrthodontistsXml);
			XmlDataProvider ordoXdp = (XmlDataProvider)this.Resources["orthodontists"];
			ordoXdp.Document = ordoXml;

            //This section creates our drop down list for Assistants
            var assistants = XDocument.Load(new StringReader(Globals.Data.AssistantXml));
            // Each Assistant element becomes an item with its asid as the id and its asAbbr as the
            // name.
            var items = from assistant in assistants.Element("Assistants").Descendants("Assistant")
                        select new GenericDbItem
                        {
                            Id = System.Convert.ToInt32(assistant.Element("asid").Value),
                            Name = assistant.Element("asAbbr").Value
                        };
            var assistantItems = items.ToList();
            // A blank item with id 0 goes first, so an assistant can be left unset.
            assistantItems.Insert(0, new GenericDbItem() { Id = 0, Name = string.Empty });
            this.cboAssistant.ItemsSource = assistantItems;


			// A missing status or one with id 0 takes the saved default. If no status has that id,
			// the value stays as it was.
			if (patInfo.Status == null || patInfo.Status.Id == 0)
			{
				var status = Globals.Data.Statuses.Find(d => d.Id == SettingsWrapper.Default.DefaultNewPatientStatusId);
				if (status != null)
				{
					patInfo.Status = status;
				}
			}

			if (patInfo.Phase == null || patInfo.Phase.Id == 0)
			{
				var phase = Globals.Data.Phases.Find(d => d.Id == SettingsWrapper.Default.DefaultNewPatientPhaseId);
				if (phase != null)
				{
					patInfo.Phase = phase;
				}
			}

			// An office or orthodontist id of 0 means unset and takes the saved default id; the
			// default is not checked against the lists.
			if (patInfo.OfficeId == 0)
			{
				patInfo.OfficeId = SettingsWrapper.Default.DefaultNewPatientOfficeId;
			}

			if (patInfo.OrthodontistId == 0)
			{
				patInfo.OrthodontistId = SettingsWrapper.Default.DefaultNewPatientOrthodontistId;
			}

            List<PatientUserDef1> userDefList = new List<PatientUserDef1>(Globals.Data.PatientCustomList);            
            // Names are compared without regard to case. A patient value missing from the global
            // list is inserted at index 1, so it still shows; this needs the list to hold at least
            // one entry.
            bool isCustomValueMissing = patInfo.PatientUserDef1 != null && userDefList.FirstOrDefault(item => string.Compare(item.Name, patInfo.PatientUserDef1.Name, true) == 0) == null;
            if (isCustomValueMissing)
            {
                userDefList.Insert(1, patInfo.PatientUserDef1);
            }

            this.cmbUserDefList1.ItemsSource = userDefList;
			#endregion
		}

		/// <summary>
		/// Create tracking items for an existing list of contact details - overloaded
		/// </summary>
		/// <param name="contactDetails">List of existing contact details</param>
		/// <returns>A list of tracking items holding existing data</returns>
		private List<ContactDetailTracking> CreateTrackingItemsForContactDetails(List<ContactDetail> contactDetails)
		{
			// A null list gives an empty tracker list, so a bound record always has a non-null
			// snapshot.
			if (null == contactDetails)
			{
				return new List<ContactDetailTracking>();
			}

			var result = new List<ContactDetailTracking>();
			foreach (var detail in contactDetails)
			{
				// Trackers are keyed by category id. Each starts Unchanged, with CurrentValue set
				// to the loaded description.
				var tracker = new ContactDetailTracking()
				{
					ContactCategoryType = detail.Category.Id,
					ContactCategoryName = detail.Category.Description,
					CurrentValue = detail.Description,
					State = ObjectState.Unchanged
				};

				result.Add(tracker);
			}
			return result;
		}

		private void LoadSettings()
		{
			if (null == _reminder)
			{
				return;
			}
			// System settings are stored as a serialized dictionary; user and computer settings
			// come from settings objects. Each maps a reminder guid string to that reminder's
			// settings text.
			String settingsString = Globals.Data.GetSystemData("PluginSettings");
			Dictionary<String, String> systemSettings = SerializeHelper.DeserializeFromString<Dictionary<String, String>>(settingsString);
			Dictionary<String, String> userSettings = Settings.Integrations.Default.PluginSettings;
			Dictionary<String, String> computerSettings = SettingsWrapper.Default.PluginSettings;

			// Settings load in the order user, computer, then system, and a missing guid key is
			// skipped. LoadFinal is called in every case once a reminder exists.
			if (userSettings.ContainsKey(_reminder.Guid.ToString()))
			{
				_reminder.LoadUserSettings(userSettings[_reminder.Guid.ToString()]);
			}
			if (computerSettings.ContainsKey(_reminder.Guid.ToString()))
			{
				_reminder.LoadComputerSettings(computerSettings[_reminder.Guid.ToString()]);
			}
			if (systemSettings.ContainsKey(_reminder.Guid.ToString()))
			{
				_reminder.LoadSystemSettings(systemSettings[_reminder.Guid.ToString()]);
			}
			_reminder.LoadFinal();
		}

		/// <summary>
		/// Invoke event to notify interested party that Copy Demographic Info From Resonsible Party has been requested
		/// </summary>
		private void RaiseDataFromResPartyRequested(NewPatientDataGroup dataGroupRequested)
		{
			// A null check is needed because the event delegate is null when nothing has
			// subscribed.
			if (null != this.DataFromResPartyRequested)
			{
				this.DataFromResPartyRequested(this, new EventArgs<NewPatientDataGroup>(dataGroupRequested));
			}
		}

		public void UpdateContactDetailTracking()
		{
			PatientInfo patInfo = this.DataContext as PatientInfo;
			// Does nothing without a record or a snapshot.
			if (null == patInfo || OriginalContactDetails == null)
			{
				return;
			}
			//initially set each item to unchanged - we will override if neccessary
			foreach (var tracker in this.OriginalContactDetails)
			{
				// Every tracker is reset first, and this pass then sets each state again from the
				// current details.
				tracker.State = ObjectState.Unchanged;
			}

			// find all additions
			var additions = patInfo.ContactDetails.FindAll(detail => null == this.OriginalContactDetails.FirstOrDefault(tDetail => tDetail.ContactCategoryType == detail.Category.Id));
			additions.ForEach(detail => this.OriginalContactDetails.Add(new ContactDetailTracking()
			{
				ContactCategoryName = detail.Category.Description,
				ContactCategoryType = detail.Category.Id,
				CurrentValue = detail.Description,
				NewValue = detail.Description,
				State = ObjectState.Added
			}));

			// find all deletions
			var deletions = this.OriginalContactDetails.FindAll(tDetail => null == patInfo.ContactDetails.FirstOrDefault(detail => detail.Category.Id == tDetail.ContactCategoryType));
			deletions.ForEach(detail => detail.State = ObjectState.Deleted);

			// Find changed items
			foreach (var detail in patInfo.ContactDetails)
			{
				var tracker = this.OriginalContactDetails.FirstOrDefault(tDetail => tDetail.ContactCategoryType == detail.Category.Id);
                // Only trackers still Unchanged are checked. A description that differs from
                // CurrentValue is stored as NewValue and the tracker becomes Modified, while
                // CurrentValue keeps the loaded text.
                if (tracker != null && tracker.State == ObjectState.Unchanged && tracker.CurrentValue != detail.Description)
				{
					tracker.NewValue = detail.Description;
					tracker.State = ObjectState.Modified;
				}
			}
		}

		public List<ContactDetailTracking> ChangedContactDetails
		{
			get
			{
				// Returns an empty list when there is no snapshot.
				return (OriginalContactDetails ?? new List<ContactDetailTracking>()).FindAll(tracker => tracker.State != ObjectState.Unchanged);
			}
		}

		/// <summary>
		/// Ends edits.
		/// </summary>
		public void EndEdit()
		{
			// Commits pending cell edits in both grids and in the contact editor, so handlers and
			// callers read committed values.
			if (this.dgReferrers.IsBeingEdited)
			{
				this.dgReferrers.EndEdit();
			}
			if (this.dgProfessionals.IsBeingEdited)
			{
				this.dgProfessionals.EndEdit();
			}
			this.contactEditor.EndEdit();
		}

        //called when we are closing the Patient Edit Window
        public void OnClosing()
        {
			// Commits any open edits so they are not lost when the window closes.
			EndEdit();
        }

        /// <summary>
		/// Checks all the existance of all the required fields - returns true/false
		/// </summary>
		/// <returns></returns>
		public bool IsValidPatient()
		{
			PatientInfo patInfo = this.DataContext as PatientInfo;
			// Requires first and last names with content, a status and a phase with non-zero ids,
			// non-zero office and orthodontist ids, and a family. A new family with id 0 passes,
			// because the family is only checked for null.
			if (patInfo == null ||
				!patInfo.FirstName.HasContent() ||
				!patInfo.LastName.HasContent() ||
				patInfo.Status == null || patInfo.Status.Id == 0 ||
				patInfo.Phase == null || patInfo.Phase.Id == 0 ||
				patInfo.OfficeId == 0 ||
				patInfo.OrthodontistId == 0 ||
				patInfo.Family == null)
			{
				return false;
			}
			return true;
		}

		internal void SetNewPatientFocus()
		{
			// Puts the keyboard focus in the first-name box.
			txtFirstName.Focus();
		}

		#endregion Public Methods
	}
}
