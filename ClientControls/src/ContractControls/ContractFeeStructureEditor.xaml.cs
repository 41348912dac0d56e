/*
 * Edits the fee schedule of one ledger contract through four list boxes (adjustments, initial,
 * period and retention fees) and a set of action links. Selecting items in a list rebuilds
 * SelectedTransactions and switches FeeEditMode, which shows the matching fee-creator panel.
 * Actions run as routed commands bound once for the whole class. Each command's query handler
 * decides from the selection and the contract's amounts whether it may run, and its execute
 * handler changes the contract through the contract's own methods. After every change
 * UpdateActions asks those same queries again to show or hide each link. The contract's
 * PropertyChanged event and a date-shift popup feed back into the same refresh path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Converters;


using Dorvolor.Client.Controls.ClientControls.ContractControls;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    public partial class ContractFeeStructureEditor : OurBaseUserControl
    {
        #region Member Variables 

        /// <summary>
        /// Date-shift editor and the popup that hosts it. SetupEditorPopups creates both once from
        /// the constructor, so they exist before MovePaymentsForward or ShiftDates can run.
        /// </summary>
        ContractTransactionDateShifter _dateShifter;
        OurPopupControl _dateShifterPopup;

        /// <summary>
        /// Read-only dependency property: only SetSelectedTransactions can assign it, through this
        /// key. The default is one List created when the metadata is built, so every editor that
        /// has not set its own list reads that same empty instance. Code here always assigns a new
        /// list rather than adding to the current one.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedTransactionsPropertyKey = DependencyProperty.RegisterReadOnly("SelectedTransactions", typeof(List<LedgerTransaction>), typeof(ContractFeeStructureEditor), new FrameworkPropertyMetadata(new List<LedgerTransaction>(), new PropertyChangedCallback(OnSelectedTransactionsChanged)));
        public static readonly DependencyProperty SelectedTransactionsProperty = ContractFeeStructureEditor.SelectedTransactionsPropertyKey.DependencyProperty;
        /// <summary>
        /// Accounts is stored, but its change hook (OnAccountsChanged) has an empty body here.
        /// </summary>
        public static readonly DependencyProperty AccountsProperty = DependencyProperty.Register("Accounts", typeof(List<LedgerAccount>), typeof(ContractFeeStructureEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAccountsChanged)));
        /// <summary>
        /// Changes are routed to OnSelectedContractChanged, which moves the PropertyChanged
        /// subscription to the new contract and resets the selection.
        /// </summary>
        public static readonly DependencyProperty SelectedContractProperty = DependencyProperty.Register("SelectedContract", typeof(LedgerAccount), typeof(ContractFeeStructureEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedContractChanged)));
        /// <summary>
        /// Chooses which of the four fee-creator panels is visible; the default None leaves all
        /// four collapsed.
        /// </summary>
        public static readonly DependencyProperty FeeEditModeProperty = DependencyProperty.Register("FeeEditMode", typeof(ContractStructureFeeEditMode), typeof(ContractFeeStructureEditor), new FrameworkPropertyMetadata(ContractStructureFeeEditMode.None, new PropertyChangedCallback(OnFeeEditModeChanged)));


        #endregion

        #region Constructors

        /// <summary>
        /// Creates each routed command once per type and registers a class-wide binding for it. Any
        /// instance the command is routed to gets these static handlers, which cast the target back
        /// to the editor and forward to its instance methods.
        /// </summary>
        static ContractFeeStructureEditor()
        {
            _DeleteTransactionsCommand = new RoutedCommand("DeleteTransactions", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(DeleteTransactionsCommand, OnExecuteDeleteTransactionsCommand, OnQueryDeleteTransactionsCommand));

            _MovePaymentsForwardCommand = new RoutedCommand("MovePaymentsForward", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(MovePaymentsForwardCommand, OnExecuteMovePaymentsForwardCommand, OnQueryMovePaymentsForwardCommand));

            _IncreaseFeeByUnallocatedAmountCommand = new RoutedCommand("IncreaseFeeByUnallocatedAmount", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(IncreaseFeeByUnallocatedAmountCommand, OnExecuteIncreaseFeeByUnallocatedAmountCommand, OnQueryIncreaseFeeByUnallocatedAmountCommand));

            _DecreaseFeeByOverAllocatedAmountCommand = new RoutedCommand("DecreaseFeeByOverAllocatedAmount", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(DecreaseFeeByOverAllocatedAmountCommand, OnExecuteDecreaseFeeByOverAllocatedAmountCommand, OnQueryDecreaseFeeByOverAllocatedAmountCommand));

            _SpreadUnallocatedAmountOverFutureFeesCommand = new RoutedCommand("SpreadUnallocatedAmountOverFutureFees", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(SpreadUnallocatedAmountOverFutureFeesCommand, OnExecuteSpreadUnallocatedAmountOverFutureFeesCommand, OnQuerySpreadUnallocatedAmountOverFutureFeesCommand));

            _DeleteFutureTransactionsCommand = new RoutedCommand("DeleteFutureTransactions", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(DeleteFutureTransactionsCommand, OnExecuteDeleteFutureTransactionsCommand, OnQueryDeleteFutureTransactionsCommand));

            _DeleteAllTransactionsCommand = new RoutedCommand("DeleteAllTransactions", typeof(ContractFeeStructureEditor));
            CommandManager.RegisterClassCommandBinding(typeof(ContractFeeStructureEditor), new CommandBinding(DeleteAllTransactionsCommand, OnExecuteDeleteAllTransactionsCommand, OnQueryDeleteAllTransactionsCommand));
        }

        /// <summary>
        /// InitializeComponent must run first because UpdateActions and SetupEditorPopups read
        /// named elements and resources. SetupEditorPopups binds to txtMovePaymentsForward, so that
        /// element has to exist beforehand.
        /// </summary>
        public ContractFeeStructureEditor()
        {
            InitializeComponent();
            UpdateActions();
            SetupEditorPopups();
        }

        #endregion

        #region Commands
        /// <summary>
        /// Backing field for the command; it is null until the static constructor assigns it.
        /// </summary>
        static RoutedCommand _DeleteTransactionsCommand = null;
        public static RoutedCommand DeleteTransactionsCommand
        {
            get
            {
                return ContractFeeStructureEditor._DeleteTransactionsCommand;
            }
        }

        /// <summary>
        /// Delete is enabled when a contract is set and at least one transaction is selected. If
        /// the target is not this editor, CanExecute keeps its default of false.
        /// </summary>
        static void OnQueryDeleteTransactionsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = (((((editor.SelectedTransactions != null) && (editor.SelectedContract != null)) && (editor.SelectedTransactions.Count > 0))));
        }

        /// <summary>
        /// Forwards to the virtual instance method, so subclasses can change what deletion does
        /// without re-registering the command.
        /// </summary>
        static void OnExecuteDeleteTransactionsCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnDeleteTransactionsCommandExecute(target, args);
        }

        static RoutedCommand _MovePaymentsForwardCommand = null;
        public static RoutedCommand MovePaymentsForwardCommand
        {
            get
            {
                return ContractFeeStructureEditor._MovePaymentsForwardCommand;
            }
        }

        /// <summary>
        /// Uses the same condition as delete: a contract and a non-empty selection.
        /// OnMovePaymentsForwardCommandExecute relies on this because Min throws on an empty list.
        /// </summary>
        static void OnQueryMovePaymentsForwardCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = (((((editor.SelectedTransactions != null) && (editor.SelectedContract != null)) && (editor.SelectedTransactions.Count > 0))));
        }

        static void OnExecuteMovePaymentsForwardCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnMovePaymentsForwardCommandExecute(target, args);
        }

        static RoutedCommand _IncreaseFeeByUnallocatedAmountCommand = null;
        public static RoutedCommand IncreaseFeeByUnallocatedAmountCommand
        {
            get
            {
                return ContractFeeStructureEditor._IncreaseFeeByUnallocatedAmountCommand;
            }
        }

        /// <summary>
        /// Enabled only when exactly one transaction is selected and the contract has a positive
        /// unallocated amount. That single fee receives the whole amount.
        /// </summary>
        static void OnQueryIncreaseFeeByUnallocatedAmountCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = (((((editor.SelectedTransactions != null) && (editor.SelectedContract != null)) && (editor.SelectedContract.UnallocatedContractAmount > 0))) && editor.SelectedTransactions.Count == 1);
        }

        static void OnExecuteIncreaseFeeByUnallocatedAmountCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnIncreaseFeeByUnallocatedAmountCommandExecute(target, args);
        }

        static RoutedCommand _DecreaseFeeByOverAllocatedAmountCommand = null;
        public static RoutedCommand DecreaseFeeByOverAllocatedAmountCommand
        {
            get
            {
                return ContractFeeStructureEditor._DecreaseFeeByOverAllocatedAmountCommand;
            }
        }

        /// <summary>
        /// Mirror of the increase query for a negative unallocated amount, with one more check: the
        /// selected fee's magnitude must be at least the over-allocation's magnitude. For example,
        /// a fee of 200 with an unallocated amount of −150 passes (200 ≥ 150), but a fee of 100
        /// does not.
        /// </summary>
        static void OnQueryDecreaseFeeByOverAllocatedAmountCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = ((((((editor.SelectedTransactions != null) && (editor.SelectedContract != null)) && (editor.SelectedContract.UnallocatedContractAmount < 0))) && editor.SelectedTransactions.Count == 1) && Math.Abs(editor.SelectedTransactions[0].Amount.Amount) >= Math.Abs(editor.SelectedContract.UnallocatedContractAmount.Amount));
        }

        static void OnExecuteDecreaseFeeByOverAllocatedAmountCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnDecreaseFeeByOverAllocatedAmountCommandExecute(target, args);
        }

        static RoutedCommand _SpreadUnallocatedAmountOverFutureFeesCommand = null;
        public static RoutedCommand SpreadUnallocatedAmountOverFutureFeesCommand {
            get
            {
                return ContractFeeStructureEditor._SpreadUnallocatedAmountOverFutureFeesCommand;
            }
        }

        /// <summary>
        /// The decision depends on the fee type of the first selected transaction, so it is
        /// delegated to CanExecuteSpreadUnallocatedAmountOverFutureFees.
        /// </summary>
        static void OnQuerySpreadUnallocatedAmountOverFutureFeesCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = editor.CanExecuteSpreadUnallocatedAmountOverFutureFees();
        }

        static void OnExecuteSpreadUnallocatedAmountOverFutureFeesCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnSpreadUnallocatedAmountOverFutureFeesCommandExecute(target, args);
        }

        static RoutedCommand _DeleteFutureTransactionsCommand = null;
        public static RoutedCommand DeleteFutureTransactionsCommand
        {
            get
            {
                return ContractFeeStructureEditor._DeleteFutureTransactionsCommand;
            }
        }

        /// <summary>
        /// Ignores the selection: the command is enabled whenever the contract has at least one
        /// future fee.
        /// </summary>
        static void OnQueryDeleteFutureTransactionsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = (((editor.SelectedContract != null) && (editor.SelectedContract.FutureContractFees.Count > 0)));
        }

        static void OnExecuteDeleteFutureTransactionsCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnDeleteFutureTransactionsCommandExecute(target, args);
        }

        static RoutedCommand _DeleteAllTransactionsCommand = null;
        public static RoutedCommand DeleteAllTransactionsCommand
        {
            get
            {
                return ContractFeeStructureEditor._DeleteAllTransactionsCommand;
            }
        }

        /// <summary>
        /// Enabled only when the contract has charges and its AllocatedAmount is exactly zero.
        /// </summary>
        static void OnQueryDeleteAllTransactionsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }

            args.CanExecute = (((((editor.SelectedContract != null) && (editor.SelectedContract.ContractCharges != null)) && (editor.SelectedContract.ContractCharges.Count > 0)) && editor.SelectedContract.AllocatedAmount == 0m));
        }

        static void OnExecuteDeleteAllTransactionsCommand(object target, ExecutedRoutedEventArgs args)
        {
            ContractFeeStructureEditor editor = target as ContractFeeStructureEditor;
            if (editor == null)
            {
                return;
            }
            editor.OnDeleteAllTransactionsCommandExecute(target, args);
        }


        #endregion 


        #region OnPropertyChanged Methods

        /// <summary>
        /// Virtual hook with no body here; subclasses can override it to react to a new Accounts
        /// list.
        /// </summary>
        protected virtual void OnAccountsChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Passes the contract's current (negative) unallocated amount to
        /// ChangeContractTransactionAmount for the one selected fee. It then raises
        /// OnTransactionsChanged and refreshes the links. Reading index 0 depends on the query
        /// having required exactly one selected transaction.
        /// </summary>
        protected virtual void OnDecreaseFeeByOverAllocatedAmountCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            Money amt = SelectedContract.UnallocatedContractAmount;
            LedgerTransaction tran = SelectedTransactions[0];
            SelectedContract.ChangeContractTransactionAmount(tran, amt);
            SelectedContract.OnTransactionsChanged();
            UpdateActions();
        }

        /// <summary>
        /// Flags every contract charge as deleted inside the contract's change scope. An adjustment
        /// also flags its offset transaction. If an adjustment has no offset,
        /// InvalidOperationException is thrown part-way, after earlier charges in the loop were
        /// already flagged. The scope is still disposed because of the using block. Afterwards the
        /// selection is rebuilt from the list boxes and the links are refreshed.
        /// </summary>
        protected virtual void OnDeleteAllTransactionsCommandExecute(object target, ExecutedRoutedEventArgs args) {
            using (SelectedContract.BeginChangeTransactions()) {
                SelectedContract.ContractCharges.ForEach(tran => {
                    if (tran.ContractFeeType.Value == TreatmentFeeType.Adjustment) {
                        LedgerTransaction assocTran = SelectedContract.FindAdjustmentOffsetTransaction(tran);
                        if (assocTran == null) {
                            throw new InvalidOperationException(string.Format("Adjustment with ID of {0} missing offset", tran.TransactionId));
                        }
                        assocTran.IsDeleted = true;
                    }
                    tran.IsDeleted = true;
                });
            }
            
            BuildSelectedTransactions();
            UpdateActions();
        }

        /// <summary>
        /// Same deletion pattern as delete-all, limited to FutureContractFees. Adjustments again
        /// take their offset transactions with them, and a missing offset throws.
        /// </summary>
        protected virtual void OnDeleteFutureTransactionsCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            using (SelectedContract.BeginChangeTransactions())
            {
                SelectedContract.FutureContractFees.ForEach(tran =>
                {
                    if (tran.ContractFeeType.Value == TreatmentFeeType.Adjustment)
                    {
                        LedgerTransaction assocTran = SelectedContract.FindAdjustmentOffsetTransaction(tran);
                        if (assocTran == null)
                            throw new InvalidOperationException(string.Format("Adjustment with ID of {0} missing offset", tran.TransactionId));
                        assocTran.IsDeleted = true;
                    }
                    tran.IsDeleted = true;
                });
            }
            BuildSelectedTransactions();
            UpdateActions();
        }

        /// <summary>
        /// Copies the selection so removing entries does not change the list held by the dependency
        /// property. Without FullAccess to ChangePastContractFees, fees dated before the system
        /// date are dropped from the copy after a single message, and the rest are still deleted.
        /// For example, a selection with dates yesterday and tomorrow shows the message and deletes
        /// only tomorrow's fee.
        /// </summary>
        protected virtual void OnDeleteTransactionsCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            List<LedgerTransaction> transactions = new List<LedgerTransaction>(SelectedTransactions);
            if (Globals.SecurityModel.ChangePastContractFees != EdgeSecurityMode.FullAccess) {
                var pastFees = transactions.FindAll(tran => tran.Date < Globals.Data.SystemDateTime.Date);
                if (pastFees.Count > 0) {
                    MessageBox.Show("User does not have rights to delete or change past transactions.");
                    pastFees.ForEach(pTran => transactions.Remove(pTran));
                }
            }

            using (SelectedContract.BeginChangeTransactions())
            {
                transactions.ForEach(tran =>
                {
                    // Checks ContractFeeType for null before reading Value. A selected transaction
                    // with no fee type is just flagged deleted, without looking for an offset.
                    if (tran.ContractFeeType != null && tran.ContractFeeType.Value == TreatmentFeeType.Adjustment)
                    {
                        LedgerTransaction assocTran = SelectedContract.FindAdjustmentOffsetTransaction(tran);
                        if (assocTran == null)
                            throw new InvalidOperationException(string.Format("Adjustment with ID of {0} missing offset", tran.TransactionId));
                        assocTran.IsDeleted = true;
                    }
                    tran.IsDeleted = true;
                });
            }
            BuildSelectedTransactions();
            UpdateActions();
        }

        /// <summary>
        /// Makes at most one creator panel visible, the one matching FeeEditMode; None collapses
        /// all four. Then it refreshes the action links.
        /// </summary>
        protected virtual void OnFeeEditModeChanged(DependencyPropertyChangedEventArgs e)
        {
            initialFeeCreator.Visibility = ((FeeEditMode == ContractStructureFeeEditMode.InitialFee)) ? Visibility.Visible : Visibility.Collapsed;
            retentionFeeCreator.Visibility = ((FeeEditMode == ContractStructureFeeEditMode.RetentionFee)) ? Visibility.Visible : Visibility.Collapsed;
            adjustmentFeeCreator.Visibility = ((FeeEditMode == ContractStructureFeeEditMode.Adjustment)) ? Visibility.Visible : Visibility.Collapsed;
            periodFeeCreator.Visibility = ((FeeEditMode == ContractStructureFeeEditMode.PeriodFee)) ? Visibility.Visible : Visibility.Collapsed;

            UpdateActions();
        }

        /// <summary>
        /// Passes the positive unallocated amount to the single selected fee, notifies the contract
        /// and refreshes. The query guarantees exactly one selection and a contract.
        /// </summary>
        protected virtual void OnIncreaseFeeByUnallocatedAmountCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            Money amt = SelectedContract.UnallocatedContractAmount;
            LedgerTransaction tran = SelectedTransactions[0];
            SelectedContract.ChangeContractTransactionAmount(tran, amt);
            SelectedContract.OnTransactionsChanged();
            UpdateActions();
        }

        /// <summary>
        /// Seeds the shifter with the earliest selected date (date part only) and opens the popup.
        /// The actual move happens later, in ContractTransactionDateShifter_ShiftDates, when the
        /// shifter raises ShiftDates.
        /// </summary>
        protected virtual void OnMovePaymentsForwardCommandExecute(object target, ExecutedRoutedEventArgs args) {
            _dateShifter.StartDate = SelectedTransactions.Min(tran => tran.Date.Date);
            OurPopupControl.ShowPopupCommand.Execute(null, _dateShifterPopup);
        }

        /// <summary>
        /// Unsubscribes from the old contract and subscribes to the new one, so only the current
        /// contract's property changes trigger UpdateActions. It clears the selection, then
        /// preselects the first fee from the first non-empty list in this order: period, initial,
        /// adjustments, retention. When that item is in the list box, the selection change runs
        /// FeeList_SelectionChanged, which rebuilds SelectedTransactions and sets FeeEditMode.
        /// </summary>
        protected virtual void OnSelectedContractChanged(DependencyPropertyChangedEventArgs e) {
            if (e.NewValue != null)
                (e.NewValue as LedgerAccount).PropertyChanged += Contract_PropertyChanged;
            if (e.OldValue != null)
                (e.OldValue as LedgerAccount).PropertyChanged -= Contract_PropertyChanged;
            // Assigns a fresh empty list rather than clearing the old one, because the old
            // instance may be the shared default.
            SetSelectedTransactions(new List<LedgerTransaction>());

            if (SelectedContract != null)
            {
                if (SelectedContract.PeriodFees.Count > 0)
                    lstPeriodFees.SelectedItem = SelectedContract.PeriodFees[0];
                else if (SelectedContract.InitialFees.Count > 0)
                    lstInitialFees.SelectedItem = SelectedContract.InitialFees[0];
                else if (SelectedContract.TreatmentFeeAdjustments.Count > 0)
                    lstAdjustments.SelectedItem = SelectedContract.TreatmentFeeAdjustments[0];
                else if (SelectedContract.RetentionFees.Count > 0)
                    lstRetentionFees.SelectedItem = SelectedContract.RetentionFees[0];
            }

            UpdateActions();
        }

        /// <summary>
        /// Virtual hook with no body here, called whenever SelectedTransactions is replaced.
        /// </summary>
        protected virtual void OnSelectedTransactionsChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// The command parameter must be a TreatmentFeeType. It picks which future list receives
        /// the unallocated amount; any other parameter, or an unlisted type, returns without
        /// changing anything.
        /// </summary>
        protected virtual void OnSpreadUnallocatedAmountOverFutureFeesCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // With no transaction selected, no fee amount changes; the contract is still notified
            // and the links refreshed.
            if (SelectedContract == null || SelectedTransactions.Count == 0) {
                SelectedContract.OnTransactionsChanged();
                UpdateActions();
                return;
            }
            if (args.Parameter == null || !(args.Parameter is TreatmentFeeType))
                return;

            List<LedgerTransaction> fees;
            switch ((TreatmentFeeType)args.Parameter) {
                case TreatmentFeeType.Adjustment:
                    fees = SelectedContract.FutureTreatmentFeeAdjustments;
                    break;
                case TreatmentFeeType.InitialFee:
                    fees = SelectedContract.FutureInitialFees;
                    break;
                case TreatmentFeeType.PeriodFee:
                    fees = SelectedContract.FuturePeriodFees;
                    break;
                case TreatmentFeeType.RetentionFee:
                    fees = SelectedContract.FutureRetentionFees;
                    break;
                default:
                    return;
            }
            // Per-fee share is the unallocated amount divided by the number of future fees of the
            // chosen type. CanExecute required that list to be non-empty, so the count here is at
            // least one.
            Money fee = SelectedContract.UnallocatedContractAmount / (long)fees.Count;
            Money allocAmt = SelectedContract.UnallocatedContractAmount;

            // Every fee but the last gets the share. The last gets whatever remains of allocAmt,
            // so the parts add up to the full unallocated amount whatever rounding the Money
            // division does. For example, if 100 over 3 fees gives a share of 33.33, the fees
            // receive 33.33, 33.33 and 100 − 66.66 = 33.34.
            for (int i = 0; i < fees.Count; i++) {
                LedgerTransaction actingTran = fees[i];
                if (i == fees.Count - 1) {
                    SelectedContract.ChangeContractTransactionAmount(actingTran, allocAmt);
                }
                else {
                    SelectedContract.ChangeContractTransactionAmount(actingTran, fee);
                }
                // The running remainder drops by one share on each pass. By the last pass it holds
                // the unallocated amount minus (count − 1) shares.
                allocAmt = allocAmt - fee;
            }
            SelectedContract.OnTransactionsChanged();
            UpdateActions();
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Switches to the adjustment creator panel; OnFeeEditModeChanged handles visibility and
        /// refresh.
        /// </summary>
        private void AdjustmentAdd_Click(object sender, RoutedEventArgs e)
        {
            FeeEditMode = ContractStructureFeeEditMode.Adjustment;
        }

        /// <summary>
        /// Only changes to these four contract properties refresh the links; all other property
        /// names are ignored.
        /// </summary>
        private void Contract_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == "Transactions" || e.PropertyName == "UnallocatedContractAmount"
                || e.PropertyName == "AllocatedAmount" || e.PropertyName == "TotalAmount")
                UpdateActions();
        }

        /// <summary>
        /// Closes the popup, then moves every non-deleted charge dated on or after the chosen start
        /// date. Each charge is cloned, the clone is advanced by MonthsToAdvance with AddMonths,
        /// the original is flagged deleted and the clone is added. AddMonths clamps to the month's
        /// last day, so 31 January plus one month becomes 28 or 29 February. A single
        /// OnTransactionsChanged follows the whole batch.
        /// </summary>
        void ContractTransactionDateShifter_ShiftDates(object sender, ShiftDatesEventArgs e) {
            _dateShifterPopup.IsOpen = false;
            // FindAll returns a new list, so AddTransaction calls inside the loop do not disturb
            // the collection being iterated.
            var chargesToShift = SelectedContract.ContractCharges.FindAll(tran => !tran.IsDeleted && tran.Date.Date >= e.StartDate.Date);

            chargesToShift.ForEach(tran => {
                LedgerTransaction newTrans = SelectedContract.CloneTransaction(tran);
                newTrans.Date = newTrans.Date.AddMonths(e.MonthsToAdvance);
                tran.IsDeleted = true;

                SelectedContract.AddTransaction(newTrans);
            });
            SelectedContract.OnTransactionsChanged();
        }

        /// <summary>
        /// Rebuilds the selection from all four lists first. If the sender now has a selected item,
        /// the other lists are cleared and FeeEditMode is set to the sender's fee type. Clearing
        /// another list raises its own SelectionChanged, which re-enters here, rebuilds without
        /// that list's items and leaves at the null check. This keeps at most one list with a
        /// selection.
        /// </summary>
        private void FeeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BuildSelectedTransactions();
            // The handler is attached only to the four fee list boxes, so sender is treated as a
            // ListBox.
            ListBox list = (sender as ListBox);

            // A list that was just cleared, or deselected by the user, stops after the rebuild,
            // which sets FeeEditMode to None if nothing is selected anywhere.
            if (list.SelectedItem == null)
                return;

            if (sender != lstAdjustments)
                lstAdjustments.SelectedItem = null;
            else
                FeeEditMode = ContractStructureFeeEditMode.Adjustment;

            if (sender != lstInitialFees)
                lstInitialFees.SelectedItem = null;
            else
                FeeEditMode = ContractStructureFeeEditMode.InitialFee;

            if (sender != lstPeriodFees)
                lstPeriodFees.SelectedItem = null;
            else
                FeeEditMode = ContractStructureFeeEditMode.PeriodFee;

            if (sender != lstRetentionFees)
                lstRetentionFees.SelectedItem = null;
            else
                FeeEditMode = ContractStructureFeeEditMode.RetentionFee;

            UpdateActions();
        }

        /// <summary>
        /// Unlike the other add handlers, this one also moves keyboard focus into the initial-fee
        /// creator panel.
        /// </summary>
        private void InitialFeeAdd_Click(object sender, RoutedEventArgs e)
        {
            FeeEditMode = ContractStructureFeeEditMode.InitialFee;
            initialFeeCreator.Focus();
        }

        private void PeriodFeeAdd_Click(object sender, RoutedEventArgs e)
        {
            FeeEditMode = ContractStructureFeeEditMode.PeriodFee;
        }

        private void RetentionFeeAdd_Click(object sender, RoutedEventArgs e)
        {
            FeeEditMode = ContractStructureFeeEditMode.RetentionFee;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gathers the selected items of all four lists in a fixed order: adjustments, initial,
        /// period, retention. Normally only one list contributes, because FeeList_SelectionChanged
        /// clears the others. An empty result sets FeeEditMode to None, hiding every creator panel.
        /// A new list is built each time, so the property's change callback always sees a new
        /// reference.
        /// </summary>
        private void BuildSelectedTransactions()
        {
            List<LedgerTransaction> trans = new List<LedgerTransaction>();

            if (lstAdjustments.SelectedItems.Count > 0)
                trans.AddRange(lstAdjustments.SelectedItems.Cast<LedgerTransaction>());

            if (lstInitialFees.SelectedItems.Count > 0)
                trans.AddRange(lstInitialFees.SelectedItems.Cast<LedgerTransaction>());

            if (lstPeriodFees.SelectedItems.Count > 0)
                trans.AddRange(lstPeriodFees.SelectedItems.Cast<LedgerTransaction>());

            if (lstRetentionFees.SelectedItems.Count > 0)
                trans.AddRange(lstRetentionFees.SelectedItems.Cast<LedgerTransaction>());

            if (trans.Count == 0)
                FeeEditMode = ContractStructureFeeEditMode.None;

            SetSelectedTransactions(trans);
        }

        /// <summary>
        /// Returns false when there is no contract, no selection or a zero unallocated amount.
        /// Otherwise only the first selected transaction's fee type counts: the future list of that
        /// type must be non-empty. Fee types outside the four cases return false.
        /// </summary>
        private bool CanExecuteSpreadUnallocatedAmountOverFutureFees()
        {
            if (SelectedContract == null || SelectedTransactions.Count == 0 || SelectedContract.UnallocatedContractAmount.Amount == 0)
                return false;
            switch (SelectedTransactions[0].ContractFeeType.Value) {
                case TreatmentFeeType.Adjustment:
                    if (SelectedContract.FutureTreatmentFeeAdjustments.Count == 0)
                        return false;
                    break;
                case TreatmentFeeType.InitialFee:
                    if (SelectedContract.FutureInitialFees.Count == 0)
                        return false;
                    break;
                case TreatmentFeeType.PeriodFee:
                    if (SelectedContract.FuturePeriodFees.Count == 0)
                        return false;
                    break;
                case TreatmentFeeType.RetentionFee:
                    if (SelectedContract.FutureRetentionFees.Count == 0)
                        return false;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The popup is in manual mode, fades in and sits above the move-payments link. CanClose is
        /// bound through BooleanToNotBooleanConverter to the link's IsMouseOver, so it is false
        /// while the pointer is over the link.
        /// </summary>
        private void SetupEditorPopups() {
            _dateShifterPopup = new OurPopupControl();
            _dateShifterPopup.PopupPlacement = PopupPlacementPosition.Top;
            _dateShifterPopup.PopupAnimation = PopupAnimationType.Fade;
            _dateShifterPopup.PopupContainerStyle = PopupDisplayStyle.Standard;
            _dateShifterPopup.Mode = PopupMode.Manual;

            Binding binding = new Binding("IsMouseOver");
            binding.Source = txtMovePaymentsForward;
            binding.Converter = new BooleanToNotBooleanConverter();
            _dateShifterPopup.SetBinding(OurPopupControl.CanCloseProperty, binding);

            // A binding with no path resolves to its Source object itself, so the popup's
            // PlacementTarget is the move-payments link.
            binding = new Binding();
            binding.Source = txtMovePaymentsForward;
            _dateShifterPopup.SetBinding(Popup.PlacementTargetProperty, binding);

            // The shifter raises ShiftDates to apply the move; the popup only hosts it as content.
            _dateShifter = new ContractTransactionDateShifter();
            _dateShifter.ShiftDates += new EventHandler<ShiftDatesEventArgs>(ContractTransactionDateShifter_ShiftDates);
            _dateShifterPopup.PopupContent = _dateShifter;
        }

        /// <summary>
        /// Recomputes the visibility of every action link. Most links follow the CanExecute of the
        /// command they invoke, asked with this editor as target so the class bindings answer. hit
        /// records whether any link ended up visible. The method also writes each per-fee share, as
        /// text, into the Name of a resource object.
        /// </summary>
        public void UpdateActions()
        {
            bool hit = false;

            txtDeleteTransaction.Visibility = (SelectedTransactions.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            // "DeleteTransaction" is used for exactly one selected item; zero or several use the
            // plural resource string, though the link is hidden at zero.
            txtDeleteTransactionText.Text = (SelectedTransactions.Count == 1) ? FindResource("DeleteTransaction") as string : FindResource("DeleteTransactions") as string;
            if (txtDeleteTransaction.Visibility == System.Windows.Visibility.Visible)
                hit = true;

            // CanExecute(null, this) routes to OnQueryDeleteFutureTransactionsCommand with this
            // editor as target.
            txtDeleteFutureTransaction.Visibility = (DeleteFutureTransactionsCommand.CanExecute(null, this)) ? Visibility.Visible : Visibility.Collapsed;
            if (txtDeleteFutureTransaction.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            
            txtDeleteAllTransactions.Visibility = (DeleteAllTransactionsCommand.CanExecute(null, this)) ? Visibility.Visible : Visibility.Collapsed;
            if (txtDeleteAllTransactions.Visibility == System.Windows.Visibility.Visible)
                hit = true;

            // Visibility here tests only the selection count, while the command's own query also
            // needs a contract.
            txtMovePaymentsForward.Visibility =  (SelectedTransactions.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            if (txtMovePaymentsForward.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            
            txtIncreaseFeeByUnallocatedAmount.Visibility = (IncreaseFeeByUnallocatedAmountCommand.CanExecute(null, this)) ? Visibility.Visible : Visibility.Collapsed;
            if (txtIncreaseFeeByUnallocatedAmount.Visibility == System.Windows.Visibility.Visible)
                hit = true;

            txtDecreaseFeeByUnallocatedAmount.Visibility = (DecreaseFeeByOverAllocatedAmountCommand.CanExecute(null, this)) ? Visibility.Visible : Visibility.Collapsed;
            if (txtDecreaseFeeByUnallocatedAmount.Visibility == System.Windows.Visibility.Visible)
                hit = true;

            // Decrease link for initial fees. It needs the spread command available, a negative
            // unallocated amount, more than one future initial fee, and the smallest of those fees
            // at least the magnitude of the per-fee share. For example, −90 over 3 fees gives a
            // share of 30, so a smallest fee of 40 shows the link and a smallest fee of 20 hides
            // it. CanExecute comes first and is false without a contract, so the member accesses
            // after it run only with a contract.
            txtDecreaseInitialFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount < 0 && SelectedContract.FutureInitialFees.Count > 1 && SelectedContract.FutureInitialFees.Min(fee => fee.Amount.Amount) >= Math.Abs(SelectedContract.UnallocatedContractAmount.Amount / SelectedContract.FutureInitialFees.Count))
                                                            ? Visibility.Visible 
                                                            : Visibility.Collapsed;
            if (txtDecreaseInitialFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            // Share text divides by the future-fee count, with a count of 0 replaced by 1 to avoid
            // dividing by zero. For example, −90 with 3 fees gives −30; with no fees the whole
            // amount is used.
            if (SelectedContract != null)
                (FindResource("InitialFeeDecreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureInitialFees.Count == 0)
                            ? 1
                            : SelectedContract.FutureInitialFees.Count))).ToString();

            // Same decrease test as for initial fees, applied to future period fees.
            txtDecreasePeriodFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount < 0 && SelectedContract.FuturePeriodFees.Count > 1 && SelectedContract.FuturePeriodFees.Min(fee => fee.Amount.Amount) >= Math.Abs(SelectedContract.UnallocatedContractAmount.Amount / SelectedContract.FuturePeriodFees.Count))
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtDecreasePeriodFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            // Period-fee share text, with a count of 0 replaced by 1 as above.
            if (SelectedContract != null)
                (FindResource("PeriodFeeDecreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FuturePeriodFees.Count == 0)
                            ? 1
                            : SelectedContract.FuturePeriodFees.Count))).ToString();

            // Same decrease test applied to future retention fees.
            txtDecreaseRetentionFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount < 0 && SelectedContract.FutureRetentionFees.Count > 1 && SelectedContract.FutureRetentionFees.Min(fee => fee.Amount.Amount) >= Math.Abs(SelectedContract.UnallocatedContractAmount.Amount / SelectedContract.FutureRetentionFees.Count))
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtDecreaseRetentionFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("RetentionFeeDecreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureRetentionFees.Count == 0)
                            ? 1
                            : SelectedContract.FutureRetentionFees.Count))).ToString();

            // Decrease link for future adjustments. It needs the spread command available,
            // over-allocation, more than one future adjustment, and a minimum-amount comparison
            // with the per-fee share.
            txtDecreaseAdjustmentsUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount < 0 && SelectedContract.FutureTreatmentFeeAdjustments.Count > 1 && SelectedContract.FutureTreatmentFeeAdjustments.Min(fee => fee.Amount.Amount) >= (SelectedContract.UnallocatedContractAmount.Amount / SelectedContract.FutureTreatmentFeeAdjustments.Count))
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtDecreaseAdjustmentsUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("AdjustmentDecreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureTreatmentFeeAdjustments.Count == 0)
                            ? 1
                            : SelectedContract.FutureTreatmentFeeAdjustments.Count))).ToString();

            // Increase links need only the spread command, a positive unallocated amount and more
            // than one future fee of the type; they have no minimum-amount check.
            txtIncreaseInitialFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount > 0 && SelectedContract.FutureInitialFees.Count > 1)
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtIncreaseInitialFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("InitialFeeIncreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureInitialFees.Count == 0)
                            ? 1
                            : SelectedContract.FutureInitialFees.Count))).ToString();

            // Same increase test applied to future period fees.
            txtIncreasePeriodFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount > 0 && SelectedContract.FuturePeriodFees.Count > 1)
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtIncreasePeriodFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("PeriodFeeIncreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FuturePeriodFees.Count == 0)
                            ? 1
                            : SelectedContract.FuturePeriodFees.Count))).ToString();

            // Same increase test applied to future retention fees.
            txtIncreaseRetentionFeesUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount > 0 && SelectedContract.FutureRetentionFees.Count > 1)
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtIncreaseRetentionFeesUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("RetentionFeeIncreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureRetentionFees.Count == 0)
                            ? 1
                            : SelectedContract.FutureRetentionFees.Count))).ToString();

            // Same increase test applied to future adjustments.
            txtIncreaseAdjustmentsUniformly.Visibility = (SpreadUnallocatedAmountOverFutureFeesCommand.CanExecute(null, this) && SelectedContract.UnallocatedContractAmount > 0 && SelectedContract.FutureTreatmentFeeAdjustments.Count > 1)
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
            if (txtIncreaseAdjustmentsUniformly.Visibility == System.Windows.Visibility.Visible)
                hit = true;
            if (SelectedContract != null)
                (FindResource("AdjustmentIncreaseHelper") as GenericDbItem).Name = (SelectedContract.UnallocatedContractAmount / ((long)((SelectedContract.FutureTreatmentFeeAdjustments.Count == 0)
                            ? 1
                            : SelectedContract.FutureTreatmentFeeAdjustments.Count))).ToString();

            // The fallback text is shown only when no action link above is visible.
            txtNoAction.Visibility = (hit)
                                        ? Visibility.Collapsed
                                        : Visibility.Visible;
            // The first message covers a missing contract or one with no charges. The second
            // covers a contract that has charges but no applicable action for the current
            // selection.
            txtNoAction.Text = (SelectedContract == null || SelectedContract.ContractCharges.Count == 0)
                                ? FindResource("NoContractFeeActionString") as string
                                : FindResource("NoSelectedContractFeeActionString") as string;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Never null in practice: it starts as the shared empty default and is only ever replaced
        /// with a new list.
        /// </summary>
        public List<LedgerTransaction> SelectedTransactions
        {
            get
            {
                return (List<LedgerTransaction>)GetValue(ContractFeeStructureEditor.SelectedTransactionsProperty);
            }
        }

        /// <summary>
        /// Protected setter, the only way to assign the read-only property through its key.
        /// </summary>
        protected void SetSelectedTransactions(List<LedgerTransaction> value)
        {
            SetValue(ContractFeeStructureEditor.SelectedTransactionsPropertyKey, value);
        }

        /// <summary>
        /// Static metadata callback that forwards to the virtual instance hook so subclasses can
        /// override it.
        /// </summary>
        private static void OnSelectedTransactionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractFeeStructureEditor)d).OnSelectedTransactionsChanged(e);
        }

        public List<LedgerAccount> Accounts
        {
            get
            {
                return (List<LedgerAccount>)GetValue(ContractFeeStructureEditor.AccountsProperty);
            }
            set
            {
                SetValue(ContractFeeStructureEditor.AccountsProperty, value);
            }
        }

        private static void OnAccountsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractFeeStructureEditor)d).OnAccountsChanged(e);
        }  

        /// <summary>
        /// Setting this from a binding or code runs OnSelectedContractChanged, which resets the
        /// selection and refreshes the links.
        /// </summary>
        public LedgerAccount SelectedContract
        {
            get
            {
                return (LedgerAccount)GetValue(ContractFeeStructureEditor.SelectedContractProperty);
            }
            set
            {
                SetValue(ContractFeeStructureEditor.SelectedContractProperty, value);
            }
        }
        private static void OnSelectedContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractFeeStructureEditor)d).OnSelectedContractChanged(e);
        }  

        /// <summary>
        /// Setting a new value runs OnFeeEditModeChanged; assigning the same value again raises no
        /// change callback.
        /// </summary>
        public ContractStructureFeeEditMode FeeEditMode
        {
            get
            {
                return (ContractStructureFeeEditMode)GetValue(ContractFeeStructureEditor.FeeEditModeProperty);
            }
            set
            {
                SetValue(ContractFeeStructureEditor.FeeEditModeProperty, value);
            }
        }
        private static void OnFeeEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractFeeStructureEditor)d).OnFeeEditModeChanged(e);
        }


        #endregion
    }
}
