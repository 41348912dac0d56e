/*
 * Lets the user move money between responsible-party contracts and their insurance contracts held
 * in Accounts, and logs each resulting change. The control subscribes to every account's
 * PropertyChanged, so each amount write, whether from the reallocation command or from a bound
 * grid, runs Account_PropertyChanged. That handler cascades totals to the account's insurers,
 * rebalances the other responsible party against ContractAmount, and recomputes allocations under
 * each responsible party. The command reads the source and destination combo boxes and the amount
 * box. It is enabled only when CanExecuteReallocateContractsCommand accepts them. Its writes set
 * _suspendAutomaticPropertyUpdates so that the handler skips the rebalancing steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    public partial class ContractAllocationEditor : OurBaseUserControl
    {
        #region Properties

        public bool IsContractAllocated
        {
            get { return (bool) GetValue( IsContractAllocatedProperty ); }
            set { SetValue( IsContractAllocatedProperty, value ); }
        }
        public static readonly DependencyProperty IsContractAllocatedProperty =
            DependencyProperty.Register( "IsContractAllocated", typeof( bool ),
            typeof( ContractAllocationEditor ), new FrameworkPropertyMetadata( false ) );

        /// <summary>
        /// Total that the responsible-party portions should add up to;
        /// UpdateTotalAmountOnRpContracts gives the single other responsible party whatever of this
        /// amount remains.
        /// </summary>
        public Money ContractAmount
        {
            get { return (Money) GetValue( ContractAmountProperty ); }
            set { SetValue( ContractAmountProperty, value ); }
        }
        public static readonly DependencyProperty ContractAmountProperty =
            DependencyProperty.Register( "ContractAmount", typeof( Money ),
            typeof( ContractAllocationEditor ),
            new FrameworkPropertyMetadata( (Money) 0m, OnContractAmountChanged ) );

        private static void OnContractAmountChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ContractAllocationEditor) d ).OnContractAmountChanged( e );
        }

        public List<LedgerAccount> Accounts
        {
            get { return (List<LedgerAccount>) GetValue( AccountsProperty ); }
            set { SetValue( AccountsProperty, value ); }
        }
        public static readonly DependencyProperty AccountsProperty =
            DependencyProperty.Register( "Accounts", typeof( List<LedgerAccount> ),
            typeof( ContractAllocationEditor ),
            new FrameworkPropertyMetadata( null, OnAccountsChanged ) );

        private static void OnAccountsChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ContractAllocationEditor) d ).OnAccountsChanged( e );
        }

        public LedgerAccount SelectedContract
        {
            get { return (LedgerAccount) GetValue( SelectedContractProperty ); }
            set { SetValue( SelectedContractProperty, value ); }
        }
        public static readonly DependencyProperty SelectedContractProperty =
            DependencyProperty.Register( "SelectedContract", typeof( LedgerAccount ),
            typeof( ContractAllocationEditor ),
            new FrameworkPropertyMetadata( null, OnSelectedContractChanged ) );

        private static void OnSelectedContractChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ContractAllocationEditor) d ).OnSelectedContractChanged( e );
        }

        #endregion // Properties

        #region Data

        /// <summary>
        /// True only while the reallocation command writes its paired amounts, so
        /// Account_PropertyChanged does not rebalance one side while the other side is still
        /// unchanged.
        /// </summary>
        private bool _suspendAutomaticPropertyUpdates;

        #endregion // Data

        #region Constructor

        /// <summary>
        /// Registers the command once for the class, so every instance routes CanExecute and
        /// Execute through the static handlers below, which forward to the instance.
        /// </summary>
        static ContractAllocationEditor()
        {
            _ReallocateContractsCommand = null;
            _ReallocateContractsCommand = new RoutedCommand( "ReallocateContracts", typeof( ContractAllocationEditor ) );
            CommandManager.RegisterClassCommandBinding( typeof( ContractAllocationEditor ),
                new CommandBinding( ReallocateContractsCommand, OnExecuteReallocateContractsCommand,
                    OnQueryReallocateContractsCommand ) );
        }

        public ContractAllocationEditor()
        {
            InitializeComponent();
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Setting Accounts to null runs OnAccountsChanged, which detaches Account_PropertyChanged
        /// from every account before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Accounts = null;
            base.Cleanup();
        }

        #endregion // Public Methods

        #region Event Handlers

        /// <summary>
        /// Moves the PropertyChanged subscription from the old list's accounts to the new list's,
        /// then rebuilds the source choices and refilters, because both depend on the current
        /// accounts.
        /// </summary>
        protected virtual void OnAccountsChanged( DependencyPropertyChangedEventArgs e )
        {
            if ( e.OldValue != null )
            {
                ( e.OldValue as List<LedgerAccount> ).ForEach( account =>
                {
                    account.PropertyChanged -= Account_PropertyChanged;
                } );
            }

            if ( e.NewValue != null )
            {
                ( e.NewValue as List<LedgerAccount> ).ForEach( account =>
                {
                    account.PropertyChanged += Account_PropertyChanged;
                } );
            }

            cboSourceContract.ItemsSource = BuildSourceContractDataSource();
            RefreshView();
        }

        protected virtual void OnContractAmountChanged( DependencyPropertyChangedEventArgs e )
        {

        }

        /// <summary>
        /// Runs only after CanExecuteReallocateContractsCommand has accepted both selections and
        /// the amount text.
        /// </summary>
        protected virtual void OnReallocateContractsCommandExecute( object target, ExecutedRoutedEventArgs args )
        {
            var sourceAccount = cboSourceContract.SelectedItem as LedgerAccount;
            var destinationAccount = cboDestinationContract.SelectedItem as LedgerAccount;
            decimal amount = decimal.Parse( txtAmount.Text );

            _suspendAutomaticPropertyUpdates = true;
            // When either side is an insurer, only the allocations move and the totals stay fixed.
            // Between two responsible parties, the contract portions themselves move.
            if ( sourceAccount.IsInsurance || destinationAccount.IsInsurance )
            {
                sourceAccount.AllocatedAmount -= amount;
                destinationAccount.AllocatedAmount += amount;
            }
            else
            {
                // With the flag set, the handler for the source does not push the remainder onto
                // the destination before the destination's own write lands.
                sourceAccount.TotalAmount -= amount;
                destinationAccount.TotalAmount += amount;
            }
            _suspendAutomaticPropertyUpdates = false;

            // Clearing the selections and rebuilding the source list lets the refilter drop any
            // account that the move brought to zero.
            ClearAllocationControls();
            cboSourceContract.ItemsSource = BuildSourceContractDataSource();
            RefreshView();
        }

        protected virtual void OnSelectedContractChanged( DependencyPropertyChangedEventArgs e )
        {

        }

        /// <summary>
        /// Central reaction to every amount change, including the writes this class makes itself,
        /// so the helpers below re-enter it.
        /// </summary>
        private void Account_PropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            var account = sender as LedgerAccount;
            if ( args.PropertyName == "TotalAmount" && !account.IsInsurance )
            {
                // Insurers under this responsible party take its total as their own ceiling before
                // any messages are logged.
                UpdateInsuranceTotalAmounts( account );
                if ( account.TotalAmount > account.ContractGroupAmount )
                    WriteAttemptedChangeMessage( account, true );
                else
                    WriteAllocationChangedMessage( account, true );
                // With A and B as the only responsible parties and ContractAmount 1000, setting A
                // to 600 sets B to 400. B's own handler then computes 1000 - 400 = 600, finds A
                // already at 600, and stops.
                if ( !_suspendAutomaticPropertyUpdates )
                    UpdateTotalAmountOnRpContracts( account );
                if ( !account.IsInsurance )
                    UpdateInsuranceAllocations( account.ContractId );
            }
            else if ( args.PropertyName == "AllocatedAmount" )
            {
                // An insurer's allocation is bounded by its total, which mirrors the parent
                // responsible party's portion.
                if ( account.IsInsurance && account.AllocatedAmount > account.TotalAmount )
                    WriteAttemptedChangeMessage( account, false );
                else
                    WriteAllocationChangedMessage( account, false );
                // Recomputes the parent responsible party's leftover allocation after an insurer's
                // allocation changes.
                if ( account.IsInsurance && !_suspendAutomaticPropertyUpdates )
                    UpdateInsuranceAllocations( account.ParentContractId );
            }
            else if ( args.PropertyName == "Transactions" )
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Builds the accounts that can give up money: each account with a nonzero allocation,
        /// always as a new list so the combo box gets a fresh view.
        /// </summary>
        private List<LedgerAccount> BuildSourceContractDataSource()
        {
            if ( Accounts == null )
            {
                return new List<LedgerAccount>();
            }

            var sourceAccounts = new List<LedgerAccount>( Accounts );
            // True only when the list holds exactly one account and that account is a responsible
            // party, so that account is then removed as well.
            bool isSingleRpContract = Accounts.FindAll(
                ( account ) => !account.IsInsurance ).Count == 1 && sourceAccounts.Count == 1;
            // the responsible party portion of the contract should only be
            // available if there is more than one contract because at least
            // one has to have some responsible party portion of the contract.
            // otherwise, there is no one to reallocate funds to; they're unable
            // to be eliminated. (also remove insurance contracts with no allocation)
            sourceAccounts.RemoveAll( account =>
                account.AllocatedAmount.Amount == decimal.Zero || 
                ( isSingleRpContract && !account.IsInsurance ) );
            return sourceAccounts;
        }

        /// <summary>
        /// Besides returning the decision, this rewrites txtAmountWarning on every query. It shows
        /// the accepted range only when all three inputs are filled but the amount is unparsable or
        /// out of range.
        /// </summary>
        private bool CanExecuteReallocateContractsCommand()
        {
            txtAmountWarning.Text = "";
            if ( cboSourceContract.SelectedItem == null )
            {
                return false;
            }

            if ( cboDestinationContract.SelectedItem == null )
            {
                return false;
            }

            if ( !txtAmount.Text.HasContent() )
            {
                return false;
            }

            // Example: source responsible party with total 700 and allocation 200 allows up to 700
            // toward another responsible party, but only 200 toward an insurer.
            var account = cboSourceContract.SelectedItem as LedgerAccount;
            // An insurer, or a responsible party sending to an insurer, can give up only its
            // allocation. A responsible party can give another its whole contract portion.
            Money maxAmount = account.IsInsurance || ( cboDestinationContract.SelectedItem as LedgerAccount ).IsInsurance ? 
                account.AllocatedAmount : account.TotalAmount;
            decimal amount = 0;
            if ( !decimal.TryParse( txtAmount.Text, out amount ) ||
                amount <= decimal.Zero || amount > maxAmount.Amount )
            {
                txtAmountWarning.Text = string.Format( "{0} - {1}",
                    new Money(), maxAmount );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Offers destinations related to the source. From an insurer: its parent responsible party
        /// and sibling insurers. From a responsible party: every other responsible party and its
        /// own insurers.
        /// </summary>
        private void cboSourceContract_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            var items = new List<LedgerAccount>();
            if ( cboSourceContract.SelectedItem != null && Accounts != null )
            {
                LedgerAccount selectedAccount = cboSourceContract.SelectedItem as LedgerAccount;
                if ( selectedAccount.IsInsurance )
                {
                    items.AddRange( Accounts.FindAll( acc =>
                        ( !acc.IsInsurance && acc.ContractId == selectedAccount.ParentContractId ) ||
                        ( acc.IsInsurance && acc != selectedAccount && acc.ParentContractId == selectedAccount.ParentContractId ) ) );
                }
                else
                {
                    items.AddRange( Accounts.FindAll( acc =>
                        ( !acc.IsInsurance && acc != selectedAccount ) ||
                        ( acc.IsInsurance && acc.ParentContractId == selectedAccount.ContractId ) ) );
                }
            }

            cboDestinationContract.IsEnabled = items.Count > 0;
            cboDestinationContract.ItemsSource = items;
            // A single possible destination is preselected so the user only has to enter the
            // amount.
            if ( cboDestinationContract.Items.Count == 1 )
            {
                cboDestinationContract.SelectedIndex = 0;
            }
        }

        #endregion // Event Handlers

        #region Helpers

        private void ClearAllocationControls()
        {
            cboDestinationContract.ItemsSource = null;
            txtAmount.Text = string.Empty;
            // Clearing the source raises SelectionChanged, which also disables and empties the
            // destination list.
            cboSourceContract.SelectedItem = null;
        }

        private bool DoesRpContractHaveInsurance( LedgerAccount account )
        {
            if ( account == null || Accounts == null || account.IsInsurance )
            {
                return false;
            }

            return Accounts.FindAll( acc => acc.IsInsurance && acc.ParentContractId == account.ContractId ).Count > 0;
        }

        /// <summary>
        /// Refreshes the grid and then filters the source combo's view. Nothing is refreshed unless
        /// the grid's collection view exists.
        /// </summary>
        private void RefreshView()
        {
            DataGridCollectionViewSource source = FindResource( "ContractCollectionViewSource" )
                as DataGridCollectionViewSource;
            if ( source != null && source.View != null )
            {
                source.View.Refresh();
                var view = System.Windows.Data.CollectionViewSource.GetDefaultView( cboSourceContract.ItemsSource );
                if ( view != null )
                {
                    // Because ItemsSource is replaced with a new list on each rebuild, each new
                    // default view gets the filter installed once here.
                    if ( view.Filter == null )
                    {
                        view.Filter = obj =>
                        {
                            LedgerAccount account = obj as LedgerAccount;
                            // Responsible parties stay listed while their portion is positive;
                            // insurers stay listed while their allocation is positive.
                            if ( !account.IsInsurance )
                            {
                                return account.TotalAmount > 0;
                            }
                            else
                            {
                                return account.AllocatedAmount > 0;
                            }
                        };
                    }
                    view.Refresh();
                }
            }
        }

        /// <summary>
        /// The responsible party keeps whatever its total leaves after its insurers' allocations;
        /// with no insurers it keeps the whole total.
        /// </summary>
        private void UpdateInsuranceAllocations( int rpContractId )
        {
            if ( Accounts == null )
            {
                return;
            }

            LedgerAccount rpContract = Accounts.Find( acc => acc.ContractId == rpContractId );
            if ( rpContract == null )
            {
                return;
            }

            List<LedgerAccount> contracts = Accounts.FindAll( acc => acc.ParentContractId == rpContractId &&
                acc.IsInsurance );
            if ( contracts == null || contracts.Count == 0 )
            {
                rpContract.AllocatedAmount = rpContract.TotalAmount;
                return;
            }

            decimal sum = contracts.Sum( acc => acc.AllocatedAmount.Amount );
            if ( sum <= rpContract.TotalAmount.Amount )
            {
                rpContract.AllocatedAmount = rpContract.TotalAmount.Amount - sum;
                return;
            }

            // Over-allocation is trimmed in list order. With total 500 and insurers at 300 and
            // 400, the first keeps min(500, 300) = 300, leaving 200, so the second drops to
            // min(200, 400) = 200.
            rpContract.AllocatedAmount = 0m;
            decimal amount = rpContract.TotalAmount.Amount;
            for ( int i = 0; i < contracts.Count; i++ )
            {
                // Each write raises PropertyChanged, which re-enters the handler for that insurer.
                contracts[i].AllocatedAmount = Math.Min( amount, contracts[i].AllocatedAmount.Amount );
                amount -= contracts[i].AllocatedAmount.Amount;
            }
        }

        /// <summary>
        /// Copies the responsible party's portion onto each of its insurers as their total.
        /// </summary>
        private void UpdateInsuranceTotalAmounts( LedgerAccount account )
        {
            if ( Accounts == null )
            {
                return;
            }

            List<LedgerAccount> insuranceAccounts = Accounts.FindAll( acc => acc.IsInsurance &&
                acc.ParentContractId == account.ContractId );
            if ( insuranceAccounts == null )
            {
                return;
            }

            insuranceAccounts.ForEach( insurance => { insurance.TotalAmount = account.TotalAmount; } );
        }

        private void UpdateTotalAmountOnRpContracts( LedgerAccount changedContract )
        {
            if ( Accounts == null )
            {
                return;
            }

            // An over-limit portion is clamped back to ContractGroupAmount. The clamping write
            // re-enters the handler, which then rebalances with the clamped value.
            if ( changedContract.TotalAmount > changedContract.ContractGroupAmount )
            {
                changedContract.TotalAmount = changedContract.ContractGroupAmount;
                return;
            }

            Money amount = ContractAmount - changedContract.TotalAmount;
            List<LedgerAccount> accounts = Accounts.FindAll(
                account => !account.IsInsurance && account.ContractId != changedContract.ContractId );
            // Rebalancing happens only with exactly one other responsible party. The inequality
            // check stops the paired handlers from writing back and forth.
            if ( accounts != null && accounts.Count == 1 && accounts[0].TotalAmount != amount)
            {
                accounts[0].TotalAmount = amount;
            }
        }

        /// <summary>
        /// Allocation changes of a responsible party with no insurers are not logged, since its
        /// allocation just equals its portion.
        /// </summary>
        private void WriteAllocationChangedMessage( LedgerAccount account, bool isResPartyPortionChange )
        {
            if ( !isResPartyPortionChange && !account.IsInsurance && !DoesRpContractHaveInsurance( account ) )
            {
                return;
            }

            txtChangeLog.Text += string.Format( "{0}'s {1} {2}.\n", account.BillingName,
                isResPartyPortionChange ? FindResource( "RpPortionChange" ) as string :
                FindResource( "AllocationChange" ) as string,
                isResPartyPortionChange ? account.TotalAmount : account.AllocatedAmount );
        }

        /// <summary>
        /// Logs a value that exceeds its limit. The limit is ContractGroupAmount for a portion and
        /// the account's total for an allocation.
        /// </summary>
        private void WriteAttemptedChangeMessage( LedgerAccount account, bool isRpChange )
        {
            txtChangeLog.Text += string.Format( "{0} {1}'s {2} {3} {4} {5}.\n",
                FindResource( "AttemptedToChange" ) as string, account.BillingName, 
                isRpChange ? FindResource( "ContractPortion" ) as string :
                FindResource( "AllocationAmount" ) as string,
                isRpChange ? account.TotalAmount : account.AllocatedAmount,
                FindResource( "BeyondMaximum" ) as string,
                isRpChange ? account.ContractGroupAmount : account.TotalAmount );
        }

        internal void ClearLog()
        {
            txtChangeLog.Text = string.Empty;
        }

        #endregion // Helpers

        #region Commands

        #region ReallocateContractsCommand

        private static RoutedCommand _ReallocateContractsCommand;

        public static RoutedCommand ReallocateContractsCommand
        {
            get { return ContractAllocationEditor._ReallocateContractsCommand; }
        }

        private static void OnQueryReallocateContractsCommand( object target, CanExecuteRoutedEventArgs args )
        {
            ContractAllocationEditor ctrl = target as ContractAllocationEditor;
            if ( ctrl == null )
            {
                return;
            }

            args.CanExecute = ctrl.CanExecuteReallocateContractsCommand();
        }

        private static void OnExecuteReallocateContractsCommand( object target, ExecutedRoutedEventArgs args )
        {
            ContractAllocationEditor ctrl = target as ContractAllocationEditor;
            if ( ctrl == null )
            {
                return;
            }

            ctrl.OnReallocateContractsCommandExecute( target, args );
        }

        #endregion // ReallocateContractsCommand

        #endregion // Commands
    }
}
