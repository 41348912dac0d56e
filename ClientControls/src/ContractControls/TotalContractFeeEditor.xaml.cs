using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Globalization;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Client;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.Server.PresentationLayer;
using System.ServiceModel;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for TotalContractFeeEditor.xaml
    /// </summary>
    public partial class TotalContractFeeEditor : OurBaseUserControl
    {
        #region Fields
        public static readonly DependencyProperty AccountsProperty = DependencyProperty.Register(@"Accounts", typeof(List<LedgerAccount>), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAccountsChanged)));

        public static readonly DependencyProperty OriginalContractAmountProperty = DependencyProperty.Register("OriginalContractAmount", typeof(Money), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata((Money)0m, null));

        public static readonly DependencyProperty AdjustmentsProperty = DependencyProperty.Register("Adjustments", typeof(List<TreatmentFeeTotalAdjustmentDetail>), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata(null, null));

        public static readonly DependencyProperty ContractCreationDateProperty = DependencyProperty.Register("ContractCreationDate", typeof(DateTime), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata(DateTime.MinValue, null));

        public static readonly DependencyProperty CurrentContractAmountProperty = DependencyProperty.Register("CurrentContractAmount", typeof(Money), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata((Money)0m));

        public static readonly DependencyProperty IsLoadingDataProperty = DependencyProperty.Register("IsLoadingData", typeof(bool), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsLoadingDataChanged)));

        public static readonly DependencyProperty AdjustmentAmountProperty = DependencyProperty.Register("AdjustmentAmount", typeof(Money), typeof(TotalContractFeeEditor), new FrameworkPropertyMetadata((Money)0m));

        private BusyIndicator _busyIndicator;

        private bool _isDataLoaded;
        #endregion Fields

        #region Constructors

        public TotalContractFeeEditor()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Invoked whenever <see cref="TotalContractFeeEditor.Accounts"/> is set.
        /// Clears any loaded data so that it is loaded again for the new accounts.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/>
        /// that contains the event data.</param>
        protected virtual void OnAccountsChanged(DependencyPropertyChangedEventArgs e)
        {
            // Setting new accounts drops the old history so that the next LoadData fetches it for
            // the new contract group.
            this.ClearData();
            _isDataLoaded = false;
        }

        /// <summary>
        /// Invoked whenever <see cref="TotalContractFeeEditor.IsLoadingData"/> changes.
        /// Shows or hides the busy indicator.
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> that
        /// contains the event data.</param>
        protected virtual void OnIsLoadingDataChanged(DependencyPropertyChangedEventArgs e)
        {
            // The busy indicator is created lazily and reused for every load.
            this.Cursor = this.IsLoadingData == true ? Cursors.AppStarting : null;

            if (_busyIndicator == null)
                _busyIndicator = new BusyIndicator();

            this._busyIndicator.IsBusy = this.IsLoadingData;

            // The Parent check keeps the indicator from being inserted twice. Inserting at index 0
            // places it first in the grid's child order.
            if (this.IsLoadingData == true && _busyIndicator.Parent == null)
                this.mainContainer.Children.Insert(0, _busyIndicator);

            else if (this.IsLoadingData == false)
                this.mainContainer.Children.Remove(_busyIndicator);
        }

        /// <summary>
        /// Creates a new Adjustment when Return is pressed and an adjustment
        /// can be created.
        /// </summary>
        /// <param name="sender">Source of the key press.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void AdjustmentAmount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return is only consumed when an adjustment was actually created; otherwise it
                // keeps its normal behaviour.
                if (ApplicationCommands.New.CanExecute(null, this))
                {
                    ApplicationCommands.New.Execute(null, this);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Checks if Adjustment can be created
        /// </summary>
        /// <param name="sender">Source of the NewAdjustment event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void NewAdjustment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            double amount = 0;

            // Parsing uses the currency style of the current UI culture, so a symbol and group
            // separators are accepted. For example, "$1,200.50" parses in a US culture. Every branch
            // of this chain assigns CanExecute, so the first failing check decides the outcome.
            if (!double.TryParse(this.txtAdjustmentAmount.Text, NumberStyles.Currency, CultureInfo.CurrentUICulture, out amount))
                e.CanExecute = false;

            else if (amount == 0)
                e.CanExecute = false;

            else if (this.cboAdjustments == null)
                e.CanExecute = false;

            else if (this.cboAdjustments.SelectedItem == null)
                e.CanExecute = false;

            else if (this.Accounts == null)
                e.CanExecute = false;

            else if (this.Adjustments == null)
                e.CanExecute = false;

            else if (this.IsLoadingData == true)
                e.CanExecute = false;

            else if ((Money)(amount * -1) > this.Accounts[0].ContractGroupAmount)
                e.CanExecute = false;

            else
                e.CanExecute = true;

            // Marking handled stops the query from routing on to outer command bindings.
            e.Handled = true;
        }

        /// <summary>
        /// Creates a new Adjustment
        /// </summary>
        /// <param name="sender">Source of the new Adjustment event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void NewAdjustment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            var selectedAdjustment = cboAdjustments.SelectedItem as TreatmentFeeTotalAdjustment;

            // The new detail records the group amount before the change as PriorFeeTotal.
            // ReportNumber -1 is set on every entry created here.
            var newAdjustment = new TreatmentFeeTotalAdjustmentDetail()
            {
                Amount = this.AdjustmentAmount,
                ContractGroupId = Accounts[0].ContractGroupId,
                EntryDate = Globals.Data.SystemDateTime,
                EntryOperatorId = Globals.OperatorId,
                EntryOperatorName = Globals.OperatorName,
                OfficeId = Accounts[0].OfficeId,
                OrthodontistId = Accounts[0].OrthodontistId,
                PriorFeeTotal = Accounts[0].ContractGroupAmount,
                ReportNumber = -1,
                TreatmentFeeTotalAdjustment = selectedAdjustment,
                PatientId = Accounts[0].PatientId
            };
            // The adjustment is added before the accounts are touched, because its
            // AdjustedFeeTotal is read from it below.
            this.Adjustments.Add(newAdjustment);

            // Adjustments is a plain List with no change notification, so the view must be
            // refreshed by hand to show the new row.
            this.RefreshCollectionViewSource("AdjustmentViewSource");

            // Update every existing contract account with the adjusted fee total
            this.Accounts.ForEach(contract => contract.ContractGroupAmount = newAdjustment.AdjustedFeeTotal);

            // Order the contracts so that the open contract comes first
            var openContracts = this.Accounts.OrderBy(contract => contract.ParentContractId).ThenBy(contract => contract.IsInsurance);


            // If adjustment amount is greater than zero, assign to open contract
            if (AdjustmentAmount > 0)
            {
                // First throws InvalidOperationException when no non-insurance account exists. A
                // positive adjustment therefore needs at least one such account.
                var activeContract = openContracts.First(contract => contract.IsInsurance == false);
                activeContract.AllocatedAmount += AdjustmentAmount;
            }

            // Otherwise start deallocating the amounts from the open contracts
            // first and then from the assignee accounts respectively
            else
            {

                // Deallocation walks openContracts in order and drains each non-zero
                // AllocatedAmount until the adjustment is used up. For example, an adjustment of
                // -150 against allocations of 100 and 80 leaves 0 and 30. If the allocations add
                // up to less than the adjustment, the remainder is simply left unallocated.
                var deallocationAmount = Math.Abs(AdjustmentAmount.Amount);

                foreach (var contract in openContracts)
                {
                    // As soon as we found an open contract with an amount, start deallocating
                    if (contract.AllocatedAmount != 0)
                    {
                        // Checked only when a contract with an amount is reached, so trailing
                        // zero-amount contracts are skipped either way.
                        if (deallocationAmount == 0)
                            break;

                        // If in open contract there is enough Amount, pay out
                        if (contract.AllocatedAmount >= deallocationAmount)
                        {
                            contract.AllocatedAmount -= deallocationAmount;
                            deallocationAmount = 0;
                        }

                        // Otherwise take whatever the contract holds and carry the rest over
                        else
                        {
                            // Subtract first, then zero, because the subtraction needs the
                            // contract's amount before it is cleared.
                            deallocationAmount -= contract.AllocatedAmount.Amount;
                            contract.AllocatedAmount = 0;
                        }
                    }
                }
            }

            // Update the total so that allocated contract's total is reflected in a
            // summary within the ledger
            var assigneeAccounts = this.Accounts.GroupBy(contract => contract.ResponsiblePartyId);

            foreach (var accounts in assigneeAccounts)
            {
                var totalAmount = accounts.Sum(contract => contract.AllocatedAmount.Amount);

                accounts.ToList().ForEach(contract => contract.TotalAmount = totalAmount);
            }


            // Clearing the selection raises SelectionChanged, which returns early on null, so the
            // amount reset below is not overwritten by a default amount.
            this.cboAdjustments.SelectedItem = null;
            this.AdjustmentAmount = 0;
            e.Handled = true;

            // Recomputes the header amounts and visibility from the updated Adjustments and
            // Accounts.
            this.OnDataChanged();
        }

        /// <summary>
        /// This method gets called whenever any allocated adjustment information
        /// is changed.
        /// </summary>
        private void OnDataChanged()
        {
            //Display active adjustments only
            var activeAdjustments = (Globals.Data.ContractTotalAdjustments ?? new List<TreatmentFeeTotalAdjustment>()).FindAll(adj => adj.IsInactive == false);

            txtNoPriorAdjustmentMessage.Visibility = this.Adjustments == null || this.Adjustments.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            txtNoAdjustmentsSetup.Visibility = activeAdjustments.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            newAdjustmentContainer.Visibility = activeAdjustments.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            // Figure out the original amount
            this.OriginalContractAmount = this.Adjustments != null && this.Adjustments.Count > 0 ?
                                              this.Adjustments.OrderBy(adjust => adjust.EntryDate).First().PriorFeeTotal :
                                          Accounts != null && Accounts.Count > 0 ?
                                              Accounts[0].ContractGroupAmount : new Money();

            // Figure out the creation date
            this.ContractCreationDate = this.Accounts == null || this.Accounts.Count == 0 ? DateTime.Today :
                                            Accounts.Min(account => account.EntryDate.Date);

            // The current amount is the AdjustedFeeTotal of the latest adjustment, falling back
            // the same way as the original amount.
            this.CurrentContractAmount = this.Adjustments != null && this.Adjustments.Count > 0 ?
                                              this.Adjustments.OrderByDescending(adjust => adjust.EntryDate).First().AdjustedFeeTotal :
                                         this.Accounts != null && Accounts.Count > 0 ?
                                              this.Accounts[0].ContractGroupAmount : new Money();

            // Populate the adjustment combo box
            this.cboAdjustments.ItemsSource = activeAdjustments;
        }

        /// <summary>
        /// Called when the async call to query the treatment fee total history
        /// for the contract has returned. The result of that call is passed
        /// to this method as the returnArgs parameter.
        /// </summary>
        /// <param name="sender">Source of the returned asynchronous method.</param>
        /// <param name="returnArgs">The ReturnEventArgs instance containing the event data.</param>
        private void OnTreatmentFeeHistoryReturned(object sender, AsyncInvokeEventArgs<List<TreatmentFeeTotalAdjustmentDetail>> returnArgs)
        {
            // Set even when the call failed, so LoadData will not retry until Accounts changes or
            // ClearData runs.
            this._isDataLoaded = true;
            this.IsLoadingData = false;

            if (returnArgs.ErrorOccurred)
            {
                var ex = returnArgs.InvokeException;

                ExceptionManager.HandleClientException(ex, true, true);
            }

            // After an error the value may be null; OnDataChanged treats null as no history.
            this.Adjustments = returnArgs.Value;
            this.OnDataChanged();
        }

        /// <summary>
        /// Gets called whenever the selected adjustment is changed.
        /// Applies the adjustment's default amount and moves focus to the amount box.
        /// </summary>
        /// <param name="sender">Source of the selection change.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void SelectedAdjustment_Changed(object sender, SelectionChangedEventArgs e)
        {
            var selectedAdjustment = this.cboAdjustments.SelectedItem as TreatmentFeeTotalAdjustment;

            if (selectedAdjustment == null)
                return;

            // Picking a type pre-fills its default amount and moves focus to the amount box so it
            // can be edited and confirmed with Return.
            this.AdjustmentAmount = selectedAdjustment.DefaultAmount;
            this.txtAdjustmentAmount.Focus();
        }

        /// <summary>
        /// Clears any loaded information from the fee editor
        /// </summary>
        internal void ClearData()
        {
            this.OriginalContractAmount = new Money();
            this.CurrentContractAmount = new Money();
            this.ContractCreationDate = DateTime.Today;
            this.Adjustments = null;
            this.cboAdjustments.ItemsSource = null;
            this.AdjustmentAmount = new Money();

            // Forces the next LoadData to query the server again.
            this._isDataLoaded = false;
        }

        /// <summary>
        /// Loads the fee total adjustment history in a separate thread
        /// </summary>
        internal void LoadData()
        {
            //Prevent multiple invokes for same data
            if (this.IsLoadingData || Accounts == null || Accounts.Count == 0 || this._isDataLoaded == true)
                return;

            // The old history is cleared before the call, so a stale list is never shown next to
            // new accounts.
            this.Adjustments = null;

            this.IsLoadingData = true;

            // The id is copied to a local so the async lambda does not read the dependency
            // property off the UI thread.
            int contractGroupId = Accounts[0].ContractGroupId;
            CommManager<IFinancial>.InvokeAsync<List<TreatmentFeeTotalAdjustmentDetail>>(
                commName: "Financial",
                method: client => client.GetHistoryForTreatmentFeeTotal(contractGroupId),
                clientMethod: this.OnTreatmentFeeHistoryReturned,
                dispatcher: this.Dispatcher,
                log: ".GetHistoryForTreatmentFeeTotal()"
            );
        }

        /// <summary>
        /// Saves all new or changed adjustments.
        /// </summary>
        internal void Save()
        {
            if (this.Adjustments == null) return;

            // Only entries whose tracker state is not Unchanged are sent, for example adjustments
            // added in this session.
            var adjustmentsToSave = this.Adjustments.FindAll(adjust =>
                adjust.ChangeTracker.State != ObjectState.Unchanged);

            if (adjustmentsToSave.Count == 0) return;
           
            // This is a synchronous call; the states below are reset only after it returns.
            CommManager<IFinancial>.Invoke(
                commName: "Financial",
                method: client => client.SaveTreatmentFeeTotalAdjustmentDetails(adjustmentsToSave),
                log: ".SaveTreatmentFeeTotalAdjustments(adjustmentsToSave)"
            );

            // Marking entries as Unchanged keeps a later Save from sending them again.
            adjustmentsToSave.ForEach(adjust => adjust.ChangeTracker.State = ObjectState.Unchanged);
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the collection of ledger account objects that make up all existing contracts
        /// </summary>
        public List<LedgerAccount> Accounts
        {
            get { return (List<LedgerAccount>)this.GetValue(TotalContractFeeEditor.AccountsProperty); }
            set { this.SetValue(TotalContractFeeEditor.AccountsProperty, value); }
        }

        /// <summary>
        /// The static callback forwards to the virtual instance handler so that derived classes can
        /// override it.
        /// </summary>
        private static void OnAccountsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TotalContractFeeEditor)d).OnAccountsChanged(e);
        }

        /// <summary>
        /// Gets or sets the contract(s)' prior fee total
        /// </summary>
        public Money OriginalContractAmount
        {
            get { return (Money)this.GetValue(TotalContractFeeEditor.OriginalContractAmountProperty); }
            set { this.SetValue(TotalContractFeeEditor.OriginalContractAmountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the list of adjustment objects
        /// </summary>
        public List<TreatmentFeeTotalAdjustmentDetail> Adjustments
        {
            get { return (List<TreatmentFeeTotalAdjustmentDetail>)this.GetValue(TotalContractFeeEditor.AdjustmentsProperty); }
            set { this.SetValue(TotalContractFeeEditor.AdjustmentsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the contract(s)' creation date
        /// </summary>
        public DateTime ContractCreationDate
        {
            get { return (DateTime)this.GetValue(TotalContractFeeEditor.ContractCreationDateProperty); }
            set { this.SetValue(TotalContractFeeEditor.ContractCreationDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current adjusted treatment fee total
        /// </summary>
        public Money CurrentContractAmount
        {
            get { return (Money)this.GetValue(TotalContractFeeEditor.CurrentContractAmountProperty); }
            set { this.SetValue(TotalContractFeeEditor.CurrentContractAmountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the flag that indicates whether this editor is currently 
        /// loading data for display
        /// </summary>
        public bool IsLoadingData
        {
            get { return (bool)this.GetValue(TotalContractFeeEditor.IsLoadingDataProperty); }
            set { this.SetValue(TotalContractFeeEditor.IsLoadingDataProperty, value); }
        }

        /// <summary>
        /// The static callback forwards to the virtual instance handler so that derived classes can
        /// override it.
        /// </summary>
        private static void OnIsLoadingDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TotalContractFeeEditor)d).OnIsLoadingDataChanged(e);
        }

        /// <summary>
        /// Gets or sets the adjustment amount to be applied
        /// </summary>
        public Money AdjustmentAmount
        {
            get { return (Money)this.GetValue(TotalContractFeeEditor.AdjustmentAmountProperty); }
            set { this.SetValue(TotalContractFeeEditor.AdjustmentAmountProperty, value); }
        }

        #endregion
    }
}
