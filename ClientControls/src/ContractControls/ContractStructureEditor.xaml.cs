/*
 * A WPF editor for a group of ledger-account contracts. It passes one Contracts list to several
 * tab editors and guards a class-level save command. When Contracts is replaced, it moves
 * PropertyChanged subscriptions to the new list, rebuilds a snapshot of cloned contracts in the
 * read-only OriginalContracts property, and passes the list to the editors again. Saving first
 * asks CanSaveContract whether it may run, then asks for an edit reason and sends new and changed
 * contracts to the server. Cancel copies values back from the snapshot and then raises the
 * bubbling Close event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.DataTypes.DataClasses;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.Enumerations;

using System.ComponentModel;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
	/// <summary>
	/// Interaction logic for ContractStructureEditor.xaml
	/// </summary>
	public partial class ContractStructureEditor : OurBaseUserControl
	{
		#region Fields (4)

		private static RoutedCommand _SaveContractCommand;
		public static readonly DependencyProperty OriginalContractsProperty;
		/// <summary>
		/// Only SetOriginalContracts uses this key, so other code can read OriginalContracts but
		/// cannot set it.
		/// </summary>
		private static readonly DependencyPropertyKey OriginalContractsPropertyKey;
		public static readonly DependencyProperty StatusMessageProperty;

		#endregion Fields

		#region Dependency Properties (3)

		/// <summary>
		/// Assigning a new list runs OnContractsChanged, which moves subscriptions, resets the
		/// snapshot and passes the list to the editors again.
		/// </summary>
		public static readonly DependencyProperty ContractsProperty = DependencyProperty.Register(
			"Contracts", typeof(List<LedgerAccount>), typeof(ContractStructureEditor), new FrameworkPropertyMetadata((List<LedgerAccount>)null, new PropertyChangedCallback(OnContractsChanged))
		);

		/// <summary>
		/// Raised with wasCancelled false after a save and true after cancel, carrying
		/// ContractStructureEditorEventArgs.
		/// </summary>
		public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ContractStructureEditor));

		/// <summary>
		/// A change here only runs SetDataSource again, which passes the contract on to the fee
		/// editor.
		/// </summary>
		public static readonly DependencyProperty SelectedContractProperty = DependencyProperty.Register(
			"SelectedContract", typeof(LedgerAccount), typeof(ContractStructureEditor), new FrameworkPropertyMetadata((LedgerAccount)null, new PropertyChangedCallback(OnSelectedContractChanged))
		);

		#endregion Dependency Properties

		#region Properties (5)

		public string StatusMessage
		{
			get { return (string)GetValue(StatusMessageProperty); }
			set { SetValue(StatusMessageProperty, value); }
		}

		/// <summary>
		/// Clones of contracts as they were when first seen with a positive ID and loaded
		/// transactions. This is the baseline for RevertContracts and for the change checks in
		/// SaveContracts.
		/// </summary>
		public List<LedgerAccount> OriginalContracts
		{
			get { return (List<LedgerAccount>)GetValue(OriginalContractsProperty); }
		}

		public List<LedgerAccount> Contracts
		{
			get { return (List<LedgerAccount>)GetValue(ContractsProperty); }
			set { SetValue(ContractsProperty, value); }
		}

		public LedgerAccount SelectedContract
		{
			get { return (LedgerAccount)GetValue(SelectedContractProperty); }
			set { SetValue(SelectedContractProperty, value); }
		}

		public static RoutedCommand SaveContractCommand
		{
			get { return _SaveContractCommand; }
		}

		#endregion Properties

		#region Constructors (3)

		static ContractStructureEditor()
		{
			StatusMessageProperty = DependencyProperty.Register(
				"StatusMessage", typeof(string), typeof(ContractStructureEditor), new FrameworkPropertyMetadata(string.Empty)
			);

			OriginalContractsPropertyKey = DependencyProperty.RegisterReadOnly("OriginalContracts", typeof(List<LedgerAccount>), typeof(ContractStructureEditor), new FrameworkPropertyMetadata((List<LedgerAccount>)null));
			OriginalContractsProperty = OriginalContractsPropertyKey.DependencyProperty;

			_SaveContractCommand = null;
			_SaveContractCommand = new RoutedCommand("SaveContract", typeof(ContractStructureEditor));
			// A class command binding applies to every instance. The static handlers cast the
			// target back to the editor before calling instance code.
			CommandManager.RegisterClassCommandBinding(typeof(ContractStructureEditor),
				new CommandBinding(SaveContractCommand, OnExecuteSaveContractCommand, OnQuerySaveContractCommand));
		}

		public ContractStructureEditor()
		{
			this.InitializeComponent();
		}

		#endregion Constructors

		#region Methods (35)

		// Public Methods (5) 

		public override void Cleanup()
		{
			// Setting Contracts to null first runs OnContractsChanged. That unhooks
			// PropertyChanged from the old list and clears the snapshot and the editors before the
			// child controls clean up.
			Contracts = null;
			base.Cleanup();
			allocationControl.Cleanup();
			feeEditor.Cleanup();
			SelectedContract = null;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

		protected virtual void OnContractsChanged(DependencyPropertyChangedEventArgs e)
		{
			// Subscribe the new list and unsubscribe the old one, so edits to replaced contracts
			// no longer rebuild the snapshot.
			if (e.NewValue != null)
				foreach (var con in e.NewValue as List<LedgerAccount>)
					con.PropertyChanged += Contract_PropertyChanged;

			if (e.OldValue != null)
				foreach (var con in e.OldValue as List<LedgerAccount>)
					con.PropertyChanged -= Contract_PropertyChanged;

			// The snapshot is emptied first, so CreateOriginalContracts clones only from the new
			// list. Otherwise old clones with matching IDs would stay and become the baseline.
			SetOriginalContracts(new List<LedgerAccount>());
			CreateOriginalContracts();
			allocationControl.ClearLog();

			SetDataSource();
			// The open-ended fee button shows only when at least one contract's group allows
			// open-end fees.
			btnOpenEndedFee.Visibility = Contracts == null || !Contracts.Any(contract => contract.ContractGroupAllowOpenEndFees)
															 ? Visibility.Collapsed : Visibility.Visible;
		}

		protected virtual void OnIsContractAllocatedChanged(DependencyPropertyChangedEventArgs e) { }

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			// Checked again on every render: the treatment fee button is enabled only with full
			// access.
			btnChangeTreatmentFee.IsEnabled = SecurityModel.ChangeTreatmentFee == EdgeSecurityMode.FullAccess;

			// If no tab toggle is checked, the allocation tab becomes the default.
			if (btnAllocation.IsChecked != true && btnFees.IsChecked != true && btnSummary.IsChecked != true)
					btnAllocation.IsChecked = true;
		}

		protected virtual void OnSaveContractCommandExecute(object target, ExecutedRoutedEventArgs args)
		{
			if (Contracts == null || Contracts.Count == 0)
				return;

			// This runs before the reason dialog, so an invalid amount stops the save without
			// asking for a reason. A null OpenEndAmount gives a default Money whose amount is not
			// above 0, so it is rejected.
			if (Contracts.Any(contract => contract.IsOpenEndedContract && contract.OpenEndAmount.GetValueOrDefault().Amount <= 0))
			{
				MessageBox.Show("Invalid charge amount on open-ended contract.", "Cannot save", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			ContractStructureEditReasonWindow reasonWindow = new ContractStructureEditReasonWindow();
			// Null or false means the dialog was closed without confirming, and both stop the
			// save.
			bool? update = reasonWindow.ShowDialog();
			if (!update.HasValue || !update.Value)
				return;

			SaveContracts(reasonWindow.EditReason);

			totalFeeEditor.Save();

			allocationControl.ClearLog();
		}

		protected virtual void OnSelectedContractChanged(DependencyPropertyChangedEventArgs e)
		{
			SetDataSource();
		}

		// Private Methods (30) 

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// The revert runs before Close is raised, so listeners already see the restored
			// values.
			RevertContracts();
			RaiseCloseEvent(this, true);
			allocationControl.ClearLog();
			totalFeeEditor.ClearData();
			btnAllocation.IsChecked = true;
		}

		/// <summary>
		/// Runs on each CanExecute query. Besides the result, it sets StatusMessage to explain why
		/// saving is off, or clears it when saving is allowed.
		/// </summary>
		private bool CanSaveContract()
		{
			if (Contracts == null || Contracts.Count == 0)
				return false;

			Money curFeeAlloc = new Money();
			// The first contract's group amount is taken as the group total.
			Money amount = Contracts[0].ContractGroupAmount;
			foreach (LedgerAccount contract in Contracts)
			{
				if (contract.UnallocatedContractAmount.Amount != 0)
				{
					StatusMessage = "Not all contract fees are allocated";
					return false;
				}
				// Example: with a group amount of 1000 and allocations of 600 and 400, none
				// unallocated, the sum is 1000 and matches. Allocations of 600 and 300 sum to 900,
				// so the status names 1000 and the method returns false.
				curFeeAlloc += contract.AllocatedAmount;
			}

			if (curFeeAlloc != amount)
			{
				StatusMessage = String.Format("The contract amounts do not match the total fee: {0}", amount);
				return false;
			}

			List<LedgerAccount> openEndedContracts = Contracts.FindAll(contract => contract.IsOpenEndedContract);
			if (openEndedContracts.Count > 0)
			{
				// The next charge date must be set and fall today or later. Comparing the Date
				// part lets a time earlier today still pass.
				if (openEndedContracts.Any(contract => contract.OpenEndNextDate == null ||
																							contract.OpenEndNextDate.Value.Date < DateTime.Today))
				{
					StatusMessage = String.Format("Invalid next charge date on an open-ended contract.", amount);
					return false;
				}

				// This is reached only when every open-ended contract has a next date, so
				// OpenEndNextDate.Value always has a value here. A final date equal to the next
				// date is accepted.
				if (openEndedContracts.Any(contract => contract.OpenEndFinalDate != null &&
																							contract.OpenEndFinalDate.Value < contract.OpenEndNextDate.Value))
				{
					StatusMessage = String.Format("Final charge date prior to next charge date.", amount);
					return false;
				}
			}

			StatusMessage = String.Empty;
			return true;
		}

		private void Contract_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to Transactions matters. Once a contract's transactions load, it can
			// receive a snapshot.
			if (e.PropertyName != "Transactions")
				return;
			CreateOriginalContracts();
			SetDataSource();

			feeEditor.UpdateActions();
		}

		private void CreateOriginalContracts()
		{
			if (Contracts == null)
			{
				SetOriginalContracts(new List<LedgerAccount>());
				return;
			}

			// Clones are added only for contracts with a positive ID, loaded transactions and no
			// existing clone. Existing clones are kept, so repeated calls never overwrite the
			// baseline with edited values.
			List<LedgerAccount> originalContracts = new List<LedgerAccount>();
			if (OriginalContracts != null)
				originalContracts.AddRange(OriginalContracts);

			Contracts.ForEach(contract =>
				{
					if (contract.ContractId > 0 && contract.Transactions != null &&
						originalContracts.Find(con => con.ContractId == contract.ContractId) == null)
					{
						originalContracts.Add(contract.CloneAccount());
					}
				});
			// A new list object is stored each time rather than the old one being changed.
			SetOriginalContracts(originalContracts);
		}

		/// <summary>
		/// Uses reflection to copy every writable public property except Transactions from the
		/// snapshot onto the live contract. The contract then restores its own charges. Contracts
		/// with no snapshot, such as new ones, are left unchanged.
		/// </summary>
		private void RevertContracts()
		{
			if (Contracts == null || OriginalContracts == null)
				return;

			Contracts.ForEach(contract =>
			{
				LedgerAccount original = OriginalContracts.Find(con => con.ContractId == contract.ContractId);
				if (original == null)
					return;

				PropertyInfo[] pInfos = typeof(LedgerAccount).GetProperties();
				foreach (PropertyInfo info in pInfos)
				{
					if (info.CanWrite && info.Name != "Transactions")
						info.SetValue(contract, info.GetValue(original, null), null);
				}

				contract.RevertContractChargesToOriginal();
			});
		}

		private void SaveContract(LedgerAccount contract)
		{
			if (contract == null)
				return;

			// Sends one contract through the "Financial" service channel.
			CommManager<IFinancial>.Invoke("Financial",
				client => client.SaveContract(contract)
				);
		}

		/// <summary>
		/// New contracts (ContractId &lt; 1) are always sent. Existing ones are sent if they have
		/// no snapshot or if something differs from it: allocated or total amount, charge count,
		/// deleted-charge count, or any open-ended field. Each existing contract carries the edit
		/// reason, whether it is sent or not.
		/// </summary>
		private void SaveContracts(string editReason)
		{
			if (Contracts == null || Contracts.Count == 0)
				return;

			if (Contracts.Any(contract => contract.IsOpenEndedContract && contract.OpenEndAmount.GetValueOrDefault().Amount <= 0))
			{
				MessageBox.Show("Invalid charge amount on open-ended contract.", "Cannot save", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			// New contracts are sent first, before any edit reason is assigned.
			List<LedgerAccount> newContracts = Contracts.FindAll(contract => contract.ContractId < 1);
			newContracts.ForEach(contract => SaveContract(contract));

			// Determine what contracts need to be updated on the server
			List<LedgerAccount> saveContracts = Contracts.FindAll(contract => contract.ContractId > 0);
			saveContracts.ForEach(currentContract =>
				{
					currentContract.ContractStructureUpdateReason = editReason;
					LedgerAccount originalContract =
						OriginalContracts.Find(contract => contract.ContractId == currentContract.ContractId);
					// The first difference found sends the contract. The return then leaves this
					// lambda only, and the loop moves on to the next contract.
					if (originalContract == null ||
						originalContract.AllocatedAmount != currentContract.AllocatedAmount ||
						originalContract.TotalAmount != currentContract.TotalAmount)
					{
						SaveContract(currentContract);
						return;
					}

					int origChargeCount = originalContract.AllContractCharges.Count;
					int curChargeCount = currentContract.AllContractCharges.Count;
					if (origChargeCount != curChargeCount)
					{
						SaveContract(currentContract);
						return;
					}

					// Equal charge counts can still hide a change in which charges are flagged
					// IsDeleted, so those are counted separately. For example, 5 charges on each
					// side with 0 and 1 deleted still sends the contract.
					int origInvalidCharges = originalContract.AllContractCharges.FindAll(charge => charge.IsDeleted).Count;
					int curInvalidCharges = currentContract.AllContractCharges.FindAll(charge => charge.IsDeleted).Count;
					if (origInvalidCharges != curInvalidCharges)
					{
						SaveContract(currentContract);
						return;
					}

					if (originalContract.IsOpenEndedContract != currentContract.IsOpenEndedContract ||
						originalContract.OpenEndAmount != currentContract.OpenEndAmount ||
						originalContract.OpenEndChargeInterval != currentContract.OpenEndChargeInterval ||
						originalContract.OpenEndFinalDate != currentContract.OpenEndFinalDate ||
						originalContract.OpenEndNextDate != currentContract.OpenEndNextDate)
					{
						SaveContract(currentContract);
						return;
					}
				});

			// Close is raised as not cancelled even when no existing contract differed from its
			// snapshot.
			RaiseCloseEvent(false);
			btnAllocation.IsChecked = true;
		}

		/// <summary>
		/// Hands the contracts to the tab editors. The fee editor works on one contract: the selected
		/// one, or else the first.
		/// </summary>
		private void SetDataSource()
		{
			totalFeeEditor.Accounts = Contracts;
			allocationControl.Accounts = Contracts;
			// With no contracts, the allocation control gets an empty Money. Otherwise it gets the
			// first contract's group amount.
			allocationControl.ContractAmount = (Contracts == null || Contracts.Count == 0) ? new Money() : Contracts[0].ContractGroupAmount;
			feeEditor.Accounts = Contracts;
			feeEditor.SelectedContract = SelectedContract ?? (Contracts == null ? null : Contracts.FirstOrDefault());
			openEndFeeEditor.Accounts = Contracts;
			summaryContainer.Contracts = Contracts;
		}

		private static void OnContractsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContractStructureEditor)d).OnContractsChanged(e);
		}

		/// <summary>
		/// The only place that writes OriginalContracts.
		/// </summary>
		protected void SetOriginalContracts(List<LedgerAccount> value)
		{
			SetValue(OriginalContractsPropertyKey, value);
		}

		public event RoutedEventHandler Close
		{
			add { AddHandler(CloseEvent, value); }
			remove { RemoveHandler(CloseEvent, value); }
		}

		protected RoutedEventArgs RaiseCloseEvent(bool wasCancelled)
		{
			return RaiseCloseEvent(this, wasCancelled);
		}

		/// <summary>
		/// Lets other code raise Close on any element. A null target returns null and raises
		/// nothing.
		/// </summary>
		internal static RoutedEventArgs RaiseCloseEvent(DependencyObject target, bool wasCancelled)
		{
			if (target == null)
				return null;

			ContractStructureEditorEventArgs args = new ContractStructureEditorEventArgs();
			args.WasCancelled = wasCancelled;

			args.RoutedEvent = CloseEvent;
			RoutedEventHelper.RaiseEvent(target, args);
			return args;
		}

		private static void OnSelectedContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContractStructureEditor)d).OnSelectedContractChanged(e);
		}


		/// <summary>
		/// If the target is not an editor, CanExecute keeps its default of false.
		/// </summary>
		private static void OnQuerySaveContractCommand(object target, CanExecuteRoutedEventArgs args)
		{
			ContractStructureEditor editor = target as ContractStructureEditor;
			if (editor == null)
				return;

			args.CanExecute = editor.CanSaveContract();
		}

		private static void OnExecuteSaveContractCommand(object target, ExecutedRoutedEventArgs args)
		{
			ContractStructureEditor editor = target as ContractStructureEditor;
			if (editor == null)
				return;

			editor.OnSaveContractCommandExecute(target, args);
		}

		/// <summary>
		/// Checking the change-treatment-fee toggle reloads the total fee editor's data.
		/// </summary>
		private void ChangeTreatmentFee_Checked(object sender, RoutedEventArgs e)
		{
			totalFeeEditor.LoadData();
		}

		#endregion Methods
	}
}
