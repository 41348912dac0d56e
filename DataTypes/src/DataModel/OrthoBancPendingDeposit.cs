/*
 * Holds one pending deposit record together with the patient, responsible-party, contract and fee
 * details it can be matched against, and serializes it as a data contract with self-tracking
 * change state. Each property setter does nothing when the new value equals the stored one.
 * Otherwise it stores the value and calls OnPropertyChanged, which marks the shared
 * ObjectChangeTracker as Modified and raises PropertyChanged. Setters of key properties first
 * check the tracker and throw if tracking is on and the object is not in the Added state. After
 * deserialization, tracking is switched on, so key properties become fixed from then on unless the
 * tracker's state is Added. Several read-only properties near the end build display strings and
 * flags from the stored fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference makes the data contract serializer keep object identity, so one instance
    /// referenced twice in a graph comes back as one instance rather than two copies.
    /// </summary>
    [DataContract(IsReference = true)]
    public class OrthoBancPendingDeposit : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for a key property; once tracking is enabled it may only change while the
        /// tracker is in the Added state.
        /// </summary>
        private int _id;
        
        [DataMember]
        public int Id
        {
            get { return _id; }
            set	
			{
				// The equality test comes before the key guard, so assigning the current value
				// again never throws, even on a tracked, non-Added object.
				if (_id != value)
				{
					// For example, with tracking enabled and state Modified, setting Id from 5 to
					// 6 throws and leaves _id at 5. With tracking disabled, or in state Added, the
					// same assignment stores 6 and marks the object changed.
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_id = value;
					OnPropertyChanged("Id");
				}
			}
        }
        
        /// <summary>
        /// Not guarded as a key, so it can change at any time; the change marks the tracker
        /// Modified unless the object is Added or Deleted.
        /// </summary>
        private string _depositAccountNumber;
        
        [DataMember]
        public string DepositAccountNumber
        {
            get { return _depositAccountNumber; }
            set	
			{
				// String inequality compares by value with ordinal rules, so a different instance
				// with the same characters counts as no change. Going from null to an empty string
				// does count as a change.
				if (_depositAccountNumber != value)
				{
					_depositAccountNumber = value;
					OnPropertyChanged("DepositAccountNumber");
				}
			}
        }
        
        /// <summary>
        /// Key property: subject to the same tracked-state guard as Id.
        /// </summary>
        private decimal _depositAmount;
        
        [DataMember]
        public decimal DepositAmount
        {
            get { return _depositAmount; }
            set	
			{
				// Decimal equality ignores scale, so if 1.0 is stored, assigning 1.00 is treated
				// as no change and the stored scale stays 1.0.
				if (_depositAmount != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositAmount' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositAmount = value;
					OnPropertyChanged("DepositAmount");
				}
			}
        }
        
        /// <summary>
        /// Key property with the same guard, even though the value is a balance figure.
        /// </summary>
        private decimal _currentOrthoBancBalance;
        
        [DataMember]
        public decimal CurrentOrthoBancBalance
        {
            get { return _currentOrthoBancBalance; }
            set	
			{
				if (_currentOrthoBancBalance != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'CurrentOrthoBancBalance' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_currentOrthoBancBalance = value;
					OnPropertyChanged("CurrentOrthoBancBalance");
				}
			}
        }
        
        /// <summary>
        /// Key property; a null-to-value change also counts as a change and is guarded.
        /// </summary>
        private string _obRefNo;
        
        [DataMember]
        public string ObRefNo
        {
            get { return _obRefNo; }
            set	
			{
				if (_obRefNo != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'ObRefNo' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_obRefNo = value;
					OnPropertyChanged("ObRefNo");
				}
			}
        }
        
        private string _depositProvider;
        
        [DataMember]
        public string DepositProvider
        {
            get { return _depositProvider; }
            set	
			{
				if (_depositProvider != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositProvider' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositProvider = value;
					OnPropertyChanged("DepositProvider");
				}
			}
        }
        
        /// <summary>
        /// This and the next several deposit-side name and account fields are plain properties with
        /// no key guard.
        /// </summary>
        private string _depositPatientAccountNumber;
        
        [DataMember]
        public string DepositPatientAccountNumber
        {
            get { return _depositPatientAccountNumber; }
            set	
			{
				if (_depositPatientAccountNumber != value)
				{
					_depositPatientAccountNumber = value;
					OnPropertyChanged("DepositPatientAccountNumber");
				}
			}
        }
        
        private string _depositPatientFirstName;
        
        [DataMember]
        public string DepositPatientFirstName
        {
            get { return _depositPatientFirstName; }
            set	
			{
				if (_depositPatientFirstName != value)
				{
					_depositPatientFirstName = value;
					OnPropertyChanged("DepositPatientFirstName");
				}
			}
        }
        
        private string _depositPatientLastName;
        
        [DataMember]
        public string DepositPatientLastName
        {
            get { return _depositPatientLastName; }
            set	
			{
				if (_depositPatientLastName != value)
				{
					_depositPatientLastName = value;
					OnPropertyChanged("DepositPatientLastName");
				}
			}
        }
        
        private string _depositPaymentMethod;
        
        [DataMember]
        public string DepositPaymentMethod
        {
            get { return _depositPaymentMethod; }
            set	
			{
				if (_depositPaymentMethod != value)
				{
					_depositPaymentMethod = value;
					OnPropertyChanged("DepositPaymentMethod");
				}
			}
        }
        
        /// <summary>
        /// Key property, guarded like Id.
        /// </summary>
        private int _depositReferenceId;
        
        [DataMember]
        public int DepositReferenceId
        {
            get { return _depositReferenceId; }
            set	
			{
				if (_depositReferenceId != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositReferenceId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositReferenceId = value;
					OnPropertyChanged("DepositReferenceId");
				}
			}
        }
        
        /// <summary>
        /// Responsible-party fields from the deposit side are plain properties. Their first and
        /// last names feed OrtoBancResponsiblePartyFullName.
        /// </summary>
        private string _depositResPartyAccountNumber;
        
        [DataMember]
        public string DepositResPartyAccountNumber
        {
            get { return _depositResPartyAccountNumber; }
            set	
			{
				if (_depositResPartyAccountNumber != value)
				{
					_depositResPartyAccountNumber = value;
					OnPropertyChanged("DepositResPartyAccountNumber");
				}
			}
        }
        
        private string _depositResPartyFirstName;
        
        [DataMember]
        public string DepositResPartyFirstName
        {
            get { return _depositResPartyFirstName; }
            set	
			{
				if (_depositResPartyFirstName != value)
				{
					_depositResPartyFirstName = value;
					OnPropertyChanged("DepositResPartyFirstName");
				}
			}
        }
        
        private string _depositResPartyLastName;
        
        [DataMember]
        public string DepositResPartyLastName
        {
            get { return _depositResPartyLastName; }
            set	
			{
				if (_depositResPartyLastName != value)
				{
					_depositResPartyLastName = value;
					OnPropertyChanged("DepositResPartyLastName");
				}
			}
        }
        
        /// <summary>
        /// Key property, guarded like Id.
        /// </summary>
        private int _responsibleId;
        
        [DataMember]
        public int ResponsibleId
        {
            get { return _responsibleId; }
            set	
			{
				if (_responsibleId != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'ResponsibleId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_responsibleId = value;
					OnPropertyChanged("ResponsibleId");
				}
			}
        }
        
        /// <summary>
        /// Key property, guarded like Id.
        /// </summary>
        private DateTime _depositStatementDate;
        
        [DataMember]
        public DateTime DepositStatementDate
        {
            get { return _depositStatementDate; }
            set	
			{
				// DateTime equality compares ticks only, so a value with the same ticks but a
				// different Kind is treated as no change and the old Kind is kept.
				if (_depositStatementDate != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositStatementDate' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositStatementDate = value;
					OnPropertyChanged("DepositStatementDate");
				}
			}
        }
        
        /// <summary>
        /// Key property, guarded like Id.
        /// </summary>
        private DateTime _depositTransactionDate;
        
        [DataMember]
        public DateTime DepositTransactionDate
        {
            get { return _depositTransactionDate; }
            set	
			{
				if (_depositTransactionDate != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositTransactionDate' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositTransactionDate = value;
					OnPropertyChanged("DepositTransactionDate");
				}
			}
        }
        
        /// <summary>
        /// Key property stored as a raw int; TransactionType exposes it cast to the enumeration.
        /// </summary>
        private int _depositTransactionType;
        
        [DataMember]
        public int DepositTransactionType
        {
            get { return _depositTransactionType; }
            set	
			{
				if (_depositTransactionType != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositTransactionType' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositTransactionType = value;
					OnPropertyChanged("DepositTransactionType");
				}
			}
        }
        
        /// <summary>
        /// Nullable link fields from here on are plain properties. A null-to-null assignment is no
        /// change, while null to any number is a change.
        /// </summary>
        private int? _tranzactionId;
        
        [DataMember]
        public int? TranzactionId
        {
            get { return _tranzactionId; }
            set	
			{
				if (_tranzactionId != value)
				{
					_tranzactionId = value;
					OnPropertyChanged("TranzactionId");
				}
			}
        }
        
        private int? _linkId;
        
        [DataMember]
        public int? LinkId
        {
            get { return _linkId; }
            set	
			{
				if (_linkId != value)
				{
					_linkId = value;
					OnPropertyChanged("LinkId");
				}
			}
        }
        
        private int? _tranzactionAccountId;
        
        [DataMember]
        public int? TranzactionAccountId
        {
            get { return _tranzactionAccountId; }
            set	
			{
				if (_tranzactionAccountId != value)
				{
					_tranzactionAccountId = value;
					OnPropertyChanged("TranzactionAccountId");
				}
			}
        }
        
        /// <summary>
        /// Key property; also one of the three flags that IsLinked requires to be true.
        /// </summary>
        private bool _isPatientLinked;
        
        [DataMember]
        public bool IsPatientLinked
        {
            get { return _isPatientLinked; }
            set	
			{
				if (_isPatientLinked != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'IsPatientLinked' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_isPatientLinked = value;
					OnPropertyChanged("IsPatientLinked");
				}
			}
        }
        
        /// <summary>
        /// Key property; also required by IsLinked.
        /// </summary>
        private bool _isContractLinked;
        
        [DataMember]
        public bool IsContractLinked
        {
            get { return _isContractLinked; }
            set	
			{
				if (_isContractLinked != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'IsContractLinked' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_isContractLinked = value;
					OnPropertyChanged("IsContractLinked");
				}
			}
        }
        
        /// <summary>
        /// Phase, patient and status fields are plain properties. PhaseAbbreviation feeds
        /// ContractSummary.
        /// </summary>
        private int? _phaseId;
        
        [DataMember]
        public int? PhaseId
        {
            get { return _phaseId; }
            set	
			{
				if (_phaseId != value)
				{
					_phaseId = value;
					OnPropertyChanged("PhaseId");
				}
			}
        }
        
        private string _phaseAbbreviation;
        
        [DataMember]
        public string PhaseAbbreviation
        {
            get { return _phaseAbbreviation; }
            set	
			{
				if (_phaseAbbreviation != value)
				{
					_phaseAbbreviation = value;
					OnPropertyChanged("PhaseAbbreviation");
				}
			}
        }
        
        private int? _patientId;
        
        [DataMember]
        public int? PatientId
        {
            get { return _patientId; }
            set	
			{
				if (_patientId != value)
				{
					_patientId = value;
					OnPropertyChanged("PatientId");
				}
			}
        }
        
        private int? _statusId;
        
        [DataMember]
        public int? StatusId
        {
            get { return _statusId; }
            set	
			{
				if (_statusId != value)
				{
					_statusId = value;
					OnPropertyChanged("StatusId");
				}
			}
        }
        
        /// <summary>
        /// Plain property that feeds NameAndPrimaryCode, where null is shown as an empty string.
        /// </summary>
        private string _primaryCode;
        
        [DataMember]
        public string PrimaryCode
        {
            get { return _primaryCode; }
            set	
			{
				if (_primaryCode != value)
				{
					_primaryCode = value;
					OnPropertyChanged("PrimaryCode");
				}
			}
        }
        
        private string _patientTitle;
        
        [DataMember]
        public string PatientTitle
        {
            get { return _patientTitle; }
            set	
			{
				if (_patientTitle != value)
				{
					_patientTitle = value;
					OnPropertyChanged("PatientTitle");
				}
			}
        }
        
        private string _patientNickName;
        
        [DataMember]
        public string PatientNickName
        {
            get { return _patientNickName; }
            set	
			{
				if (_patientNickName != value)
				{
					_patientNickName = value;
					OnPropertyChanged("PatientNickName");
				}
			}
        }
        
        /// <summary>
        /// Patient detail fields below are plain properties with no key guard.
        /// </summary>
        private string _patientFirstName;
        
        [DataMember]
        public string PatientFirstName
        {
            get { return _patientFirstName; }
            set	
			{
				if (_patientFirstName != value)
				{
					_patientFirstName = value;
					OnPropertyChanged("PatientFirstName");
				}
			}
        }
        
        private string _patientMiddleInitial;
        
        [DataMember]
        public string PatientMiddleInitial
        {
            get { return _patientMiddleInitial; }
            set	
			{
				if (_patientMiddleInitial != value)
				{
					_patientMiddleInitial = value;
					OnPropertyChanged("PatientMiddleInitial");
				}
			}
        }
        
        private string _patientLastName;
        
        [DataMember]
        public string PatientLastName
        {
            get { return _patientLastName; }
            set	
			{
				if (_patientLastName != value)
				{
					_patientLastName = value;
					OnPropertyChanged("PatientLastName");
				}
			}
        }
        
        private DateTime? _patientBirthDate;
        
        [DataMember]
        public DateTime? PatientBirthDate
        {
            get { return _patientBirthDate; }
            set	
			{
				if (_patientBirthDate != value)
				{
					_patientBirthDate = value;
					OnPropertyChanged("PatientBirthDate");
				}
			}
        }
        
        /// <summary>
        /// Stored as given and not derived from the first, middle or last name fields; it feeds
        /// NameAndPrimaryCode.
        /// </summary>
        private string _patientFullName;
        
        [DataMember]
        public string PatientFullName
        {
            get { return _patientFullName; }
            set	
			{
				if (_patientFullName != value)
				{
					_patientFullName = value;
					OnPropertyChanged("PatientFullName");
				}
			}
        }
        
        private string _patientOffice;
        
        [DataMember]
        public string PatientOffice
        {
            get { return _patientOffice; }
            set	
			{
				if (_patientOffice != value)
				{
					_patientOffice = value;
					OnPropertyChanged("PatientOffice");
				}
			}
        }
        
        private string _patientStatus;
        
        [DataMember]
        public string PatientStatus
        {
            get { return _patientStatus; }
            set	
			{
				if (_patientStatus != value)
				{
					_patientStatus = value;
					OnPropertyChanged("PatientStatus");
				}
			}
        }
        
        private string _patientOrthodontist;
        
        [DataMember]
        public string PatientOrthodontist
        {
            get { return _patientOrthodontist; }
            set	
			{
				if (_patientOrthodontist != value)
				{
					_patientOrthodontist = value;
					OnPropertyChanged("PatientOrthodontist");
				}
			}
        }
        
        /// <summary>
        /// Contract fields and the nullable fee totals that follow are plain properties. A null
        /// total stays distinct from zero, because null compared with 0 is unequal.
        /// </summary>
        private int? _contractId;
        
        [DataMember]
        public int? ContractId
        {
            get { return _contractId; }
            set	
			{
				if (_contractId != value)
				{
					_contractId = value;
					OnPropertyChanged("ContractId");
				}
			}
        }
        
        private string _billingName;
        
        [DataMember]
        public string BillingName
        {
            get { return _billingName; }
            set	
			{
				if (_billingName != value)
				{
					_billingName = value;
					OnPropertyChanged("BillingName");
				}
			}
        }
        
        private decimal? _totalTxFeeWithInsurance;
        
        [DataMember]
        public decimal? TotalTxFeeWithInsurance
        {
            get { return _totalTxFeeWithInsurance; }
            set	
			{
				if (_totalTxFeeWithInsurance != value)
				{
					_totalTxFeeWithInsurance = value;
					OnPropertyChanged("TotalTxFeeWithInsurance");
				}
			}
        }
        
        private decimal? _totalTxFee;
        
        [DataMember]
        public decimal? TotalTxFee
        {
            get { return _totalTxFee; }
            set	
			{
				if (_totalTxFee != value)
				{
					_totalTxFee = value;
					OnPropertyChanged("TotalTxFee");
				}
			}
        }
        
        private decimal? _initialFeeTotal;
        
        [DataMember]
        public decimal? InitialFeeTotal
        {
            get { return _initialFeeTotal; }
            set	
			{
				if (_initialFeeTotal != value)
				{
					_initialFeeTotal = value;
					OnPropertyChanged("InitialFeeTotal");
				}
			}
        }
        
        private decimal? _periosFeeTotal;
        
        [DataMember]
        public decimal? PeriosFeeTotal
        {
            get { return _periosFeeTotal; }
            set	
			{
				if (_periosFeeTotal != value)
				{
					_periosFeeTotal = value;
					OnPropertyChanged("PeriosFeeTotal");
				}
			}
        }
        
        private decimal? _adjustmentTotal;
        
        [DataMember]
        public decimal? AdjustmentTotal
        {
            get { return _adjustmentTotal; }
            set	
			{
				if (_adjustmentTotal != value)
				{
					_adjustmentTotal = value;
					OnPropertyChanged("AdjustmentTotal");
				}
			}
        }
        
        private decimal? _retentionFeeTotal;
        
        [DataMember]
        public decimal? RetentionFeeTotal
        {
            get { return _retentionFeeTotal; }
            set	
			{
				if (_retentionFeeTotal != value)
				{
					_retentionFeeTotal = value;
					OnPropertyChanged("RetentionFeeTotal");
				}
			}
        }
        
        private decimal? _contractAmountDue;
        
        [DataMember]
        public decimal? ContractAmountDue
        {
            get { return _contractAmountDue; }
            set	
			{
				if (_contractAmountDue != value)
				{
					_contractAmountDue = value;
					OnPropertyChanged("ContractAmountDue");
				}
			}
        }
        
        private decimal? _contractBalance;
        
        [DataMember]
        public decimal? ContractBalance
        {
            get { return _contractBalance; }
            set	
			{
				if (_contractBalance != value)
				{
					_contractBalance = value;
					OnPropertyChanged("ContractBalance");
				}
			}
        }
        
        /// <summary>
        /// Key property; the third flag required by IsLinked.
        /// </summary>
        private bool _isTransactionAccountLinked;
        
        [DataMember]
        public bool IsTransactionAccountLinked
        {
            get { return _isTransactionAccountLinked; }
            set	
			{
				if (_isTransactionAccountLinked != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'IsTransactionAccountLinked' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_isTransactionAccountLinked = value;
					OnPropertyChanged("IsTransactionAccountLinked");
				}
			}
        }
        
        /// <summary>
        /// Plain property that feeds ContractSummary, where null is shown as an empty string.
        /// </summary>
        private string _resPartyFullName;
        
        [DataMember]
        public string ResPartyFullName
        {
            get { return _resPartyFullName; }
            set	
			{
				if (_resPartyFullName != value)
				{
					_resPartyFullName = value;
					OnPropertyChanged("ResPartyFullName");
				}
			}
        }
        
        /// <summary>
        /// The remaining link and receipt fields are plain properties with no key guard.
        /// </summary>
        private int? _resPartyId;
        
        [DataMember]
        public int? ResPartyId
        {
            get { return _resPartyId; }
            set	
			{
				if (_resPartyId != value)
				{
					_resPartyId = value;
					OnPropertyChanged("ResPartyId");
				}
			}
        }
        
        private string _tranzactionAccountDescription;
        
        [DataMember]
        public string TranzactionAccountDescription
        {
            get { return _tranzactionAccountDescription; }
            set	
			{
				if (_tranzactionAccountDescription != value)
				{
					_tranzactionAccountDescription = value;
					OnPropertyChanged("TranzactionAccountDescription");
				}
			}
        }
        
        private DateTime? _lastReceiptDate;
        
        [DataMember]
        public DateTime? LastReceiptDate
        {
            get { return _lastReceiptDate; }
            set	
			{
				if (_lastReceiptDate != value)
				{
					_lastReceiptDate = value;
					OnPropertyChanged("LastReceiptDate");
				}
			}
        }
        
        private decimal? _lastReceiptAmount;
        
        [DataMember]
        public decimal? LastReceiptAmount
        {
            get { return _lastReceiptAmount; }
            set	
			{
				if (_lastReceiptAmount != value)
				{
					_lastReceiptAmount = value;
					OnPropertyChanged("LastReceiptAmount");
				}
			}
        }
        
        private int? _patientOfficeId;
        
        [DataMember]
        public int? PatientOfficeId
        {
            get { return _patientOfficeId; }
            set	
			{
				if (_patientOfficeId != value)
				{
					_patientOfficeId = value;
					OnPropertyChanged("PatientOfficeId");
				}
			}
        }
        
        private int? _patientOrthodontistId;
        
        [DataMember]
        public int? PatientOrthodontistId
        {
            get { return _patientOrthodontistId; }
            set	
			{
				if (_patientOrthodontistId != value)
				{
					_patientOrthodontistId = value;
					OnPropertyChanged("PatientOrthodontistId");
				}
			}
        }
        /// <summary>
        /// Shared by every setter. It first marks the object changed, then raises the notification.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are left as they are, so editing a new or deleted object does not
            // turn it into Modified. Any other state, including an existing Modified, becomes
            // Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // The backing event is null while no handler is attached, so the check avoids invoking
            // it in that case.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged without touching the tracker, so navigation changes do not mark
        /// the object Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Private storage for handlers; the public event below only adds to and removes from it.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// Created on first access if none was set. The ObjectStateChanging handler is attached to
        /// whichever instance is current.
        /// </summary>
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Marked as a data member, so tracking state travels with the object when it is
        /// serialized.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazy creation means ChangeTracker never returns null. Every setter and
                // OnPropertyChanged rely on this and dereference it directly.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaches from the old tracker before replacing it, so a discarded tracker no
                // longer calls this object's handler.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Assigning null is allowed; the next read of ChangeTracker then creates and
                // subscribes a fresh tracker.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// Runs before a state change is applied. Only a move to Deleted has an effect here, which
        /// is to call ClearNavigationProperties.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Runs after all data members have been set. Enabling tracking here is what makes the key
        /// guards start throwing on later changes outside the Added state.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empty here, so deleting this object clears nothing unless a derived class overrides it.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
        
        /// <summary>
        /// Not a data member, so it is computed rather than serialized, and no change notification
        /// is raised when its inputs change. For example, PhaseAbbreviation "P1" with
        /// ResPartyFullName null gives "P1 - ".
        /// </summary>
        public string ContractSummary
        {
            get { return String.Format("{0} - {1}", this.PhaseAbbreviation ?? String.Empty, this.ResPartyFullName ?? String.Empty); }
        }

        /// <summary>
        /// True only when the patient, contract and transaction-account flags are all true; any
        /// single false makes the deposit unlinked.
        /// </summary>
        public bool IsLinked
        {
            get
            {
                return this.IsContractLinked && 
                    this.IsTransactionAccountLinked &&
                    this.IsPatientLinked;
            }
        }

        /// <summary>
        /// Null parts become empty strings. For example, PrimaryCode null with PatientFullName "Ann
        /// Lee" gives " - Ann Lee".
        /// </summary>
        public string NameAndPrimaryCode
        {
            get
            {
                return String.Format("{0} - {1}", this.PrimaryCode ?? String.Empty, this.PatientFullName ?? String.Empty);
            }
        }

        /// <summary>
        /// Built from the deposit-side names rather than PatientFullName. Both names must be
        /// non-null, because calling Trim on a null name throws NullReferenceException. For
        /// example, " Ann " and "Lee " give "Ann Lee".
        /// </summary>
        public string OrtoBancPatientFullName
        {
            get { return (this.DepositPatientFirstName.Trim() + " " + this.DepositPatientLastName.Trim()); }
        }

        /// <summary>
        /// Same construction and null precondition as OrtoBancPatientFullName, using the deposit
        /// responsible-party names.
        /// </summary>
        public string OrtoBancResponsiblePartyFullName
        {
            get { return (this.DepositResPartyFirstName.Trim() + " " + this.DepositResPartyLastName.Trim()); }
        }

        /// <summary>
        /// An explicit cast to an enum accepts any int without checking, so a value with no named
        /// member passes through unchanged.
        /// </summary>
        public Dorvolor.DataTypes.Enumerations.OrthoBancTransactionType TransactionType
        {
            get
            {
                return (Dorvolor.DataTypes.Enumerations.OrthoBancTransactionType)this.DepositTransactionType;
            }
        }

        /// <summary>
        /// Selection state only. It is not a data member, so it is not serialized and resets to
        /// false on deserialization.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Unlike the other setters, there is no equality check. Every assignment raises
            // PropertyChanged, and through OnPropertyChanged it also marks the tracker Modified
            // unless the object is Added or Deleted.
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
