/*
 * Holds one contract's ledger account for data-contract serialization and UI binding. The private
 * _transactions list keeps every transaction, deleted ones included, while Transactions exposes a
 * cached view of the non-deleted ones, and the fee-category lists and totals are computed from one
 * of these two lists. Fee edits never change a stored amount in place: the old row is marked
 * deleted and a clone with a negative id is added, so RevertContractChargesToOriginal can undo the
 * edits. AddTransaction and ChangeContractTransactionAmount leave the cached and future views
 * stale until OnTransactionsChanged runs, either directly or when the handle from
 * BeginChangeTransactions is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.FinancialInterfaces;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.DataModel;
using System.ComponentModel;

namespace Dorvolor.DataTypes.DataClasses
{
	/// <summary>
	/// The serializer needs these types to read transactions and payment details.
	/// </summary>
	[KnownType(typeof(LedgerTransaction))]
	[DataContract]
	[KnownType(typeof(CreditCardDetail))]
	[KnownType(typeof(EftDetail))]
	public class LedgerAccount : INotifyPropertyChanged, IPatientContract
	{
		/// <summary>
		/// Cache of the non-deleted entries in _transactions, built on first read of Transactions
		/// and cleared by OnTransactionsChanged.
		/// </summary>
		private List<LedgerTransaction> _activeTransactions;
		private Money _allocatedAmount;
		private List<LedgerAccount> _clonedAccounts;
		private GenericDbItem _contractClass;
		[DataMember]
		private List<int> _contractClassIds;
		private bool _contractGroupAllowOpenEndFees;
		private Money _contractGroupAmount;
		private string _contractGroupName;
		private List<ContractSnapshot> _contractSnapshots;
		private List<LedgerTransaction> _futureContractFees;
		private bool _isInsurance;
		private bool _isOpenEndedContract;
		private GenericDbItem _lateFee;
		private Money? _openEndAmount;
		private Interval _openEndChargeInterval;
		private DateTime? _openEndFinalDate;
		private DateTime? _openEndNextDate;
		private string _patientName;
		private GenericDbItem _phase;
		private List<ContractProposal> _proposalHistory;
		private int? _statementDueDate;
		private Money _totalAmount;
		[DataMember]
		private List<LedgerTransaction> _transactions;
		public LedgerAccount()
		{
			// A DataContractSerializer does not run this constructor, so deserialized instances
			// take the interval from the serialized data instead.
			OpenEndChargeInterval = Interval.Monthly;
		}
		public string AccountHolderAndPhase
		{
			get { return string.Format("{0} ({1})", AccountHolderName, Phase); }
		}
		[DataMember]
		public string AccountHolderName { get; set; }
		public Money AdjustmentAmount
		{
			get
			{
				var adjustments = TreatmentFeeAdjustments;
				// An empty or missing list gives default(Money) rather than a sum over nothing.
				if (adjustments == null || adjustments.Count == 0) return default(Money);
				return adjustments.Sum(tran => tran.Amount.Amount);
			}
		}

		public List<LedgerTransaction> AllContractCharges
		{
			get
			{
				if (_transactions == null) return new List<LedgerTransaction>();
				// Reads the raw field, so deleted charges are included, unlike ContractCharges.
				return _transactions.FindAll(tran => tran.Type == TransactionType.ContractCharge || tran.Type == TransactionType.ContractAdjustment);
			}
		}
		[DataMember]
		public Money AllocatedAmount
		{
			get { return _allocatedAmount; }
			set
			{
				if (_allocatedAmount == value) return;

				_allocatedAmount = value;
				RaisePropertyChanged("AllocatedAmount");
				// UnallocatedContractAmount depends on this value, so bound views of it are
				// refreshed as well.
				RaisePropertyChanged("UnallocatedContractAmount");
			}
		}

		[DataMember]
		public Money AmountDue { get; set; }
		[DataMember]
		public Money AmountDue31To60Days { get; set; }  
		[DataMember]
		public Money AmountDue61To90Days { get; set; }  
		[DataMember]
		public Money AmountDueLessThan30Days { get; set; }  
		[DataMember]
		public Money AmountDuePast90Days { get; set; }  
		[DataMember]
		public Money Balance { get; set; }
		public string BillingName
		{
			get
			{
				return IsInsurance
					? string.Format("{0} - {1}", InsuranceCompanyName, AccountHolderName)
					: AccountHolderName;
			}
		}
		[DataMember]
		public bool CanBeDeleted { get; set; }
		
		public List<LedgerTransaction> ContractCharges
		{
			get
			{
				if (Transactions == null) return new List<LedgerTransaction>();
				// Uses the active view, so rows marked deleted are left out.
				var charges =  Transactions.FindAll(tran => tran.Type == TransactionType.ContractCharge || tran.Type == TransactionType.ContractAdjustment);
				return charges;
			}
		}
		[DataMember]
		public bool ContractChargesPreviouslyExist { get; set; }
		
		[Obsolete("Replaced by ContractClassIds on 8/19/2014")]
		public GenericDbItem ContractClass
		{
			get { return _contractClass; }
			set
			{
				_contractClass = value;
				RaisePropertyChanged("ContractClass");
			}
		}
		[Obsolete("Replaced by ContractClassIds on 8/19/2014")]
		public int ContractClassId
		{
			get { return ContractClass != null ? ContractClass.Id : 0; }
			// An id of 0 means no class and clears the reference; any other id wraps a stub item
			// that carries only that id.
			set { ContractClass = value == 0 ? null : new GenericDbItem { Id = value }; }
		}
		public List<int> ContractClassIds
		{
			get { return _contractClassIds ?? (_contractClassIds = new List<int>()); }
		}
		public Money ContractFeeAmount
		{
			get
			{
				if (Transactions == null) return default(Money);

				return Transactions.Sum(tran =>
				{
					// Offset rows count here because only the Adjustment type is excluded. For
					// example, a 4000 period fee, a -300 adjustment and a +300 offset give 4300.
					if (tran.ContractFeeType != null && tran.ContractFeeType.Value != TreatmentFeeType.Adjustment && !tran.IsDeleted) return tran.Amount.Amount;
					return 0;
				});
			}
		}
		[DataMember]
		public bool ContractGroupAllowOpenEndFees
		{
			get { return _contractGroupAllowOpenEndFees; }
			set
			{
				_contractGroupAllowOpenEndFees = value;
				RaisePropertyChanged("ContractGroupAllowOpenEndFees");
			}
		}
		[DataMember]
		public Money ContractGroupAmount
		{
			get { return _contractGroupAmount; }
			set
			{
				_contractGroupAmount = value;
				RaisePropertyChanged("ContractGroupAmount");
			}
		}
		public Money ContractGroupBalance { get; set; }
		[DataMember]
		public int ContractGroupId { get; set; }
		[DataMember]
		public string ContractGroupName
		{
			get { return _contractGroupName; }
			set
			{
				_contractGroupName = value;
				RaisePropertyChanged("ContractGroupName");
			}
		}
		[DataMember]
		public int ContractId { get; set; }
		public List<ContractSnapshot> ContractSnapshots
		{
			get { return _contractSnapshots; }
			set
			{
				_contractSnapshots = value;
				RaisePropertyChanged("ContractSnapshots");
			}
		}
		[DataMember]
		public string ContractStructureUpdateReason { get; set; }
		[DataMember]
		public int DaysPastDue { get; set; }
		[DataMember]
		public DateTime EntryDate { get; set; }
		[DataMember]
		public string EntryOperatorAbbr { get; set; }
		public LedgerTransaction FirstContractFee
		{
			get
			{
				if (Transactions == null || Transactions.Count == 0) return null;

				// Adjustments and their offsets are skipped. Ordering uses only the calendar day,
				// and the stable sort keeps list order for fees that fall on the same day.
				var fee = Transactions.Where(tran => tran.ContractFeeType != null && tran.ContractFeeType.Value != TreatmentFeeType.Adjustment && tran.ContractFeeType.Value != TreatmentFeeType.AdjustmentOffset)
					.OrderBy(tran => tran.Date.Date)
					.FirstOrDefault();

				return fee;
			}
		}
		[DataMember]
		public List<LedgerTransaction> FutureContractFees
		{
			// A missing list reads as a new empty list each time, so callers never get null, but
			// anything added to that empty list is lost.
			get { return _futureContractFees ?? new List<LedgerTransaction>(); }
			private set
			{
				_futureContractFees = value == null
					? new List<LedgerTransaction>()
					: value;
				// Every Future* list is filtered from this one, so all of them are announced
				// whenever it is replaced.
				RaisePropertyChanged("FutureInitialFees");
				RaisePropertyChanged("FutureTreatmentFeeAdjustments");
				RaisePropertyChanged("FuturePeriodFees");
				RaisePropertyChanged("FutureRetentionFees");
				RaisePropertyChanged("FutureContractFees");
			}
		}
		public List<LedgerTransaction> FutureInitialFees
		{
			get
			{
				if (FutureContractFees == null) return new List<LedgerTransaction>();

				var fees = FutureContractFees.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.InitialFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		public List<LedgerTransaction> FuturePeriodFees
		{
			get
			{
				if (FutureContractFees == null) return new List<LedgerTransaction>();

				var fees = FutureContractFees.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.PeriodFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		public List<LedgerTransaction> FutureRetentionFees
		{
			get
			{
				if (FutureContractFees == null) return new List<LedgerTransaction>();

				var fees = FutureContractFees.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.RetentionFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		public List<LedgerTransaction> FutureTreatmentFeeAdjustments
		{
			get
			{
				if (FutureContractFees == null) return new List<LedgerTransaction>();

				return FutureContractFees.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.Adjustment)
					?? new List<LedgerTransaction>();
			}
		}
		public Money InitialFeeAmount
		{
			get
			{
				var initialFees = InitialFees;
				if (initialFees == null || initialFees.Count == 0) return default(Money);
				return initialFees.Sum(tran => tran.Amount.Amount);
			}
		}
		public List<LedgerTransaction> InitialFees
		{
			get
			{
				if (Transactions == null) return new List<LedgerTransaction>();

				var fees = Transactions.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.InitialFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		[DataMember]
		public string InsuranceCompanyName { get; set; }
		[DataMember]
		public int InsuranceDetailId { get; set; }
		[DataMember]
		public int InsuranceId { get; set; }
		public bool IsActive
		{
			// An account counts as active whenever its group balance is non-zero, whether that
			// balance is positive or negative.
			get { return ContractGroupBalance != (Money)0m; }
		}
		[DataMember]
		public bool IsInsurance
		{
			get { return _isInsurance; }
			set
			{
				_isInsurance = value;
				RaisePropertyChanged("IsInsurance");
			}
		}
		[DataMember]
		public bool IsOpenEndedContract
		{
			get { return _isOpenEndedContract; }
			set
			{
				_isOpenEndedContract = value; 
				RaisePropertyChanged("IsOpenEndedContract");
			}
		}
		[DataMember]
		public bool IsOrthoBancContract { get; set; }
		[DataMember]
		public bool IsTemporary { get; set; }
		public LedgerTransaction LastContractFee
		{
			get
			{
				if (Transactions == null || Transactions.Count == 0) return null;

				// Same filter as FirstContractFee, with the order reversed. Among fees on the same
				// latest day, the first one in list order wins.
				var fee = Transactions.Where(tran => tran.ContractFeeType != null && tran.ContractFeeType.Value != TreatmentFeeType.Adjustment && tran.ContractFeeType.Value != TreatmentFeeType.AdjustmentOffset)
					.OrderByDescending(tran => tran.Date.Date)
					.FirstOrDefault();

				return fee;
			}
		}
		[DataMember]
		public int LastPaymentAccount { get; set; }
		[DataMember]
		public GenericDbItem LateFee
		{
			get { return _lateFee; }
			set
			{
				_lateFee = value;
				RaisePropertyChanged("LateFee");
			}
		}
		public int LateFeeId
		{
			get { return LateFee != null ? LateFee.Id : 0; }
			// 0 maps to no late fee; any other id becomes a stub item with only that id set.
			set { LateFee = value == 0 ? null : new GenericDbItem { Id = value }; }
		}
		[DataMember]
		public int OfficeId { get; set; }
		[DataMember]
		public Money? OpenEndAmount
		{
			get { return _openEndAmount; }
			set
			{
				_openEndAmount = value;
				RaisePropertyChanged("OpenEndAmount");
			}
		}
		[DataMember]
		public Interval OpenEndChargeInterval
		{
			get { return _openEndChargeInterval; }
			set
			{
				_openEndChargeInterval = value;
				RaisePropertyChanged("OpenEndChargeInterval");
			}
		}
		[DataMember]
		public DateTime? OpenEndFinalDate
		{
			get { return _openEndFinalDate; }
			set
			{
				_openEndFinalDate = value;
				RaisePropertyChanged("OpenEndFinalDate");
			}
		}
		[DataMember]
		public DateTime? OpenEndNextDate
		{
			get { return _openEndNextDate; }
			set
			{
				_openEndNextDate = value;
				RaisePropertyChanged("OpenEndNextDate");
			}
		}
		public Money OriginalContractFeeTotal
		{
			get
			{
				return _transactions == null
					? default(Money)
					: _transactions.Sum(tran =>
					{
						// Reads the raw list, so deleted originals still count, while unsaved
						// clones, which have ids below 1, and adjustments are left out. This gives
						// the fee total as it stood before any unsaved edit, for example 5000 even
						// after a 5000 fee was changed to 5200.
						if (tran.ContractFeeType == null || tran.ContractFeeType.Value == TreatmentFeeType.Adjustment ||
							tran.TransactionId <= 0)
							return 0;
						return tran.Amount.Amount;
					});
			}
		}
		[DataMember]
		public int OrthodontistId { get; set; }
		[DataMember]
		public int ParentContractId { get; set; }
		[DataMember]
		public int PatientId { get; set; }
		[DataMember]
		public string PatientName
		{
			get { return _patientName; }
			set
			{
				_patientName = value;
				RaisePropertyChanged("PatientName");
			}
		}
		public Money PeriodFeeAmount
		{
			get
			{
				var periodFees = PeriodFees;
				if (periodFees == null || periodFees.Count == 0) return default(Money);
				return periodFees.Sum(tran => tran.Amount.Amount);
			}
		}
		public List<LedgerTransaction> PeriodFees
		{
			get
			{
				if (Transactions == null) return new List<LedgerTransaction>();

				var fees = Transactions.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.PeriodFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		[DataMember]
		public GenericDbItem Phase
		{
			get { return _phase; }
			set
			{
				_phase = value;
				// Keeps PhaseId in step with Phase, and a null Phase stores 0.
				PhaseId = value == null ? 0 : value.Id;
				RaisePropertyChanged("Phase");
				RaisePropertyChanged("PhaseId");
			}
		}
		[DataMember]
		public int PhaseId { get; set; }
		public string PhaseName
		{
			// Phase must be set before this is read.
			get { return Phase.Name; }
		}
		public List<ContractProposal> ProposalHistory
		{
			get { return _proposalHistory; }
			set
			{
				_proposalHistory = value;
				RaisePropertyChanged("ProposalHistory");
			}
		}
		[DataMember]
		public string RelationToPatient { get; set; }
		[DataMember]
		public int ResPartyInsuranceLinkId { get; set; }
		[DataMember]
		public string ResponsiblePartyFullName { get; set; }
		[DataMember]
		public int ResponsiblePartyId { get; set; }
		public Money RetentionFeeAmount
		{
			get
			{
				var retentionFees = RetentionFees;
				if (retentionFees == null || retentionFees.Count == 0) return default(Money);
				return retentionFees.Sum(tran => tran.Amount.Amount);
			}
		}
		public List<LedgerTransaction> RetentionFees
		{
			get
			{
				if (Transactions == null) return new List<LedgerTransaction>();

				var fees = Transactions.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.RetentionFee);
				return fees ?? new List<LedgerTransaction>();
			}
		}
		[DataMember]
		public int? StatementDueDate
		{
			get { return _statementDueDate; }
			set
			{
				_statementDueDate = value;
				RaisePropertyChanged("StatementDueDate");
			}
		}
		public List<ContractTimeLineItem> TimeLineItems { get; set; }
		[DataMember]
		public Money TotalAmount
		{
			get { return _totalAmount; }
			set
			{
				// Negative amounts are silently ignored and leave the old total in place, and
				// setting an equal value raises no notification.
				if (value.Amount < 0 || _totalAmount == value) return;

				_totalAmount = value;
				RaisePropertyChanged("TotalAmount");
			}
		}

		public List<LedgerTransaction> Transactions
		{
			get
			{
				// The cache is built only once, so it reflects later edits only after
				// OnTransactionsChanged clears it. When _transactions is null this returns null,
				// not an empty list.
				if (_activeTransactions == null && _transactions != null)
				{
					_activeTransactions = _transactions.FindAll(tran => !tran.IsDeleted);
				}
				return _activeTransactions;
			}
			set
			{
				_transactions = value;
				// Assigning a new list clears the cache and raises every dependent notification.
				OnTransactionsChanged();
			}
		}
		public List<LedgerTransaction> TreatmentFeeAdjustments
		{
			get
			{
				return Transactions == null
					? new List<LedgerTransaction>()
					: (Transactions.FindAll(tran => tran.ContractFeeType == TreatmentFeeType.Adjustment) ?? new List<LedgerTransaction>());
			}
		}
		public Money UnallocatedContractAmount
		{
			// For example, 5000 allocated against 4200 in contract fees leaves 800 unallocated,
			// and the result is negative when the fees exceed the allocation.
			get { return AllocatedAmount - ContractFeeAmount; }
		}

		public event EventHandler<EventArgs> TransactionsChanged;

		public void AddTransaction(LedgerTransaction tran)
		{
			// The backing list is created even when tran is null, so a null argument still leaves
			// an empty list behind.
			if (_transactions == null) _transactions = new List<LedgerTransaction>();
			if (tran == null) return;
			// The added row is tagged with this account's ContractId. The cache is not cleared
			// here.
			tran.ContractId = ContractId;
			_transactions.Add(tran);
		}
		public IDisposable BeginChangeTransactions()
		{
			// Use this in a using block around several edits, so OnTransactionsChanged runs once
			// when the block ends instead of after every edit.
			var helper = new DeferHelper();
			helper.Disposed += TransactionDeferHelper_Disposed;
			return helper;
		}
		public void ChangeContractTransactionAmount(LedgerTransaction fee, Money amount)
		{
			// Only rows held in the raw list can be changed, and any other fee is ignored.
			if (_transactions == null || !_transactions.Contains(fee)) return;

			LedgerTransaction offsetFee, offsetClone;

			// The clone gets a fresh negative id, so RevertContractChargesToOriginal can remove it
			// later and restore the original row.
			var newFeeClone = CloneTransaction(fee);
			AddTransaction(newFeeClone);

			fee.IsDeleted = true;

			if (newFeeClone.ContractFeeType != null && newFeeClone.ContractFeeType.Value == TreatmentFeeType.Adjustment)
			{
				// The offset is looked up before the clone's amount changes, so it is matched
				// against the original adjustment amount.
				offsetFee = FindAdjustmentOffsetTransaction(fee);
				if (offsetFee != null)
				{
					offsetClone = CloneTransaction(offsetFee);
					offsetFee.IsDeleted = true;
					offsetClone.Amount += amount;
					AddTransaction(offsetClone);
				}
				// An adjustment and its offset move in opposite directions. For example, a -300
				// adjustment changed by 100 becomes -400, and its +300 offset becomes +400.
				newFeeClone.Amount -= amount;
			}
			else
			{
				newFeeClone.Amount = newFeeClone.Amount + amount;
			}			
		}
		public LedgerAccount CloneAccount()
		{
			var clone = new LedgerAccount();
			// After the property copy, the clone's transactions are replaced with new objects, so
			// edits on the clone do not reach this account's rows.
			clone = Globals.PropertyClone(this, clone);
			SetClonedTransactions(clone);
			return clone;
		}
		public LedgerTransaction CloneTransaction(LedgerTransaction tran)
		{
			var newTran = new LedgerTransaction();
			newTran = Globals.PropertyClone(tran, newTran);
			// The id is worked out from this account's list, which does not yet include newTran.
			// Two clones made without an AddTransaction in between therefore get the same id.
			newTran.TransactionId = GetNewTransactionId();
			return newTran;
		}
		public LedgerTransaction FindAdjustmentOffsetTransaction(LedgerTransaction adjustmentTransaction)
		{
			// Only rows typed as Adjustment can have an offset, so any other input returns null.
			if (adjustmentTransaction == null || adjustmentTransaction.ContractFeeType == null || adjustmentTransaction.ContractFeeType.Value != TreatmentFeeType.Adjustment) return null;

			// A match must be an offset of equal size and opposite sign whose description either
			// equals the adjustment's or differs from it only by an "offset for " prefix in either
			// direction, ignoring case. For example, "Courtesy" at -200 matches "Offset for
			// courtesy" at +200.
			var offsetFee = Transactions.FirstOrDefault(tran =>
				tran.ContractFeeType != null
					&& tran.ContractFeeType.Value == TreatmentFeeType.AdjustmentOffset
					&& tran.Amount.Amount == adjustmentTransaction.Amount.Amount * -1
					&& (
					    tran.Description == adjustmentTransaction.Description
					    || (string.Format("offset for {0}", tran.Description.ToLower()) == adjustmentTransaction.Description.ToLower())
					    || (string.Format("offset for {0}", adjustmentTransaction.Description.ToLower()) == tran.Description.ToLower())
					    )
				);
			return offsetFee;
		}

		public void OnTransactionsChanged()
		{
			// Clearing the cache first means the next read of Transactions rebuilds it from the
			// current raw list.
			_activeTransactions = null;
			if (_transactions != null)
			{
				// Future fees are non-deleted, fee-typed rows dated today or later. When
				// _transactions is null, the previous future list is left as it was.
				FutureContractFees = _transactions.FindAll(tran =>
					!tran.IsDeleted && tran.ContractFeeType != null && tran.Date.Date >= DateTime.Now.Date);
			}
			RaisePropertyChanged("InitialFees");
			RaisePropertyChanged("InitialFeeAmount");
			RaisePropertyChanged("TreatmentFeeAdjustments");
			RaisePropertyChanged("AdjustmentAmount");
			RaisePropertyChanged("PeriodFees");
			RaisePropertyChanged("PeriodFeeAmount");
			RaisePropertyChanged("RetentionFees");
			RaisePropertyChanged("RetentionFeeAmount");
			RaisePropertyChanged("ContractCharges");
			RaisePropertyChanged("AllContractCharges");
			RaisePropertyChanged("ContractFeeAmount");
			RaisePropertyChanged("UnallocatedContractAmount");
			RaisePropertyChanged("OriginalContractFeeTotal");
			RaisePropertyChanged("Transactions");
			RaisePropertyChanged("LastContractFee");
			RaisePropertyChanged("FirstContractFee");
			// Listeners to the event run after all property notifications have been raised.
			RaiseTransactionsChangedEvent();
		}
		public void RevertContractChargesToOriginal()
		{
			if (_transactions == null) return;
			// Unsaved clones, which have ids below 1, are removed, and every remaining fee row is
			// undeleted. Any fee that had been deleted for other reasons is undeleted too.
			_transactions.RemoveAll(tran => tran.ContractFeeType != null && tran.TransactionId < 1);
			var contractCharges = _transactions.FindAll(tran => tran.ContractFeeType != null);
			contractCharges.ForEach(tran => { tran.IsDeleted = false; });
			OnTransactionsChanged();
		}
		private int GetNewTransactionId()
		{
			//	Returns the next negative transaction id that this account does not already have
			var id = -1;
			// For example, with ids 5, 8 and -2 the result is -3, and with only positive ids it is
			// -1.
			if ((_transactions == null) || (_transactions.Count == 0)) return id;
			var minId = _transactions.Min(tran => tran.TransactionId);
			return Math.Min(id, minId - 1);
		}
		private void RaiseTransactionsChangedEvent()
		{
			if (TransactionsChanged != null) TransactionsChanged(this, new EventArgs());
		}
		private void SetClonedTransactions(LedgerAccount cloneAccount)
		{
			if (_transactions == null)
			{
				cloneAccount._transactions = null;
				return;
			}
			var clonedTransactions = new List<LedgerTransaction>();
			_transactions.ForEach(tran =>
			{
				var clonedTran = CloneTransaction(tran);
				// Every call to CloneTransaction in this loop returns the same id, so subtracting
				// the running count spreads them out. A base of -1 gives -1, -2, -3 and so on.
				clonedTran.TransactionId -= clonedTransactions.Count;
				clonedTransactions.Add(clonedTran);
			});
			// Uses the property setter so the clone's cache and future fees are reset and its
			// listeners are notified.
			cloneAccount.Transactions = clonedTransactions;
		}
		private void TransactionDeferHelper_Disposed(object sender, EventArgs e)
		{
			var helper = sender as DeferHelper;
			if (helper == null) return;
			// Unsubscribing first means each helper triggers the refresh only once.
			helper.Disposed -= TransactionDeferHelper_Disposed;
			OnTransactionsChanged();
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		protected void RaisePropertyChanged(string name)
		{
			// Each notification carries the property's name as a string, so a renamed property
			// needs its notification string updated to match.
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
