/*
 * Edits one contract's details in a WPF control: its treatment (phase), late fee, statement due
 * day, contract classes and group name. The choice lists come from Globals.Data. Inactive entries
 * are left out unless the contract currently uses them. Setting Contract rebuilds the lists and
 * selects the contract's values. The class-bound save command compares the selections with the
 * contract, asks for confirmation of treatment changes, sends a trimmed copy to the Financial
 * service, then updates the local contract and its sibling contracts in AllContracts before
 * raising the bubbling Close event.
 */
namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using Globals = Dorvolor.Client.Globals;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Dorvolor.Client.Controls.ClientControls.Helpers;
	using Dorvolor.Client.Helpers;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.ExtensionMethods;
    

    /// <summary>
    /// Interaction logic for ContractDetailEditor.xaml
    /// </summary>
    public partial class ContractDetailEditor : OurBaseUserControl
    {
        #region Fields

        /// <summary>
        /// One command instance is shared by every editor; it is created in the static constructor
        /// before the class binding reads it through SaveContractDetailsCommand.
        /// </summary>
        private static RoutedCommand _saveContractDetailsCommand = null;
        #endregion Fields
        #region Constructor

        /// <summary>
        /// Runs once for the type; the command must exist before the binding is built, because the
        /// binding reads it through the property. A class binding lets every instance answer the
        /// command without per-instance bindings.
        /// </summary>
        static ContractDetailEditor()
        {
            // Register a handler for the CanExecute event that is fired on the command.
            _saveContractDetailsCommand = new RoutedCommand("SaveContractDetails", typeof(ContractDetailEditor));
            // Both handlers are static; each casts the target back to an editor and forwards to a
            // virtual instance method, ignoring targets of any other type.
            CommandManager.RegisterClassCommandBinding(typeof(ContractDetailEditor), 
                new CommandBinding(SaveContractDetailsCommand, OnExecuteSaveContractDetailsCommand, OnQuerySaveContractDetailsCommand));
        }
        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised only by UpdateContractPhase, after a saved treatment change, with empty
        /// EventArgs.
        /// </summary>
        public event EventHandler PhaseChanged;

        #endregion Events

        public ContractDetailEditor()
        {
            // Must run first, because SetDueDates and the list builders write to named controls
            // created here.
            InitializeComponent();
            SetDueDates();
            // Runs before any Contract is assigned, so the selected ids used for inactive
            // filtering are 0 here; OnContractChanged rebuilds the lists once a contract is set.
            LoadData();
        }

        #region Properties

        public static RoutedCommand SaveContractDetailsCommand
        {
            get { return _saveContractDetailsCommand; }
        }

        /// <summary>
        /// Read-only to outside callers; this class and subclasses replace the whole collection
        /// through SetTreatments, and AddInactiveData inserts into it in place.
        /// </summary>
        private static readonly DependencyPropertyKey TreatmentsPropertyKey =
            DependencyProperty.RegisterReadOnly("Treatments", typeof(ObservableCollection<GenericDbItem>), typeof(ContractDetailEditor),
                new FrameworkPropertyMetadata(new ObservableCollection<GenericDbItem>()));

        public static readonly DependencyProperty TreatmentsProperty = TreatmentsPropertyKey.DependencyProperty;

        public ObservableCollection<GenericDbItem> Treatments
        {
            get { return (ObservableCollection<GenericDbItem>)GetValue(TreatmentsProperty); }
        }

        protected void SetTreatments(ObservableCollection<GenericDbItem> value)
        {
            SetValue(TreatmentsPropertyKey, value);
        }

        /// <summary>
        /// Same read-only pattern as Treatments, replaced through SetLateFees.
        /// </summary>
        private static readonly DependencyPropertyKey LateFeesPropertyKey =
            DependencyProperty.RegisterReadOnly("LateFees", typeof(ObservableCollection<GenericDbItem>), typeof(ContractDetailEditor),
                new FrameworkPropertyMetadata(new ObservableCollection<GenericDbItem>()));

        public static readonly DependencyProperty LateFeesProperty = LateFeesPropertyKey.DependencyProperty;

        public ObservableCollection<GenericDbItem> LateFees
        {
            get { return (ObservableCollection<GenericDbItem>)GetValue(LateFeesProperty); }
        }

        protected void SetLateFees(ObservableCollection<GenericDbItem> value)
        {
            SetValue(LateFeesPropertyKey, value);
        }

        /// <summary>
        /// Bubbles up so a host can dismiss the editor; it is raised after a successful save and on
        /// Cancel.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ContractDetailEditor));

        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        protected RoutedEventArgs RaiseCloseEvent()
        {
            return RaiseCloseEvent(this);
        }

        /// <summary>
        /// Lets other code raise Close on any element; a null target raises nothing and returns
        /// null, otherwise the args are returned so the caller can inspect them after routing.
        /// </summary>
        internal static RoutedEventArgs RaiseCloseEvent(DependencyObject target)
        {
            if (target == null)
            {
                return null;
            }

            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = ContractDetailEditor.CloseEvent;

            RoutedEventHelper.RaiseEvent(target, args);

            return args;
        }        
		
		
		

        /// <summary>
        /// Assigning a contract runs OnContractChanged, which refills the lists and the selections.
        /// </summary>
        public static readonly DependencyProperty ContractProperty = DependencyProperty.Register("Contract", typeof(DataTypes.DataClasses.LedgerAccount), typeof(ContractDetailEditor),
            new FrameworkPropertyMetadata(null, OnContractChanged));
        public DataTypes.DataClasses.LedgerAccount Contract
        {
            get { return (DataTypes.DataClasses.LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }


        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractDetailEditor)d).OnContractChanged(e);
        }

        /// <summary>
        /// The contracts searched for another group already on a phase, updated when a phase or
        /// group name is saved, and read for a patient id.
        /// </summary>
        public static readonly DependencyProperty AllContractsProperty = DependencyProperty.Register("AllContracts", typeof(List<DataTypes.DataClasses.LedgerAccount>), typeof(ContractDetailEditor),
            new FrameworkPropertyMetadata(null));

        public List<DataTypes.DataClasses.LedgerAccount> AllContracts
        {
            get { return (List<DataTypes.DataClasses.LedgerAccount>)GetValue(AllContractsProperty); }
            set { SetValue(AllContractsProperty, value); }
        }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Removes the filters from the default views of both lists.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            var view = CollectionViewSource.GetDefaultView(Treatments);
            if (view != null)
            {
                view.Filter = null;
            }

            view = CollectionViewSource.GetDefaultView(LateFees);
            if (view != null)
            {
                view.Filter = null;
            }
        }

        #region Load/Save controls data

        /// <summary>
        /// Skipped when not logged in, because every list builder reads Globals.Data.
        /// </summary>
        public void LoadData()
        {
            if ( !Globals.IsLoggedIn )
            {
                return;
            }
            CreateTreatments();
            CreateLateFees();
            CreateContractClasses();
        }

        #endregion Load/Save controls data

        #region Commands

        protected virtual bool CanSaveContractDetailsCommandExecute(CanExecuteRoutedEventArgs args)
        {
            // Save is enabled only when a contract is set and the group name has non-whitespace
            // text; a null text box also disables it.
            return this.Contract != null && this.txtContractGroupName != null && !string.IsNullOrWhiteSpace(this.txtContractGroupName.Text);
        }

        /// <summary>
        /// FillInMissingValues comes first so a null late fee becomes the None item before the
        /// lists are built and the combo selections are set. With a null contract, only the
        /// contract classes are rebuilt, with none selected, because SetDataSources returns early.
        /// </summary>
        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            FillInMissingValues();
            CreateContractClasses();
            SetDataSources();
        }

        /// <summary>
        /// Close is raised whenever SaveChanges returns true, including when nothing changed;
        /// answering No to a prompt keeps the editor open.
        /// </summary>
        protected virtual void OnSaveContractDetailsCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            if (Contract != null && SaveChanges())
            {
                RaiseCloseEvent();
            }
        }

        private static void OnQuerySaveContractDetailsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractDetailEditor editor = target as ContractDetailEditor;

            if (editor == null)
            {
                return;
            }

            args.CanExecute = editor.CanSaveContractDetailsCommandExecute(args);
        }

        private static void OnExecuteSaveContractDetailsCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractDetailEditor editor = target as ContractDetailEditor;

            if (editor == null)
            {
                return;
            }

            editor.OnSaveContractDetailsCommandExecute(target, args);
        }


        #endregion Commands

        #region Event Handlers

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseCloseEvent();
        }

        #endregion Event Handlers

        #region Other Methods
        /// <summary>
        /// Puts the contract's current phase and late fee at index 0 when the collections don't
        /// already contain them, judged by Contains.
        /// </summary>
        private void AddInactiveData()
        {
            if (Contract == null)
            {
                return;
            }
            if (!Treatments.Contains(Contract.Phase) && Contract.Phase != null)
            {
                Treatments.Insert(0, Contract.Phase);
            }

            if (!LateFees.Contains(Contract.LateFee) && Contract.LateFee != null)
            {
                LateFees.Insert(0, Contract.LateFee);
            }
        }

        /// <summary>
        /// Keys the combo items by description and suffixes duplicates. For three classes all
        /// described "Ortho": the first gets "Ortho"; the second finds "Ortho" taken and gets
        /// "Ortho_1"; the third tries "Ortho", then "Ortho_1", and gets "Ortho_2". Sorting by
        /// description and then id makes the suffixes follow id order. Inactive classes stay only
        /// if the contract already has them.
        /// </summary>
        private void CreateContractClasses()
        {
            List<int> selectedContractClassIds = Contract == null ? new List<int>() : Contract.ContractClassIds;
            List<DataTypes.DataModel.ContractClass> contractClasses = Globals.Data.ContractClassesWithInactive.Where(cClass => !cClass.IsInactive || selectedContractClassIds.Contains(cClass.Id)).OrderBy(cClass => cClass.Description).ThenBy(cClass => cClass.Id).ToList();
            Dictionary<string, object> contractClassItems = new Dictionary<string, object>();
            Dictionary<string, object> selectedContractClasses = new Dictionary<string, object>();
            foreach (DataTypes.DataModel.ContractClass cClass in contractClasses)
            {
                string key = cClass.Description;
                int tie_breaker = 1;
                while (contractClassItems.ContainsKey(key))
                {
                    key = string.Format("{0}_{1}", cClass.Description, tie_breaker);
                    tie_breaker++;
                }
                contractClassItems.Add(key, cClass);
                if (selectedContractClassIds.Contains(cClass.Id))
                {
                    selectedContractClasses.Add(key, cClass);
                }
            }
            ContractClassComboBox.ItemsSource = contractClassItems;
            // Uses the same keys as ItemsSource; GetSelectedContractClassIds later casts
            // SelectedItems back to this dictionary type.
            ContractClassComboBox.SelectedItems = selectedContractClasses;
        }

        /// <summary>
        /// Parses the late-fee XML. Each child of the root must have lfInactive, lfid and lfDescr
        /// elements. A blank string leaves the list cleared, with no None entry.
        /// </summary>
        private void CreateLateFees()
        {
            LateFees.Clear();

            string xml = Globals.Data.LateFeeXml;
            if (string.IsNullOrWhiteSpace(xml))
            {
                return;
            }

            List<GenericDbItem> items = new List<GenericDbItem>();
            // An inactive fee stays in the list only when it is the contract's current fee; with
            // no contract the id is 0.
            int selectedLateFeeId = Contract == null ? 0 : Contract.LateFeeId;
            if (xml.HasContent())
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // Stops the parser from resolving external resources such as DTDs.
                doc.XmlResolver = null;
                doc.LoadXml(xml);

                foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    // Only a case-insensitive "true" marks a fee inactive; any other text counts
                    // as active.
                    bool isInactive = node["lfInactive"].InnerText.ToLower() == "true";
                    GenericDbItem item = new GenericDbItem
                    {
                        Id = Convert.ToInt32(node["lfid"].InnerText),
                        Name = node["lfDescr"].InnerText
                    };
                    if ((!isInactive || item.Id == selectedLateFeeId))
                    {
                        items.Add(item);
                    }
                }
            }

            // Orders by Name using culture-sensitive string comparison.
            items.Sort(delegate(GenericDbItem item1, GenericDbItem item2) { return item1.Name.CompareTo(item2.Name); });
            // Added after sorting so the None entry always stays first.
            items.Insert(0, GenericDbItem.DbItemFactoryNoneItem(true));

            SetLateFees(new ObservableCollection<GenericDbItem>(items));
        }

        /// <summary>
        /// Builds a new account carrying only the contract and patient ids, the selected fee and
        /// phase, the due day and the class ids; the group name is not included and is saved by
        /// UpdateContractGroupName. The due day becomes null when the selection is not a
        /// GenericDbItem or is the blank entry with id 0.
        /// </summary>
        private DataTypes.DataClasses.LedgerAccount CreateProxyContractToSave()
        {
            DataTypes.DataClasses.LedgerAccount tempContract = new DataTypes.DataClasses.LedgerAccount
            {
                ContractId = this.Contract.ContractId, 
                LateFee = this.cboLateFee.SelectedItem as GenericDbItem,
                Phase = this.cboTreatment.SelectedItem as GenericDbItem,
                PatientId = Contract.PatientId,
                StatementDueDate = this.cboDueDate.SelectedItem is GenericDbItem && (this.cboDueDate.SelectedItem as GenericDbItem).Id != 0 ? (this.cboDueDate.SelectedItem as GenericDbItem).Id : (int?)null
            };
            //either way, we need our list of contractclasses
            tempContract.ContractClassIds.AddRange(GetSelectedContractClassIds());
            return tempContract;
        }

        /// <summary>
        /// Depends on SelectedItems being the dictionary from CreateContractClasses; OfType keeps
        /// only ContractClass values.
        /// </summary>
        private List<int> GetSelectedContractClassIds()
        {
            return ((Dictionary<string, object>)ContractClassComboBox.SelectedItems).Values.OfType<DataTypes.DataModel.ContractClass>().Select(cClass => cClass.Id).ToList();
        }
        
        /// <summary>
        /// Keeps inactive phases only when the contract uses them, shows each phase by its
        /// Abbreviation, and keeps source order without sorting. A null source leaves the list
        /// cleared.
        /// </summary>
        private void CreateTreatments()
        {
            Treatments.Clear();
            if (Globals.Data.PhasesWithInactive == null)
            {
                return;
            }

            int selectedPhaseId = Contract == null ? 0 : Contract.PhaseId;
            SetTreatments(new ObservableCollection<GenericDbItem>(Globals.Data.PhasesWithInactive.Where(ph => !ph.IsInactive || ph.Id == selectedPhaseId).Select(ph => new GenericDbItem { Id = ph.Id, Name = ph.Abbreviation }).AsEnumerable()));
        }

        /// <summary>
        /// True when a contract in a different group already has this phase; a null or empty
        /// AllContracts gives false.
        /// </summary>
        private bool DoesContractAlreadyExistForPhase(int existingContractGroupId, int phaseId)
        {
            if(AllContracts == null || AllContracts.Count == 0)
            {
                return false;
            }
            DataTypes.DataClasses.LedgerAccount existingPhaseContract = AllContracts.Find(contract => contract.ContractGroupId != existingContractGroupId && contract.Phase != null && contract.Phase.Id == phaseId);

            return existingPhaseContract != null;
        }

        /// <summary>
        /// Replaces a null late fee with the None item, so the late-fee combo has an entry to
        /// select and the save comparison uses that item's id.
        /// </summary>
        private void FillInMissingValues()
        {
            if(Contract == null)
            {
                return;
            }
            Contract.LateFee = Contract.LateFee == null ? GenericDbItem.DbItemFactoryNoneItem(true) : Contract.LateFee;
        }

        private void RaisePhaseChangedEvent()
        {
            if (PhaseChanged != null)
            {
                PhaseChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns true without calling the server when nothing differs. Any No answer returns
        /// false before anything is saved. Otherwise it saves the proxy, then mirrors the changes
        /// locally, then sends a changed group name as a separate call.
        /// </summary>
        private bool SaveChanges()
        {
            // A missing selection counts as id 0, matching how a missing contract value is read
            // below, so "none" on both sides compares as equal.
            int selectedTreatmentId = cboTreatment.SelectedItem == null ? 0 : (cboTreatment.SelectedItem as GenericDbItem).Id;
            List<int> selectedContractClassIds = GetSelectedContractClassIds();
            int selectedLateFeeId = (cboLateFee.SelectedItem == null ? 0 : (cboLateFee.SelectedItem as GenericDbItem).Id);
            int selectedDueDateInt = (cboDueDate.SelectedItem == null ? 0 : (cboDueDate.SelectedItem as GenericDbItem).Id);

            string selectedContractGroupName = txtContractGroupName.Text;

            //the user didn't change it, so just return.
            int currentPhase = Contract.Phase == null ? 0 : Contract.Phase.Id;
            List<int> currentContractClassIds = Contract.ContractClassIds;
            int currentLateFeeId = Contract.LateFee == null ? 0 : Contract.LateFee.Id;
            string currentContractGroupName = Contract.ContractGroupName;
            // The due day is compared with StatementDueDate ?? 0, so a null date and the blank
            // entry at index 0 count as equal.
            if ((selectedLateFeeId == currentLateFeeId)
               && selectedTreatmentId == currentPhase
               && selectedContractGroupName == currentContractGroupName
               && selectedDueDateInt == (Contract.StatementDueDate ?? 0)
               && AreContractClassIdsEqual(selectedContractClassIds, currentContractClassIds))
            {
                return true;
            }

            // The first prompt appears on any treatment change.
            if (cboTreatment.SelectedItem != null && selectedTreatmentId != currentPhase && OurMessageBox.Show(FindResource("TreatmentChangedMessage") as string, FindResource("TreatmentChangedCaption") as string, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return false;
            }

            // The second prompt appears only when another contract group already uses the newly
            // chosen phase.
            if (cboTreatment.SelectedItem != null && selectedTreatmentId != currentPhase && DoesContractAlreadyExistForPhase(Contract.ContractGroupId, selectedTreatmentId) && OurMessageBox.Show(FindResource("MultipleTreatmentContractsMessage") as string, FindResource("TreatmentChangedCaption") as string, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return false;
            }

            // Looks up the old phase's description; an unknown id falls back to a new Phase.
            DataTypes.Phase currentPhaseObj = Globals.Data.Phases.FirstOrDefault(ph => ph.Id == currentPhase) ?? new DataTypes.Phase();
            string currentPhaseName = currentPhaseObj.Description;
            // If the treatment changed but the group name still equals the old phase's
            // description, the user is asked whether to keep that name; this prompt is owned by
            // the containing Window.
            if (selectedTreatmentId != currentPhase && selectedContractGroupName == currentPhaseName && OurMessageBox.Show("The treatment has changed for this contract but not the contract name.  Would you like to continue with the current contract name?", FindResource("TreatmentChangedCaption") as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, VisualWalker.FindTypedParentInVisualTree<Window>(this)) == MessageBoxResult.No)
            {
                return false;
            }

            // Built from the combo selections, not from Contract, so Contract itself is untouched
            // until the call has been made.
            DataTypes.DataClasses.LedgerAccount tempContract = CreateProxyContractToSave();
            CommManager<Server.PresentationLayer.IFinancial>.Invoke(
                "Financial", client =>
                {
                    client.SaveContractDetails(tempContract);
                }, null);

            // Brings the local contract in line with what was sent, so the next save compares
            // against the saved values.
            Contract.ContractClassIds.Clear();
            Contract.ContractClassIds.AddRange(GetSelectedContractClassIds());
            Contract.LateFee = cboLateFee.SelectedItem as GenericDbItem;
            Contract.StatementDueDate = selectedDueDateInt == 0 ? (int?)null : selectedDueDateInt;
            // A phase change is applied through UpdateContractPhase, which also updates sibling
            // contracts and raises PhaseChanged.
            if (Contract.Phase != (cboTreatment.SelectedItem as GenericDbItem))
            {
                UpdateContractPhase();
            }
            if (currentContractGroupName != selectedContractGroupName)
            {
                UpdateContractGroupName(Contract.ContractGroupId, selectedContractGroupName);
            }

            return true;
        }

        /// <summary>
        /// Order does not matter: [1,2] and [2,1] are equal. Only the counts and the membership of
        /// the first list's items are checked, so [1,1] against [1,2] also counts as equal.
        /// </summary>
        private bool AreContractClassIdsEqual(List<int> contractClassIds1, List<int> contractClassIds2)
        {
            return contractClassIds1.Count == contractClassIds2.Count && contractClassIds1.All(contractClassIds2.Contains);
        }

        /// <summary>
        /// Rebuilds the lists after AddInactiveData and then selects the contract's values. The
        /// due-date index equals the day number, so a StatementDueDate of 15 selects index 15, and
        /// null selects the blank item at index 0.
        /// </summary>
        private void SetDataSources()
        {
            if(Contract == null)
            {
                return;
            }

            AddInactiveData();
            CreateTreatments();
            CreateLateFees();
            CreateContractClasses();
            cboTreatment.SelectedItem = Contract.Phase;
            cboLateFee.SelectedItem = Contract.LateFee;
            cboDueDate.SelectedIndex = Contract.StatementDueDate ?? 0;
        }

        /// <summary>
        /// Builds 32 items with ids 0 to 31. Item 0 has an empty name and means no due day; the
        /// others are named by ToOridinalString.
        /// </summary>
        private void SetDueDates()
        {
            List<GenericDbItem> items = new List<GenericDbItem>(32);
            for (int ii = 0; ii < 32; ii++)
            {
                items.Add(new GenericDbItem { Name = ii == 0 ? string.Empty : ii.ToOridinalString(), Id = ii });
            }
            cboDueDate.ItemsSource = items;
        }

        private void UpdateContractGroupName(int contractGroupId, string newContractGroupName)
        {
            // Takes the patient id from the first entry of AllContracts, or from a default
            // LedgerAccount when the list is null or empty.
            int patientId = ((AllContracts == null ? null : AllContracts.FirstOrDefault()) ?? new DataTypes.DataClasses.LedgerAccount()).PatientId;
            CommManager<Server.PresentationLayer.IFinancial>.Invoke(
                "Financial", client =>
                {
                    client.UpdateContractGroupName(contractGroupId, patientId, newContractGroupName);
                }, null);
            // Renames every cached contract in the edited contract's group, so the other views of
            // AllContracts show the new name.
            if (AllContracts != null)
            {
                AllContracts.ForEach(contract =>
                {
                    if (contract.ContractGroupId == Contract.ContractGroupId)
                    {
                        contract.ContractGroupName = newContractGroupName;
                    }
                });
            }
        }

        /// <summary>
        /// Sets the selected phase on the edited contract and on every contract in AllContracts
        /// with the same group id, then raises PhaseChanged.
        /// </summary>
        private void UpdateContractPhase()
        {
            GenericDbItem newPhase = cboTreatment.SelectedItem as GenericDbItem;
            Contract.Phase = newPhase;
            if (AllContracts != null)
            {
                AllContracts.ForEach(contract =>
                {
                    if (contract.ContractGroupId == Contract.ContractGroupId)
                    {
                        contract.Phase = newPhase;
                    }
                });
            }
            RaisePhaseChangedEvent();
        }

        #endregion Other Methods

        #endregion Methods

    }
}
