/*
 * Holds one audited transaction row as a serializable entity: patient, responsible party,
 * contract, operator, payment-processor and office or orthodontist details, plus a set of derived
 * read-only views. Every setter compares the old and new value and, only on a real change, stores
 * it and calls OnPropertyChanged. That call moves the shared ObjectChangeTracker to Modified
 * unless the object is Added or Deleted, then raises PropertyChanged. Setters whose message calls
 * them part of the key refuse to change once tracking is on and the state is not Added. Because
 * deserialization turns tracking on, a received object rejects such edits unless it is in the
 * Added state. The extended properties at the end compute their results on each read from the
 * stored fields and raise no notifications.
 */
namespace Dorvolor.DataTypes.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Linq.Expressions;

	
	using Dorvolor.DataTypes.ExtensionMethods;
	using Dorvolor.DataTypes.Enumerations;
	
	/// <summary>
	/// IsReference=true makes the data-contract serializer keep object identity, so an instance
	/// reached twice in one graph is written once and read back as one shared object.
	/// </summary>
	[DataContract(IsReference=true)]
	public class TranzactionAudit : IObjectWithChangeTracker, INotifyPropertyChanged
	{
		#region Primitive Properties
	
		/// <summary>
		/// Key-guarded pattern: the equality test comes first, so assigning the current value never
		/// throws, never notifies and never marks the object Modified, even on a tracked object.
		/// </summary>
		[DataMember]
		public int TranzactionId
		{
			get { return _tranzactionId; }
			set
			{
				if (_tranzactionId != value)
				{
					// Reading ChangeTracker here creates a tracker if none exists yet. A change is
					// allowed when tracking is off or the state is Added; otherwise the exception
					// is thrown before the field is touched, leaving the object unchanged.
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'TranzactionId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					// The field is written before notifying, so PropertyChanged handlers already
					// read the new value.
					_tranzactionId = value;
					OnPropertyChanged("TranzactionId");
				}
			}
		}
		private int _tranzactionId;
	
		/// <summary>
		/// Plain pattern used by most properties: compare, store, then OnPropertyChanged, which
		/// both marks the tracker Modified and raises the event.
		/// </summary>
		[DataMember]
		public int PatientId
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
		private int _patientId;
	
		[DataMember]
		public string PatientFullName
		{
			get { return _patientFullName; }
			set
			{
				// String != is value equality, ordinal and case-sensitive, so assigning equal text
				// is ignored; null and an empty string count as different and do trigger a change.
				if (_patientFullName != value)
				{
					_patientFullName = value;
					OnPropertyChanged("PatientFullName");
				}
			}
		}
		private string _patientFullName;
	
		[DataMember]
		public string PatientPrimaryCode
		{
			get { return _patientPrimaryCode; }
			set
			{
				if (_patientPrimaryCode != value)
				{
					_patientPrimaryCode = value;
					OnPropertyChanged("PatientPrimaryCode");
				}
			}
		}
		private string _patientPrimaryCode;
	
		[DataMember]
		public int ResponsiblePartyId
		{
			get { return _responsiblePartyId; }
			set
			{
				if (_responsiblePartyId != value)
				{
					_responsiblePartyId = value;
					OnPropertyChanged("ResponsiblePartyId");
				}
			}
		}
		private int _responsiblePartyId;
	
		[DataMember]
		public string ResponsiblePartyFullName
		{
			get { return _responsiblePartyFullName; }
			set
			{
				if (_responsiblePartyFullName != value)
				{
					_responsiblePartyFullName = value;
					OnPropertyChanged("ResponsiblePartyFullName");
				}
			}
		}
		private string _responsiblePartyFullName;
	
		[DataMember]
		public int ContractId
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
		private int _contractId;
	
		[DataMember]
		public string ContractBillingName
		{
			get { return _contractBillingName; }
			set
			{
				if (_contractBillingName != value)
				{
					_contractBillingName = value;
					OnPropertyChanged("ContractBillingName");
				}
			}
		}
		private string _contractBillingName;
	
		[DataMember]
		public byte IsInsurance
		{
			get { return _isInsurance; }
			set
			{
				if (_isInsurance != value)
				{
					_isInsurance = value;
					OnPropertyChanged("IsInsurance");
				}
			}
		}
		private byte _isInsurance;
	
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
		private string _phaseAbbreviation;

        /// <summary>
        /// DateTimeOffset equality compares the UTC instant, so 10:00+02:00 replacing 08:00+00:00
        /// is treated as no change and the stored offset stays the old one.
        /// </summary>
        [DataMember]
        public DateTimeOffset OperatorEntryDate
        {
            get { return _operatorEntryDate; }
            set
            {
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        private DateTimeOffset _operatorEntryDate;
	
		[DataMember]
		public int OperatorEntryId
		{
			get { return _operatorEntryId; }
			set
			{
				if (_operatorEntryId != value)
				{
					_operatorEntryId = value;
					OnPropertyChanged("OperatorEntryId");
				}
			}
		}
		private int _operatorEntryId;
	
		[DataMember]
		public string OperatorEntryAbbreviation
		{
			get { return _operatorEntryAbbreviation; }
			set
			{
				if (_operatorEntryAbbreviation != value)
				{
					_operatorEntryAbbreviation = value;
					OnPropertyChanged("OperatorEntryAbbreviation");
				}
			}
		}
		private string _operatorEntryAbbreviation;

        /// <summary>
        /// Lifted nullable comparison: null to a value or a value to null is a change, null to null
        /// is not.
        /// </summary>
        [DataMember]
        public DateTimeOffset? OperatorChangeDate
        {
            get { return _operatorChangeDate; }
            set
            {
                if (_operatorChangeDate != value)
                {
                    _operatorChangeDate = value;
                    OnPropertyChanged("OperatorChangeDate");
                }
            }
        }
        private DateTimeOffset? _operatorChangeDate;
	
		/// <summary>
		/// Same lifted comparison for int?; null and 0 are distinct values here.
		/// </summary>
		[DataMember]
		public int? OperatorChangeId
		{
			get { return _operatorChangeId; }
			set
			{
				if (_operatorChangeId != value)
				{
					_operatorChangeId = value;
					OnPropertyChanged("OperatorChangeId");
				}
			}
		}
		private int? _operatorChangeId;
	
		[DataMember]
		public string OperatorChangeAbbreviation
		{
			get { return _operatorChangeAbbreviation; }
			set
			{
				if (_operatorChangeAbbreviation != value)
				{
					_operatorChangeAbbreviation = value;
					OnPropertyChanged("OperatorChangeAbbreviation");
				}
			}
		}
		private string _operatorChangeAbbreviation;
	
		[DataMember]
		public string Note
		{
			get { return _note; }
			set
			{
				if (_note != value)
				{
					_note = value;
					OnPropertyChanged("Note");
				}
			}
		}
		private string _note;
	
		[DataMember]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}
		private string _description;
	
		[DataMember]
		public int ReportNumber
		{
			get { return _reportNumber; }
			set
			{
				if (_reportNumber != value)
				{
					_reportNumber = value;
					OnPropertyChanged("ReportNumber");
				}
			}
		}
		private int _reportNumber;
	
		[DataMember]
		public bool IsFinalized
		{
			get { return _isFinalized; }
			set
			{
				if (_isFinalized != value)
				{
					_isFinalized = value;
					OnPropertyChanged("IsFinalized");
				}
			}
		}
		private bool _isFinalized;
	
		[DataMember]
		public bool IsFix
		{
			get { return _isFix; }
			set
			{
				if (_isFix != value)
				{
					_isFix = value;
					OnPropertyChanged("IsFix");
				}
			}
		}
		private bool _isFix;
	
		[DataMember]
		public bool IsFrozen
		{
			get { return _isFrozen; }
			set
			{
				if (_isFrozen != value)
				{
					_isFrozen = value;
					OnPropertyChanged("IsFrozen");
				}
			}
		}
		private bool _isFrozen;
	
		[DataMember]
		public string AccountType
		{
			get { return _accountType; }
			set
			{
				if (_accountType != value)
				{
					_accountType = value;
					OnPropertyChanged("AccountType");
				}
			}
		}
		private string _accountType;
	
		[DataMember]
		public bool IsBulkPayment
		{
			get { return _isBulkPayment; }
			set
			{
				if (_isBulkPayment != value)
				{
					_isBulkPayment = value;
					OnPropertyChanged("IsBulkPayment");
				}
			}
		}
		private bool _isBulkPayment;
	
		[DataMember]
		public string MiscChargeDescription
		{
			get { return _miscChargeDescription; }
			set
			{
				if (_miscChargeDescription != value)
				{
					_miscChargeDescription = value;
					OnPropertyChanged("MiscChargeDescription");
				}
			}
		}
		private string _miscChargeDescription;
	
		/// <summary>
		/// Decimal equality is numeric, so setting 1.00m when 1.0m is stored counts as no change
		/// and the old scale is kept. Null is read as zero by AmountWrapper.
		/// </summary>
		[DataMember]
		public decimal? Amount
		{
			get { return _amount; }
			set
			{
				if (_amount != value)
				{
					_amount = value;
					OnPropertyChanged("Amount");
				}
			}
		}
		private decimal? _amount;
	
		[DataMember]
		public bool IsCharge
		{
			get { return _isCharge; }
			set
			{
				if (_isCharge != value)
				{
					_isCharge = value;
					OnPropertyChanged("IsCharge");
				}
			}
		}
		private bool _isCharge;
	
		[DataMember]
		public string ReceiptType
		{
			get { return _receiptType; }
			set
			{
				if (_receiptType != value)
				{
					_receiptType = value;
					OnPropertyChanged("ReceiptType");
				}
			}
		}
		private string _receiptType;
	
		[DataMember]
		public string MaskedEftAccountNumber
		{
			get { return _maskedEftAccountNumber; }
			set
			{
				if (_maskedEftAccountNumber != value)
				{
					_maskedEftAccountNumber = value;
					OnPropertyChanged("MaskedEftAccountNumber");
				}
			}
		}
		private string _maskedEftAccountNumber;
	
		[DataMember]
		public string MaskedEftRoutingNumber
		{
			get { return _maskedEftRoutingNumber; }
			set
			{
				if (_maskedEftRoutingNumber != value)
				{
					_maskedEftRoutingNumber = value;
					OnPropertyChanged("MaskedEftRoutingNumber");
				}
			}
		}
		private string _maskedEftRoutingNumber;
	
		[DataMember]
		public string MaskedCardNumber
		{
			get { return _maskedCardNumber; }
			set
			{
				if (_maskedCardNumber != value)
				{
					_maskedCardNumber = value;
					OnPropertyChanged("MaskedCardNumber");
				}
			}
		}
		private string _maskedCardNumber;
	
		[DataMember]
		public string CreditCardType
		{
			get { return _creditCardType; }
			set
			{
				if (_creditCardType != value)
				{
					_creditCardType = value;
					OnPropertyChanged("CreditCardType");
				}
			}
		}
		private string _creditCardType;
	
		[DataMember]
		public string EftStatus
		{
			get { return _eftStatus; }
			set
			{
				if (_eftStatus != value)
				{
					_eftStatus = value;
					OnPropertyChanged("EftStatus");
				}
			}
		}
		private string _eftStatus;
	
		[DataMember]
		public string EftDetails
		{
			get { return _eftDetails; }
			set
			{
				if (_eftDetails != value)
				{
					_eftDetails = value;
					OnPropertyChanged("EftDetails");
				}
			}
		}
		private string _eftDetails;
	
		[DataMember]
		public string CreditCardDetails
		{
			get { return _creditCardDetails; }
			set
			{
				if (_creditCardDetails != value)
				{
					_creditCardDetails = value;
					OnPropertyChanged("CreditCardDetails");
				}
			}
		}
		private string _creditCardDetails;
	
		[DataMember]
		public string CreditCardApprovalCode
		{
			get { return _creditCardApprovalCode; }
			set
			{
				if (_creditCardApprovalCode != value)
				{
					_creditCardApprovalCode = value;
					OnPropertyChanged("CreditCardApprovalCode");
				}
			}
		}
		private string _creditCardApprovalCode;
	
		/// <summary>
		/// A string key field under the same guard; a change to it on a tracked, non-Added object
		/// throws, and so does a change between null and text.
		/// </summary>
		[DataMember]
		public string ProcessorId
		{
			get { return _processorId; }
			set
			{
				if (_processorId != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'ProcessorId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_processorId = value;
					OnPropertyChanged("ProcessorId");
				}
			}
		}
		private string _processorId;
	
		[DataMember]
		public string AdjustmentDescription
		{
			get { return _adjustmentDescription; }
			set
			{
				if (_adjustmentDescription != value)
				{
					_adjustmentDescription = value;
					OnPropertyChanged("AdjustmentDescription");
				}
			}
		}
		private string _adjustmentDescription;
	
		[DataMember]
		public int? MiscChargeId
		{
			get { return _miscChargeId; }
			set
			{
				if (_miscChargeId != value)
				{
					_miscChargeId = value;
					OnPropertyChanged("MiscChargeId");
				}
			}
		}
		private int? _miscChargeId;
	
		[DataMember]
		public int? AdjustmentId
		{
			get { return _adjustmentId; }
			set
			{
				if (_adjustmentId != value)
				{
					_adjustmentId = value;
					OnPropertyChanged("AdjustmentId");
				}
			}
		}
		private int? _adjustmentId;
	
		[DataMember]
		public int? ReceiptTypeId
		{
			get { return _receiptTypeId; }
			set
			{
				if (_receiptTypeId != value)
				{
					_receiptTypeId = value;
					OnPropertyChanged("ReceiptTypeId");
				}
			}
		}
		private int? _receiptTypeId;
	
		[DataMember]
		public int? TreatmentFeeTypeId
		{
			get { return _treatmentFeeTypeId; }
			set
			{
				if (_treatmentFeeTypeId != value)
				{
					_treatmentFeeTypeId = value;
					OnPropertyChanged("TreatmentFeeTypeId");
				}
			}
		}
		private int? _treatmentFeeTypeId;
	
		[DataMember]
		public string AccountDescription
		{
			get { return _accountDescription; }
			set
			{
				if (_accountDescription != value)
				{
					_accountDescription = value;
					OnPropertyChanged("AccountDescription");
				}
			}
		}
		private string _accountDescription;
	
		[DataMember]
		public string CreditCardExpiration
		{
			get { return _creditCardExpiration; }
			set
			{
				if (_creditCardExpiration != value)
				{
					_creditCardExpiration = value;
					OnPropertyChanged("CreditCardExpiration");
				}
			}
		}
		private string _creditCardExpiration;
	
		[DataMember]
		public string AvsResult
		{
			get { return _avsResult; }
			set
			{
				if (_avsResult != value)
				{
					_avsResult = value;
					OnPropertyChanged("AvsResult");
				}
			}
		}
		private string _avsResult;
	
		[DataMember]
		public string Cvv2Result
		{
			get { return _cvv2Result; }
			set
			{
				if (_cvv2Result != value)
				{
					_cvv2Result = value;
					OnPropertyChanged("Cvv2Result");
				}
			}
		}
		private string _cvv2Result;
	
		/// <summary>
		/// Key-guarded, and compared with ReportingOfficeId in IsDepositOfficeDifferent.
		/// </summary>
		[DataMember]
		public int trOFid
		{
			get { return _trOFid; }
			set
			{
				if (_trOFid != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'trOFid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_trOFid = value;
					OnPropertyChanged("trOFid");
				}
			}
		}
		private int _trOFid;
	
		/// <summary>
		/// Key-guarded, and compared with ReportingOrthodontistId in
		/// IsDepositOrthodontistDifferent.
		/// </summary>
		[DataMember]
		public int trORid
		{
			get { return _trORid; }
			set
			{
				if (_trORid != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'trORid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_trORid = value;
					OnPropertyChanged("trORid");
				}
			}
		}
		private int _trORid;
	
		[DataMember]
		public int? PaymentOfficeId
		{
			get { return _paymentOfficeId; }
			set
			{
				if (_paymentOfficeId != value)
				{
					_paymentOfficeId = value;
					OnPropertyChanged("PaymentOfficeId");
				}
			}
		}
		private int? _paymentOfficeId;
	
		[DataMember]
		public int? PaymentOrthodontistId
		{
			get { return _paymentOrthodontistId; }
			set
			{
				if (_paymentOrthodontistId != value)
				{
					_paymentOrthodontistId = value;
					OnPropertyChanged("PaymentOrthodontistId");
				}
			}
		}
		private int? _paymentOrthodontistId;
	
		/// <summary>
		/// Key-guarded. IsDepositOfficeDifferent only reports a difference when this is above zero.
		/// </summary>
		[DataMember]
		public int ReportingOfficeId
		{
			get { return _reportingOfficeId; }
			set
			{
				if (_reportingOfficeId != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'ReportingOfficeId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_reportingOfficeId = value;
					OnPropertyChanged("ReportingOfficeId");
				}
			}
		}
		private int _reportingOfficeId;
	
		/// <summary>
		/// Key-guarded. IsDepositOrthodontistDifferent only reports a difference when this is above
		/// zero.
		/// </summary>
		[DataMember]
		public int ReportingOrthodontistId
		{
			get { return _reportingOrthodontistId; }
			set
			{
				if (_reportingOrthodontistId != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'ReportingOrthodontistId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_reportingOrthodontistId = value;
					OnPropertyChanged("ReportingOrthodontistId");
				}
			}
		}
		private int _reportingOrthodontistId;
	
		/// <summary>
		/// DateTime equality compares ticks and ignores Kind, so the same clock time with a
		/// different Kind is no change and does not trip the key guard.
		/// </summary>
		[DataMember]
		public DateTime trDate
		{
			get { return _trDate; }
			set
			{
				if (_trDate != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'trDate' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_trDate = value;
					OnPropertyChanged("trDate");
				}
			}
		}
		private DateTime _trDate;
	
		/// <summary>
		/// A non-nullable amount under the key guard; unlike Amount it can never be null.
		/// </summary>
		[DataMember]
		public decimal trAmt
		{
			get { return _trAmt; }
			set
			{
				if (_trAmt != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'trAmt' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_trAmt = value;
					OnPropertyChanged("trAmt");
				}
			}
		}
		private decimal _trAmt;
	
		[DataMember]
		public int? DeletedReportNumber
		{
			get { return _deletedReportNumber; }
			set
			{
				if (_deletedReportNumber != value)
				{
					_deletedReportNumber = value;
					OnPropertyChanged("DeletedReportNumber");
				}
			}
		}
		private int? _deletedReportNumber;
	
		/// <summary>
		/// Key-guarded int read by IsDeleted: any value above zero means deleted; zero and negative
		/// values do not.
		/// </summary>
		[DataMember]
		public int trIsDeleted
		{
			get { return _trIsDeleted; }
			set
			{
				if (_trIsDeleted != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'trIsDeleted' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_trIsDeleted = value;
					OnPropertyChanged("trIsDeleted");
				}
			}
		}
		private int _trIsDeleted;
	
		/// <summary>
		/// Key-guarded like the other report and office fields; DeletedReportNumber is a separate
		/// nullable field with no guard.
		/// </summary>
		[DataMember]
		public int DepositReportNumber
		{
			get { return _depositReportNumber; }
			set
			{
				if (_depositReportNumber != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'DepositReportNumber' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_depositReportNumber = value;
					OnPropertyChanged("DepositReportNumber");
				}
			}
		}
		private int _depositReportNumber;
	
		[DataMember]
		public decimal? ccdAttemptedAmount
		{
			get { return _ccdAttemptedAmount; }
			set
			{
				if (_ccdAttemptedAmount != value)
				{
					_ccdAttemptedAmount = value;
					OnPropertyChanged("ccdAttemptedAmount");
				}
			}
		}
		private decimal? _ccdAttemptedAmount;
	
		/// <summary>
		/// Three-state flag: null, true and false are all distinct, so null to false is a change.
		/// </summary>
		[DataMember]
		public bool? ccdIsPartialApproval
		{
			get { return _ccdIsPartialApproval; }
			set
			{
				if (_ccdIsPartialApproval != value)
				{
					_ccdIsPartialApproval = value;
					OnPropertyChanged("ccdIsPartialApproval");
				}
			}
		}
		private bool? _ccdIsPartialApproval;
	
		[DataMember]
		public DateTimeOffset? ccdSettlementDate
		{
			get { return _ccdSettlementDate; }
			set
			{
				if (_ccdSettlementDate != value)
				{
					_ccdSettlementDate = value;
					OnPropertyChanged("ccdSettlementDate");
				}
			}
		}
		private DateTimeOffset? _ccdSettlementDate;
	
		[DataMember]
		public DateTimeOffset? eftSettlementDate
		{
			get { return _eftSettlementDate; }
			set
			{
				if (_eftSettlementDate != value)
				{
					_eftSettlementDate = value;
					OnPropertyChanged("eftSettlementDate");
				}
			}
		}
		private DateTimeOffset? _eftSettlementDate;
	
		/// <summary>
		/// Key-guarded, non-nullable. IsAmountAdjusted compares it with Amount, where a null Amount
		/// is read as zero.
		/// </summary>
		[DataMember]
		public decimal AdjustedAmount
		{
			get { return _adjustedAmount; }
			set
			{
				if (_adjustedAmount != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'AdjustedAmount' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_adjustedAmount = value;
					OnPropertyChanged("AdjustedAmount");
				}
			}
		}
		private decimal _adjustedAmount;
	
		[DataMember]
		public string ReportingOfficeAbbr
		{
			get { return _reportingOfficeAbbr; }
			set
			{
				if (_reportingOfficeAbbr != value)
				{
					_reportingOfficeAbbr = value;
					OnPropertyChanged("ReportingOfficeAbbr");
				}
			}
		}
		private string _reportingOfficeAbbr;
	
		[DataMember]
		public string ReportingOrthodontistAbbr
		{
			get { return _reportingOrthodontistAbbr; }
			set
			{
				if (_reportingOrthodontistAbbr != value)
				{
					_reportingOrthodontistAbbr = value;
					OnPropertyChanged("ReportingOrthodontistAbbr");
				}
			}
		}
		private string _reportingOrthodontistAbbr;
	
		[DataMember]
		public string DepositOfficeAbbr
		{
			get { return _depositOfficeAbbr; }
			set
			{
				if (_depositOfficeAbbr != value)
				{
					_depositOfficeAbbr = value;
					OnPropertyChanged("DepositOfficeAbbr");
				}
			}
		}
		private string _depositOfficeAbbr;
	
		[DataMember]
		public string DepositOrthodontistAbbr
		{
			get { return _depositOrthodontistAbbr; }
			set
			{
				if (_depositOrthodontistAbbr != value)
				{
					_depositOrthodontistAbbr = value;
					OnPropertyChanged("DepositOrthodontistAbbr");
				}
			}
		}
		private string _depositOrthodontistAbbr;
	
		[DataMember]
		public string ActualOfficeAbbr
		{
			get { return _actualOfficeAbbr; }
			set
			{
				if (_actualOfficeAbbr != value)
				{
					_actualOfficeAbbr = value;
					OnPropertyChanged("ActualOfficeAbbr");
				}
			}
		}
		private string _actualOfficeAbbr;
	
		[DataMember]
		public string ActualOrthodontistAbbr
		{
			get { return _actualOrthodontistAbbr; }
			set
			{
				if (_actualOrthodontistAbbr != value)
				{
					_actualOrthodontistAbbr = value;
					OnPropertyChanged("ActualOrthodontistAbbr");
				}
			}
		}
		private string _actualOrthodontistAbbr;

		#endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Called by every primitive setter after storing. Unchanged or Modified becomes Modified;
        /// Added and Deleted are kept, so a new object stays an insert and a deleted one stays a
        /// delete. Reading ChangeTracker creates a tracker if none exists, so this never meets a
        /// null tracker.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // The event is only raised when at least one handler is attached.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        

        /// <summary>
        /// Raises PropertyChanged like OnPropertyChanged but leaves the tracker state alone.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit accessors forward subscriptions to the private _propertyChanged field, which
        /// the On...Changed methods invoke.
        /// </summary>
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
        
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Empty here, so moving to Deleted clears nothing. It is virtual, so a derived class can
        /// override it and HandleObjectStateChanging will then call that version.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        /// <summary>
        /// Serialized with the entity, so its state and settings travel with it.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get 
            { 
                // Lazy creation: the first read builds a tracker and subscribes to its state
                // changes, so every getter caller gets a non-null tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker; 
            }
            set
            {
                // Unsubscribing from the old tracker first means only the currently assigned
                // tracker can trigger HandleObjectStateChanging. Setting null is accepted, and the
                // next read then creates and subscribes a fresh tracker.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker= value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Runs before a state change. Only a move to Deleted calls ClearNavigationProperties;
        /// other transitions do nothing here.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region Serialization Handlers

        /// <summary>
        /// True from OnDeserializingMethod until OnDeserializedMethod. Nothing in this class reads
        /// it, and a derived class can only read it, not set it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Called after the serializer has filled every member. Turning tracking on here makes the
        /// key setters start throwing on this object unless its state is Added.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Reading ChangeTracker first makes sure a tracker exists, creating one if the
            // serialized data brought none.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Extended Properties

        /// <summary>
        /// Order decides the result: a misc charge id wins over a treatment fee type, and
        /// AdjustmentId only picks the adjustment variant. For example, MiscChargeId=5 with
        /// AdjustmentId=2 gives MiscellaneousChargeAdjustment, TreatmentFeeTypeId alone gives
        /// ContractCharge, and no ids give Receipt. HasValue is tested, so an id of 0 still counts,
        /// unlike in TypeDescription.
        /// </summary>
        public Dorvolor.DataTypes.Enumerations.TransactionType Type
        {
            get
            {
                if (MiscChargeId.HasValue)
                    return (AdjustmentId.HasValue) ? TransactionType.MiscellaneousChargeAdjustment : TransactionType.MiscellaneousCharge;
                if (TreatmentFeeTypeId.HasValue)
                    return (AdjustmentId.HasValue) ? TransactionType.ContractAdjustment : TransactionType.ContractCharge;

                return (AdjustmentId.HasValue) ? TransactionType.ReceiptAdjustment : TransactionType.Receipt;
            }
        }

        /// <summary>
        /// Formats the expiry for display. Examples: "1225" gives "12/25" (slash before the last
        /// two characters); "122025" is longer than 4, so the slash goes before the last four and
        /// gives "12/2025"; "12/25" is returned unchanged; null or whitespace gives an empty
        /// string.
        /// </summary>
        public string CreditCardExpirationWrapper
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CreditCardExpiration)) return string.Empty;
                if (CreditCardExpiration.Contains('/')) return CreditCardExpiration;
                if (CreditCardExpiration.Length > 4) return CreditCardExpiration.Insert(CreditCardExpiration.Length - 4, "/");
                // A one-character value makes the insert index -1, and string.Insert then throws
                // ArgumentOutOfRangeException.
                return CreditCardExpiration.Insert(CreditCardExpiration.Length - 2, "/");
            }
        }   
   
        /// <summary>
        /// A null Amount becomes 0m, which is then converted implicitly from decimal to Money.
        /// </summary>
        public Money AmountWrapper
        {
            get { return Amount.GetValueOrDefault(); }
        }

        /// <summary>
        /// Always false for charges. Otherwise, for example, trOFid=3 and ReportingOfficeId=5 gives
        /// true, while ReportingOfficeId=0 gives false whatever trOFid holds.
        /// </summary>
        public Boolean IsDepositOfficeDifferent
        {
            get { return (!IsCharge && trOFid != ReportingOfficeId && ReportingOfficeId > 0); }
        }

        /// <summary>
        /// Same rule as IsDepositOfficeDifferent, applied to the orthodontist ids.
        /// </summary>
        public Boolean IsDepositOrthodontistDifferent
        {
            get { return (!IsCharge && trORid != ReportingOrthodontistId && ReportingOrthodontistId > 0); }
        }

        public Money AdjustedAmountWrapper
        {
            // AdjustedAmount is not nullable, so it converts directly with no default needed.
            get { return AdjustedAmount; }
        }

        public Boolean IsAmountAdjusted
        {
            // Both sides pass through the Money wrappers, so a null Amount is compared as zero.
            // For example, a null Amount with AdjustedAmount=0 compares zero with zero.
            get { return (AdjustedAmountWrapper != AmountWrapper); }
        }

        public Boolean IsDeleted
        {
            // Any positive trIsDeleted counts as deleted; 0 and negative values do not.
            get { return (trIsDeleted > 0); }
        }

        /// <summary>
        /// Precedence differs from Type: here an adjustment id beats a treatment fee type. So a row
        /// with both TreatmentFeeTypeId and AdjustmentId reports AdjustmentDescription. Ids are
        /// only used when above zero, so an id of 0 falls through to the next check and finally to
        /// ReceiptType.
        /// </summary>
        public String TypeDescription
        {
            get
            {
                if ((MiscChargeId ?? 0) > 0) return MiscChargeDescription;
                if ((AdjustmentId ?? 0) > 0) return AdjustmentDescription;
                // Casting an int to an enum succeeds even when no member has that value; the text
                // then comes from the ToDescriptionString extension.
                if ((TreatmentFeeTypeId ?? 0) > 0) return ((TreatmentFeeType)TreatmentFeeTypeId.GetValueOrDefault()).ToDescriptionString();
                return ReceiptType;
            }
        }   

        public Money AttemptedCreditCardAmount
        {
            // A null attempted amount becomes 0m, then converts implicitly to Money.
            get { return ccdAttemptedAmount.GetValueOrDefault(); }
        }

        #endregion
    }
}
