/*
 * Defines a serializable contract entity that tracks its own changes and keeps both ends of each
 * relationship in step as properties are set. Scalar setters raise PropertyChanged and move the
 * tracker to Modified. Foreign-key setters also record their old value and drop a navigation
 * object whose Id no longer matches. Navigation setters and collection change handlers run Fixup
 * methods: these edit the inverse side, write the foreign key, record original values and start
 * tracking on newly linked entities. Deserialization suspends every fixup through IsDeserializing
 * and then turns tracking on, and a move to the Deleted state clears every navigation property.
 */
namespace Dorvolor.DataTypes.DataModel

{
    #region Namespaces

using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// IsReference=true makes the data contract serializer write object references instead of
    /// repeated copies. The graph needs this because relationships point both ways: a contract sits
    /// in its Phase's Contracts collection while its own Phase property points back to that Phase.
    /// The KnownType list names the types that may appear in a serialized Contract graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Contract))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.PaymentAccountModel))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.Phase))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.PatientModel))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.ResponsiblePartyModel))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.LateFee))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.ContractClass))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.ContractGroup))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.AutoReceiptModel))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.Transaction))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.OrthoBancLink))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.InsuranceDetail))]
    public class Contract : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is part of the object's key. When tracking is enabled, it may change only while the
        /// tracker state is Added. For a tracked entity in any other state, setting 5 to 6 throws,
        /// while setting 5 to 5 does nothing because the equality test runs before the state check.
        /// When ChangeTrackingEnabled is false, any change is allowed.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Like every plain scalar setter in this class, this one returns quietly when the value is
        /// unchanged. Otherwise it stores the value and calls OnPropertyChanged, which raises
        /// PropertyChanged and marks the entity Modified unless it is Added or Deleted. Nullable
        /// comparison treats null and null as equal, so assigning null twice raises nothing.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> OperatorEntryDate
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
        private Nullable<DateTime> _operatorEntryDate;
    
        [DataMember]
        public Nullable<int> OperatorEntryId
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
        private Nullable<int> _operatorEntryId;
    
        [DataMember]
        public Nullable<DateTime> OperatorChangeDate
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
        private Nullable<DateTime> _operatorChangeDate;
    
        [DataMember]
        public Nullable<int> OperatorChangeId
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
        private Nullable<int> _operatorChangeId;
    
        /// <summary>
        /// The co-prefixed scalars are stored exactly as given. No setter in this class derives one
        /// from another or checks a range.
        /// </summary>
        [DataMember]
        public Nullable<int> coTAid
        {
            get { return _coTAid; }
            set
            {
                if (_coTAid != value)
                {
                    _coTAid = value;
                    OnPropertyChanged("coTAid");
                }
            }
        }
        private Nullable<int> _coTAid;
    
        /// <summary>
        /// ResponsiblePartyId is the foreign key behind ResParty. Its setter and FixupResParty
        /// update each other, so a key and its object stay consistent whichever one the caller
        /// assigns.
        /// </summary>
        [DataMember]
        public Nullable<int> ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    // The old key is recorded before anything else changes, so the tracker holds
                    // the value the entity had before this assignment, even though clearing
                    // ResParty below writes this key again.
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    // During deserialization the key and ResParty arrive in no fixed order, so the
                    // navigation is left alone. Otherwise, a key read after the object could throw
                    // away an object that was already attached.
                    if (!IsDeserializing)
                    {
                        // Only a navigation whose Id disagrees with the new key is dropped.
                        // FixupResParty writes ResParty.Id into this property, and because that
                        // value matches, the object just assigned survives. Trace with key 3,
                        // party 3, and 7 assigned: ResParty = null runs FixupResParty, which
                        // removes this contract from party 3's Contracts and sets the key to null,
                        // recording 3 again. The outer setter then stores 7 and raises
                        // ResponsiblePartyId a second time.
                        if (ResParty != null && ResParty.Id != value)
                        {
                            ResParty = null;
                        }
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private Nullable<int> _responsiblePartyId;
    
        /// <summary>
        /// PhaseId pairs with Phase through the same steps as ResponsiblePartyId. A new value that
        /// differs from Phase.Id clears Phase, which also takes this contract out of that Phase's
        /// Contracts collection.
        /// </summary>
        [DataMember]
        public Nullable<int> PhaseId
        {
            get { return _phaseId; }
            set
            {
                if (_phaseId != value)
                {
                    ChangeTracker.RecordOriginalValue("PhaseId", _phaseId);
                    if (!IsDeserializing)
                    {
                        if (Phase != null && Phase.Id != value)
                        {
                            Phase = null;
                        }
                    }
                    _phaseId = value;
                    OnPropertyChanged("PhaseId");
                }
            }
        }
        private Nullable<int> _phaseId;
    
        /// <summary>
        /// PatientId pairs with Patient the same way. Assigning a key that differs from Patient.Id
        /// detaches the current Patient and removes this contract from its Contracts collection.
        /// </summary>
        [DataMember]
        public Nullable<int> PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    if (!IsDeserializing)
                    {
                        if (Patient != null && Patient.Id != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private Nullable<int> _patientId;
    
        /// <summary>
        /// LateFeeId pairs with LateFee the same way. A mismatching key clears LateFee through
        /// FixupLateFee before the new key is stored.
        /// </summary>
        [DataMember]
        public Nullable<int> LateFeeId
        {
            get { return _lateFeeId; }
            set
            {
                if (_lateFeeId != value)
                {
                    ChangeTracker.RecordOriginalValue("LateFeeId", _lateFeeId);
                    if (!IsDeserializing)
                    {
                        if (LateFee != null && LateFee.Id != value)
                        {
                            LateFee = null;
                        }
                    }
                    _lateFeeId = value;
                    OnPropertyChanged("LateFeeId");
                }
            }
        }
        private Nullable<int> _lateFeeId;

        /// <summary>
        /// InsuranceFlag is stored as a byte. Its getter is internal, so code outside this assembly
        /// reads it through IsInsurance. The data contract serializer still writes it because
        /// DataMember serializes non-public accessors.
        /// </summary>
        [DataMember]
        public byte InsuranceFlag
        {
            internal get
            {
                return _insuranceFlag;
            }
            set
            {
                if (_insuranceFlag != value)
                {
                    _insuranceFlag = value;
                    OnPropertyChanged("InsuranceFlag");
                }
            }
        }
        private byte _insuranceFlag;

        /// <summary>
        /// String inequality compares contents, so assigning an equal string from another instance
        /// raises no event and does not mark the entity Modified.
        /// </summary>
        [DataMember]
        public string BillingName
        {
            get
            {
                return _billingName;
            }
            set
            {
                if (_billingName != value)
                {
                    _billingName = value;
                    OnPropertyChanged("BillingName");
                }
            }
        }
        private string _billingName;
    
        /// <summary>
        /// Totals and counts are stored independently. Nothing in this class recomputes a total
        /// from its count or checks that the two agree, so callers that change one must keep the
        /// other in step.
        /// </summary>
        [DataMember]
        public Nullable<decimal> TreatmentFeeTotalIncludeIns
        {
            get { return _treatmentFeeTotalIncludeIns; }
            set
            {
                if (_treatmentFeeTotalIncludeIns != value)
                {
                    _treatmentFeeTotalIncludeIns = value;
                    OnPropertyChanged("TreatmentFeeTotalIncludeIns");
                }
            }
        }
        private Nullable<decimal> _treatmentFeeTotalIncludeIns;
    
        [DataMember]
        public decimal TreatmentFeeTotal
        {
            get { return _treatmentFeeTotal; }
            set
            {
                if (_treatmentFeeTotal != value)
                {
                    _treatmentFeeTotal = value;
                    OnPropertyChanged("TreatmentFeeTotal");
                }
            }
        }
        private decimal _treatmentFeeTotal;
    
        [DataMember]
        public decimal InitialFeeTotal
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
        private decimal _initialFeeTotal;
    
        /// <summary>
        /// The fee counts are shorts, so any count above 32767 cannot be held.
        /// </summary>
        [DataMember]
        public short InitialFeeCount
        {
            get { return _initialFeeCount; }
            set
            {
                if (_initialFeeCount != value)
                {
                    _initialFeeCount = value;
                    OnPropertyChanged("InitialFeeCount");
                }
            }
        }
        private short _initialFeeCount;
    
        [DataMember]
        public decimal PeriodFeeTotal
        {
            get { return _periodFeeTotal; }
            set
            {
                if (_periodFeeTotal != value)
                {
                    _periodFeeTotal = value;
                    OnPropertyChanged("PeriodFeeTotal");
                }
            }
        }
        private decimal _periodFeeTotal;
    
        [DataMember]
        public short PeriodFeeCount
        {
            get { return _periodFeeCount; }
            set
            {
                if (_periodFeeCount != value)
                {
                    _periodFeeCount = value;
                    OnPropertyChanged("PeriodFeeCount");
                }
            }
        }
        private short _periodFeeCount;
    
        [DataMember]
        public string PeriodType
        {
            get { return _periodType; }
            set
            {
                if (_periodType != value)
                {
                    _periodType = value;
                    OnPropertyChanged("PeriodType");
                }
            }
        }
        private string _periodType;
    
        [DataMember]
        public decimal AdjustmentTotal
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
        private decimal _adjustmentTotal;
    
        [DataMember]
        public short AdjustmentCount
        {
            get { return _adjustmentCount; }
            set
            {
                if (_adjustmentCount != value)
                {
                    _adjustmentCount = value;
                    OnPropertyChanged("AdjustmentCount");
                }
            }
        }
        private short _adjustmentCount;
    
        [DataMember]
        public decimal RetentionFeeTotal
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
        private decimal _retentionFeeTotal;
    
        [DataMember]
        public short RetentionFeeCount
        {
            get { return _retentionFeeCount; }
            set
            {
                if (_retentionFeeCount != value)
                {
                    _retentionFeeCount = value;
                    OnPropertyChanged("RetentionFeeCount");
                }
            }
        }
        private short _retentionFeeCount;
    
        [DataMember]
        public Nullable<DateTime> coHoldUntilDate
        {
            get { return _coHoldUntilDate; }
            set
            {
                if (_coHoldUntilDate != value)
                {
                    _coHoldUntilDate = value;
                    OnPropertyChanged("coHoldUntilDate");
                }
            }
        }
        private Nullable<DateTime> _coHoldUntilDate;
    
        [DataMember]
        public string coDescr
        {
            get { return _coDescr; }
            set
            {
                if (_coDescr != value)
                {
                    _coDescr = value;
                    OnPropertyChanged("coDescr");
                }
            }
        }
        private string _coDescr;
    
        [DataMember]
        public string coPaymentMethod
        {
            get { return _coPaymentMethod; }
            set
            {
                if (_coPaymentMethod != value)
                {
                    _coPaymentMethod = value;
                    OnPropertyChanged("coPaymentMethod");
                }
            }
        }
        private string _coPaymentMethod;
    
        [DataMember]
        public Nullable<byte> coSendBill
        {
            get { return _coSendBill; }
            set
            {
                if (_coSendBill != value)
                {
                    _coSendBill = value;
                    OnPropertyChanged("coSendBill");
                }
            }
        }
        private Nullable<byte> _coSendBill;
    
        [DataMember]
        public Nullable<DateTime> coCurrentDate
        {
            get { return _coCurrentDate; }
            set
            {
                if (_coCurrentDate != value)
                {
                    _coCurrentDate = value;
                    OnPropertyChanged("coCurrentDate");
                }
            }
        }
        private Nullable<DateTime> _coCurrentDate;
    
        [DataMember]
        public Nullable<int> coExtractNumber
        {
            get { return _coExtractNumber; }
            set
            {
                if (_coExtractNumber != value)
                {
                    _coExtractNumber = value;
                    OnPropertyChanged("coExtractNumber");
                }
            }
        }
        private Nullable<int> _coExtractNumber;
    
        [DataMember]
        public Nullable<byte> coOnWeb
        {
            get { return _coOnWeb; }
            set
            {
                if (_coOnWeb != value)
                {
                    _coOnWeb = value;
                    OnPropertyChanged("coOnWeb");
                }
            }
        }
        private Nullable<byte> _coOnWeb;
    
        [DataMember]
        public Nullable<byte> coOFP
        {
            get { return _coOFP; }
            set
            {
                if (_coOFP != value)
                {
                    _coOFP = value;
                    OnPropertyChanged("coOFP");
                }
            }
        }
        private Nullable<byte> _coOFP;
    
        /// <summary>
        /// coOrthoBanc is a plain byte that defaults to 0, unlike the nullable byte flags above it,
        /// so an unset value cannot be told apart from 0.
        /// </summary>
        [DataMember]
        public byte coOrthoBanc
        {
            get { return _coOrthoBanc; }
            set
            {
                if (_coOrthoBanc != value)
                {
                    _coOrthoBanc = value;
                    OnPropertyChanged("coOrthoBanc");
                }
            }
        }
        private byte _coOrthoBanc;
    
        [DataMember]
        public Nullable<int> coOBResponsibleID
        {
            get { return _coOBResponsibleID; }
            set
            {
                if (_coOBResponsibleID != value)
                {
                    _coOBResponsibleID = value;
                    OnPropertyChanged("coOBResponsibleID");
                }
            }
        }
        private Nullable<int> _coOBResponsibleID;
    
        /// <summary>
        /// ParentContractId is the key behind Contract2, the parent contract. Contract1 holds the
        /// children whose Contract2 points back at this contract. A mismatching key clears
        /// Contract2 through FixupContract2, which also removes this contract from the old parent's
        /// Contract1.
        /// </summary>
        [DataMember]
        public Nullable<int> ParentContractId
        {
            get { return _parentContractId; }
            set
            {
                if (_parentContractId != value)
                {
                    ChangeTracker.RecordOriginalValue("ParentContractId", _parentContractId);
                    if (!IsDeserializing)
                    {
                        if (Contract2 != null && Contract2.Id != value)
                        {
                            Contract2 = null;
                        }
                    }
                    _parentContractId = value;
                    OnPropertyChanged("ParentContractId");
                }
            }
        }
        private Nullable<int> _parentContractId;
    
        [DataMember]
        public Nullable<decimal> AmountDue
        {
            get { return _amountDue; }
            set
            {
                if (_amountDue != value)
                {
                    _amountDue = value;
                    OnPropertyChanged("AmountDue");
                }
            }
        }
        private Nullable<decimal> _amountDue;
    
        /// <summary>
        /// The four past-due amounts are stored as given. Nothing here adds them up into AmountDue
        /// or Balance.
        /// </summary>
        [DataMember]
        public Nullable<decimal> coAmount30PastDue
        {
            get { return _coAmount30PastDue; }
            set
            {
                if (_coAmount30PastDue != value)
                {
                    _coAmount30PastDue = value;
                    OnPropertyChanged("coAmount30PastDue");
                }
            }
        }
        private Nullable<decimal> _coAmount30PastDue;
    
        [DataMember]
        public Nullable<decimal> coAmount31To60PastDue
        {
            get { return _coAmount31To60PastDue; }
            set
            {
                if (_coAmount31To60PastDue != value)
                {
                    _coAmount31To60PastDue = value;
                    OnPropertyChanged("coAmount31To60PastDue");
                }
            }
        }
        private Nullable<decimal> _coAmount31To60PastDue;
    
        [DataMember]
        public Nullable<decimal> coAmount61To90PastDue
        {
            get { return _coAmount61To90PastDue; }
            set
            {
                if (_coAmount61To90PastDue != value)
                {
                    _coAmount61To90PastDue = value;
                    OnPropertyChanged("coAmount61To90PastDue");
                }
            }
        }
        private Nullable<decimal> _coAmount61To90PastDue;
    
        [DataMember]
        public Nullable<decimal> coAmountPast90
        {
            get { return _coAmountPast90; }
            set
            {
                if (_coAmountPast90 != value)
                {
                    _coAmountPast90 = value;
                    OnPropertyChanged("coAmountPast90");
                }
            }
        }
        private Nullable<decimal> _coAmountPast90;
    
        [DataMember]
        public Nullable<DateTime> coLastReceiptDate
        {
            get { return _coLastReceiptDate; }
            set
            {
                if (_coLastReceiptDate != value)
                {
                    _coLastReceiptDate = value;
                    OnPropertyChanged("coLastReceiptDate");
                }
            }
        }
        private Nullable<DateTime> _coLastReceiptDate;
    
        [DataMember]
        public Nullable<decimal> coLastReceiptAmount
        {
            get { return _coLastReceiptAmount; }
            set
            {
                if (_coLastReceiptAmount != value)
                {
                    _coLastReceiptAmount = value;
                    OnPropertyChanged("coLastReceiptAmount");
                }
            }
        }
        private Nullable<decimal> _coLastReceiptAmount;
    
        [DataMember]
        public Nullable<decimal> Balance
        {
            get { return _balance; }
            set
            {
                if (_balance != value)
                {
                    _balance = value;
                    OnPropertyChanged("Balance");
                }
            }
        }
        private Nullable<decimal> _balance;
    
        [DataMember]
        public Nullable<decimal> coTxFeeIns
        {
            get { return _coTxFeeIns; }
            set
            {
                if (_coTxFeeIns != value)
                {
                    _coTxFeeIns = value;
                    OnPropertyChanged("coTxFeeIns");
                }
            }
        }
        private Nullable<decimal> _coTxFeeIns;
    
        /// <summary>
        /// coLastPaymentAccount is the foreign key behind TranzactionAccount even though the two
        /// names differ. FixupTranzactionAccount writes it, and a value that differs from
        /// TranzactionAccount.Id clears that navigation.
        /// </summary>
        [DataMember]
        public Nullable<int> coLastPaymentAccount
        {
            get { return _coLastPaymentAccount; }
            set
            {
                if (_coLastPaymentAccount != value)
                {
                    ChangeTracker.RecordOriginalValue("coLastPaymentAccount", _coLastPaymentAccount);
                    if (!IsDeserializing)
                    {
                        if (TranzactionAccount != null && TranzactionAccount.Id != value)
                        {
                            TranzactionAccount = null;
                        }
                    }
                    _coLastPaymentAccount = value;
                    OnPropertyChanged("coLastPaymentAccount");
                }
            }
        }
        private Nullable<int> _coLastPaymentAccount;
    
        [DataMember]
        public bool IsTemporary
        {
            get { return _isTemporary; }
            set
            {
                if (_isTemporary != value)
                {
                    _isTemporary = value;
                    OnPropertyChanged("IsTemporary");
                }
            }
        }
        private bool _isTemporary;
    
        [DataMember]
        public Nullable<int> DaysPastDue
        {
            get { return _daysPastDue; }
            set
            {
                if (_daysPastDue != value)
                {
                    _daysPastDue = value;
                    OnPropertyChanged("DaysPastDue");
                }
            }
        }
        private Nullable<int> _daysPastDue;
    
        [DataMember]
        public Nullable<int> coFinalTRid
        {
            get { return _coFinalTRid; }
            set
            {
                if (_coFinalTRid != value)
                {
                    _coFinalTRid = value;
                    OnPropertyChanged("coFinalTRid");
                }
            }
        }
        private Nullable<int> _coFinalTRid;
    
        [DataMember]
        public Nullable<DateTime> coNextPaymentDate
        {
            get { return _coNextPaymentDate; }
            set
            {
                if (_coNextPaymentDate != value)
                {
                    _coNextPaymentDate = value;
                    OnPropertyChanged("coNextPaymentDate");
                }
            }
        }
        private Nullable<DateTime> _coNextPaymentDate;
    
        [DataMember]
        public Nullable<int> LastLateFeeChargeId
        {
            get { return _lastLateFeeChargeId; }
            set
            {
                if (_lastLateFeeChargeId != value)
                {
                    _lastLateFeeChargeId = value;
                    OnPropertyChanged("LastLateFeeChargeId");
                }
            }
        }
        private Nullable<int> _lastLateFeeChargeId;
    
        [DataMember]
        public decimal LateFeeAmount
        {
            get { return _lateFeeAmount; }
            set
            {
                if (_lateFeeAmount != value)
                {
                    _lateFeeAmount = value;
                    OnPropertyChanged("LateFeeAmount");
                }
            }
        }
        private decimal _lateFeeAmount;
    
        /// <summary>
        /// DueDate holds a nullable int, not a DateTime like the other date fields, and is stored
        /// without any range check.
        /// </summary>
        [DataMember]
        public Nullable<int> DueDate
        {
            get { return _dueDate; }
            set
            {
                if (_dueDate != value)
                {
                    _dueDate = value;
                    OnPropertyChanged("DueDate");
                }
            }
        }
        private Nullable<int> _dueDate;
    
        [DataMember]
        public bool CanBeDeleted
        {
            get { return _canBeDeleted; }
            set
            {
                if (_canBeDeleted != value)
                {
                    _canBeDeleted = value;
                    OnPropertyChanged("CanBeDeleted");
                }
            }
        }
        private bool _canBeDeleted;
    
        [DataMember]
        public decimal LateFeeBalance
        {
            get { return _lateFeeBalance; }
            set
            {
                if (_lateFeeBalance != value)
                {
                    _lateFeeBalance = value;
                    OnPropertyChanged("LateFeeBalance");
                }
            }
        }
        private decimal _lateFeeBalance;
    
        [DataMember]
        public Nullable<DateTime> NextNonTxFeeTransactionDate
        {
            get { return _nextNonTxFeeTransactionDate; }
            set
            {
                if (_nextNonTxFeeTransactionDate != value)
                {
                    _nextNonTxFeeTransactionDate = value;
                    OnPropertyChanged("NextNonTxFeeTransactionDate");
                }
            }
        }
        private Nullable<DateTime> _nextNonTxFeeTransactionDate;
    
        /// <summary>
        /// MasterContractId is a plain int with no navigation property and no fixup. It defaults to
        /// 0, and nothing ties it to ParentContractId or Contract2.
        /// </summary>
        [DataMember]
        public int MasterContractId
        {
            get { return _masterContractId; }
            set
            {
                if (_masterContractId != value)
                {
                    _masterContractId = value;
                    OnPropertyChanged("MasterContractId");
                }
            }
        }
        private int _masterContractId;

        [DataMember]
        public bool IsOpenEndedContract
        {
            get
            {
                return _isOpenEndedContract;
            }
            set
            {
                if (_isOpenEndedContract != value)
                {
                    _isOpenEndedContract = value;
                    OnPropertyChanged("IsOpenEndedContract");
                }
            }
        }
        private bool _isOpenEndedContract;
    
        /// <summary>
        /// coOpenEndAmount is internal and read and written through OpenEndAmount. It stays a
        /// DataMember, so the serializer still writes the raw decimal.
        /// </summary>
        [DataMember]
        internal Nullable<decimal> coOpenEndAmount
        {
            get { return _coOpenEndAmount; }
            set
            {
                if (_coOpenEndAmount != value)
                {
                    _coOpenEndAmount = value;
                    OnPropertyChanged("coOpenEndAmount");
                }
            }
        }
        private Nullable<decimal> _coOpenEndAmount;
    
        /// <summary>
        /// coOpenEndINTid is internal and read and written through OpenEndChargeInterval, which
        /// maps null and Interval.None to Monthly.
        /// </summary>
        [DataMember]
        internal Nullable<int> coOpenEndINTid
        {
            get { return _coOpenEndINTid; }
            set
            {
                if (_coOpenEndINTid != value)
                {
                    _coOpenEndINTid = value;
                    OnPropertyChanged("coOpenEndINTid");
                }
            }
        }
        private Nullable<int> _coOpenEndINTid;
    
        [DataMember]
        public Nullable<DateTime> OpenEndNextDate
        {
            get { return _openEndNextDate; }
            set
            {
                if (_openEndNextDate != value)
                {
                    _openEndNextDate = value;
                    OnPropertyChanged("OpenEndNextDate");
                }
            }
        }
        private Nullable<DateTime> _openEndNextDate;
    
        [DataMember]
        public Nullable<DateTime> OpenEndFinalDate
        {
            get { return _openEndFinalDate; }
            set
            {
                if (_openEndFinalDate != value)
                {
                    _openEndFinalDate = value;
                    OnPropertyChanged("OpenEndFinalDate");
                }
            }
        }
        private Nullable<DateTime> _openEndFinalDate;
    
        [DataMember]
        public Nullable<DateTime> PaidInFullDate
        {
            get { return _paidInFullDate; }
            set
            {
                if (_paidInFullDate != value)
                {
                    _paidInFullDate = value;
                    OnPropertyChanged("PaidInFullDate");
                }
            }
        }
        private Nullable<DateTime> _paidInFullDate;

        /// <summary>
        /// Contract1 holds the child contracts of this one. It is created on first read with
        /// FixupContract1 attached, so a caller never sees null and every later Add or Remove runs
        /// the fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<Contract> Contract1
        {
            get
            {
                if (_contract1 == null)
                {
                    _contract1 = new TrackableCollection<Contract>();
                    _contract1.CollectionChanged += FixupContract1;
                }
                return _contract1;
            }
            set
            {
                if (!ReferenceEquals(_contract1, value))
                {
                    // Once tracking is on, replacing the whole collection is refused. Added and
                    // removed items are recorded one by one through the collection's events, and a
                    // swapped-in collection would bypass that.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is moved from the old collection to the new one. Otherwise the
                    // old collection would keep running fixups against this contract after it was
                    // replaced.
                    if (_contract1 != null)
                    {
                        _contract1.CollectionChanged -= FixupContract1;
                    }
                    _contract1 = value;
                    if (_contract1 != null)
                    {
                        _contract1.CollectionChanged += FixupContract1;
                    }
                    // Navigation changes raise PropertyChanged without marking the entity
                    // Modified. Any resulting key change goes through a scalar setter that does
                    // mark it.
                    OnNavigationPropertyChanged("Contract1");
                }
            }
        }
        private TrackableCollection<Contract> _contract1;

        /// <summary>
        /// Contract2 is the parent contract. Its setter stores the new reference first and then
        /// calls FixupContract2 with the old one, so the fixup reads the new parent through the
        /// property.
        /// </summary>
        [DataMember]
        public Contract Contract2
        {
            get
            {
                return _contract2;
            }
            set
            {
                // Reference equality rather than value equality decides whether anything changed.
                // Assigning the same object again therefore returns here, and this stops the
                // mutual updates between FixupContract2 and FixupContract1 from looping.
                if (!ReferenceEquals(_contract2, value))
                {
                    var previousValue = _contract2;
                    _contract2 = value;
                    FixupContract2(previousValue);
                    OnNavigationPropertyChanged("Contract2");
                }
            }
        }
        private Contract _contract2;

        /// <summary>
        /// InsuranceDetails follows the same lazy-creation and handler rules as Contract1. Reading
        /// it, for example through InsuranceLinkId, creates an empty collection if none exists.
        /// </summary>
        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetails;

        /// <summary>
        /// Tranzactions holds this contract's transactions. FixupTranzactions sets each added
        /// item's Contract to this contract and clears it on removal.
        /// </summary>
        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                if (_tranzactions == null)
                {
                    _tranzactions = new TrackableCollection<Transaction>();
                    _tranzactions.CollectionChanged += FixupTranzactions;
                }
                return _tranzactions;
            }
            set
            {
                if (!ReferenceEquals(_tranzactions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;

        /// <summary>
        /// Phase follows the same store-then-fixup order as Contract2. FixupPhase keeps
        /// Phase.Contracts and PhaseId consistent with the object assigned here.
        /// </summary>
        [DataMember]
        public Phase Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                if (!ReferenceEquals(_phase, value))
                {
                    var previousValue = _phase;
                    _phase = value;
                    FixupPhase(previousValue);
                    OnNavigationPropertyChanged("Phase");
                }
            }
        }
        private Phase _phase;

        /// <summary>
        /// Assigning Patient moves this contract from the previous patient's Contracts to the new
        /// one's and writes PatientId through FixupPatient.
        /// </summary>
        [DataMember]
        public PatientModel Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;

        /// <summary>
        /// Assigning ResParty moves this contract between the parties' Contracts collections and
        /// writes ResponsiblePartyId through FixupResParty.
        /// </summary>
        [DataMember]
        public ResponsiblePartyModel ResParty
        {
            get
            {
                return _resParty;
            }
            set
            {
                if (!ReferenceEquals(_resParty, value))
                {
                    var previousValue = _resParty;
                    _resParty = value;
                    FixupResParty(previousValue);
                    OnNavigationPropertyChanged("ResParty");
                }
            }
        }
        private ResponsiblePartyModel _resParty;

        /// <summary>
        /// ContractGroups is many-to-many. FixupContractGroups adds this contract to each added
        /// group's Contracts and removes it from each removed group's Contracts, instead of setting
        /// a single back-reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<ContractGroup> ContractGroups
        {
            get
            {
                if (_contractGroups == null)
                {
                    _contractGroups = new TrackableCollection<ContractGroup>();
                    _contractGroups.CollectionChanged += FixupContractGroups;
                }
                return _contractGroups;
            }
            set
            {
                if (!ReferenceEquals(_contractGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_contractGroups != null)
                    {
                        _contractGroups.CollectionChanged -= FixupContractGroups;
                    }
                    _contractGroups = value;
                    if (_contractGroups != null)
                    {
                        _contractGroups.CollectionChanged += FixupContractGroups;
                    }
                    OnNavigationPropertyChanged("ContractGroups");
                }
            }
        }
        private TrackableCollection<ContractGroup> _contractGroups;

        /// <summary>
        /// Assigning LateFee moves this contract between the late fees' Contracts collections and
        /// writes LateFeeId through FixupLateFee.
        /// </summary>
        [DataMember]
        public LateFee LateFee
        {
            get
            {
                return _lateFee;
            }
            set
            {
                if (!ReferenceEquals(_lateFee, value))
                {
                    var previousValue = _lateFee;
                    _lateFee = value;
                    FixupLateFee(previousValue);
                    OnNavigationPropertyChanged("LateFee");
                }
            }
        }
        private LateFee _lateFee;

        /// <summary>
        /// AutoReceipts uses the one-to-many fixup. Each added receipt gets Contract set to this
        /// contract, and a removed receipt loses it only if it still points here.
        /// </summary>
        [DataMember]
        public TrackableCollection<AutoReceiptModel> AutoReceipts
        {
            get
            {
                if (_autoReceipts == null)
                {
                    _autoReceipts = new TrackableCollection<AutoReceiptModel>();
                    _autoReceipts.CollectionChanged += FixupAutoReceipts;
                }
                return _autoReceipts;
            }
            set
            {
                if (!ReferenceEquals(_autoReceipts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged -= FixupAutoReceipts;
                    }
                    _autoReceipts = value;
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged += FixupAutoReceipts;
                    }
                    OnNavigationPropertyChanged("AutoReceipts");
                }
            }
        }
        private TrackableCollection<AutoReceiptModel> _autoReceipts;

        /// <summary>
        /// Assigning TranzactionAccount writes its Id into coLastPaymentAccount, or null when
        /// cleared, through FixupTranzactionAccount.
        /// </summary>
        [DataMember]
        public PaymentAccountModel TranzactionAccount
        {
            get
            {
                return _tranzactionAccount;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionAccount, value))
                {
                    var previousValue = _tranzactionAccount;
                    _tranzactionAccount = value;
                    FixupTranzactionAccount(previousValue);
                    OnNavigationPropertyChanged("TranzactionAccount");
                }
            }
        }
        private PaymentAccountModel _tranzactionAccount;

        /// <summary>
        /// OrthoBancLinks uses the same one-to-many fixup as AutoReceipts, through
        /// FixupOrthoBancLinks.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrthoBancLink> OrthoBancLinks
        {
            get
            {
                if (_orthoBancLinks == null)
                {
                    _orthoBancLinks = new TrackableCollection<OrthoBancLink>();
                    _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                }
                return _orthoBancLinks;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancLinks, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged -= FixupOrthoBancLinks;
                    }
                    _orthoBancLinks = value;
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                    }
                    OnNavigationPropertyChanged("OrthoBancLinks");
                }
            }
        }
        private TrackableCollection<OrthoBancLink> _orthoBancLinks;

        /// <summary>
        /// ContractClasses is many-to-many like ContractGroups. FixupContractClasses edits each
        /// class's Contracts collection directly.
        /// </summary>
        [DataMember]
        public TrackableCollection<ContractClass> ContractClasses
        {
            get
            {
                if (_contractClasses == null)
                {
                    _contractClasses = new TrackableCollection<ContractClass>();
                    _contractClasses.CollectionChanged += FixupContractClasses;
                }
                return _contractClasses;
            }
            set
            {
                if (!ReferenceEquals(_contractClasses, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_contractClasses != null)
                    {
                        _contractClasses.CollectionChanged -= FixupContractClasses;
                    }
                    _contractClasses = value;
                    if (_contractClasses != null)
                    {
                        _contractClasses.CollectionChanged += FixupContractClasses;
                    }
                    OnNavigationPropertyChanged("ContractClasses");
                }
            }
        }
        private TrackableCollection<ContractClass> _contractClasses;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Every scalar change moves the state to Modified, whatever ChangeTrackingEnabled is. The
        /// exceptions are an Added entity, which stays Added so it is still inserted as new, and a
        /// Deleted entity, which stays Deleted while ClearNavigationProperties nulls its keys.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// This raises the event only. The tracker state is left alone because a navigation change
        /// shows up as a key change, a recorded original value or a collection record.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The private backing event lets OnPropertyChanged and OnNavigationPropertyChanged raise
        /// notifications, while subscribers attach through the public PropertyChanged accessors
        /// below.
        /// </summary>
        event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// INotifyPropertyChanged.PropertyChanged event to allow object to fully participate in change tracking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// The ObjectChangeTracker for this entity.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // The tracker is created on first read and subscribed to HandleObjectStateChanging.
            // Because setters read ChangeTracker, the first property assignment already creates
            // it.
            get
            {
                if (_changeTracker == null)
                {
                   _changeTracker = new ObjectChangeTracker();
                   _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Replacing the tracker moves the state-changing subscription to the new instance, so
            // deletion handling follows whichever tracker is current. Assigning null drops it, and
            // the next read creates a fresh tracker.
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker; 
    
        /// <summary>
        /// When the state is about to become Deleted, all relationships are cut, so the deleted
        /// contract no longer appears in any related entity's collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
    
    
        /// <summary>
        /// Returns whether this entity is currently being deserialized from an object stream.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Fires when deserialization begins.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Every Fixup method and key setter checks this flag, so values arriving from the
            // stream are stored without touching the other side of a relationship.
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Fires after deserialization completes.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // After deserialization completes, tracking is switched on. This means a received
            // contract's Id can then change only in the Added state, and its collections can no
            // longer be replaced.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion
        #region ChangeTracking Methods
        /// <summary>
        /// Collections are emptied with Clear, so their change events run the matching Fixup
        /// handlers for the removed items. References are set to null, so each reference Fixup
        /// removes this contract from the inverse collection and nulls the key. The key setters
        /// then leave the Deleted state unchanged.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Contract1.Clear();
            Contract2 = null;
            InsuranceDetails.Clear();
            Tranzactions.Clear();
            Phase = null;
            Patient = null;
            ResParty = null;
            ContractGroups.Clear();
            LateFee = null;
            AutoReceipts.Clear();
            TranzactionAccount = null;
            OrthoBancLinks.Clear();
            ContractClasses.Clear();
        }

        /// <summary>
        /// FixupContract2 runs after Contract2 has been replaced and receives the old parent. Every
        /// call in this class uses the default skipKeys of false, so clearing the parent also nulls
        /// ParentContractId.
        /// </summary>
        private void FixupContract2(Contract previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removing this contract from the old parent's Contract1 raises that collection's
            // event. The old parent's FixupContract1 then sees this contract's Contract2 already
            // pointing elsewhere and does not null it.
            if (previousValue != null && previousValue.Contract1.Contains(this))
            {
                previousValue.Contract1.Remove(this);
            }

            if (Contract2 != null)
            {
                // The Contains test stops duplicates. Adding to the parent's Contract1 runs the
                // parent's FixupContract1, which assigns Contract2 = parent. That assignment
                // returns at once because the reference is already equal.
                if (!Contract2.Contract1.Contains(this))
                {
                    Contract2.Contract1.Add(this);
                }
                // Writing the parent's Id keeps the key in step. Because it equals Contract2.Id,
                // the ParentContractId setter keeps Contract2 instead of clearing it.
                ParentContractId = Contract2.Id;
            }
            else if (!skipKeys)
            {
                ParentContractId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new parent, the change has been undone and
                // the entry is removed. Trace: parent A set to B records A; setting B back to A
                // finds A recorded and equal, so the entry goes and nothing stays pending. Any
                // other change records the previous value through RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Contract2") && ReferenceEquals(ChangeTracker.OriginalValues["Contract2"], Contract2))
                {
                    ChangeTracker.OriginalValues.Remove("Contract2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Contract2", previousValue);
                }
                // A newly linked parent that is not yet tracked starts tracking, so later edits to
                // it are recorded as well.
                if (Contract2 != null && !Contract2.ChangeTracker.ChangeTrackingEnabled)
                {
                    Contract2.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupPhase follows the same steps as FixupContract2, with Phase.Contracts as the inverse
        /// collection, PhaseId as the key and "Phase" as the original-value entry.
        /// </summary>
        private void FixupPhase(Phase previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Contracts.Contains(this))
            {
                previousValue.Contracts.Remove(this);
            }

            if (Phase != null)
            {
                if (!Phase.Contracts.Contains(this))
                {
                    Phase.Contracts.Add(this);
                }
                PhaseId = Phase.Id;
            }
            else if (!skipKeys)
            {
                PhaseId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Phase") && ReferenceEquals(ChangeTracker.OriginalValues["Phase"], Phase))
                {
                    ChangeTracker.OriginalValues.Remove("Phase");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Phase", previousValue);
                }
                if (Phase != null && !Phase.ChangeTracker.ChangeTrackingEnabled)
                {
                    Phase.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupPatient applies the same steps to Patient.Contracts, PatientId and the "Patient"
        /// original-value entry.
        /// </summary>
        private void FixupPatient(PatientModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Contracts.Contains(this))
            {
                previousValue.Contracts.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.Contracts.Contains(this))
                {
                    Patient.Contracts.Add(this);
                }
                PatientId = Patient.Id;
            }
            else if (!skipKeys)
            {
                PatientId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient") && ReferenceEquals(ChangeTracker.OriginalValues["Patient"], Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupResParty applies the same steps to ResParty.Contracts, ResponsiblePartyId and the
        /// "ResParty" entry.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Contracts.Contains(this))
            {
                previousValue.Contracts.Remove(this);
            }

            if (ResParty != null)
            {
                if (!ResParty.Contracts.Contains(this))
                {
                    ResParty.Contracts.Add(this);
                }
                ResponsiblePartyId = ResParty.Id;
            }
            else if (!skipKeys)
            {
                ResponsiblePartyId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty") && ReferenceEquals(ChangeTracker.OriginalValues["ResParty"], ResParty))
                {
                    ChangeTracker.OriginalValues.Remove("ResParty");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResParty", previousValue);
                }
                if (ResParty != null && !ResParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResParty.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupLateFee applies the same steps to LateFee.Contracts, LateFeeId and the "LateFee"
        /// entry.
        /// </summary>
        private void FixupLateFee(LateFee previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Contracts.Contains(this))
            {
                previousValue.Contracts.Remove(this);
            }

            if (LateFee != null)
            {
                if (!LateFee.Contracts.Contains(this))
                {
                    LateFee.Contracts.Add(this);
                }
                LateFeeId = LateFee.Id;
            }
            else if (!skipKeys)
            {
                LateFeeId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("LateFee") && ReferenceEquals(ChangeTracker.OriginalValues["LateFee"], LateFee))
                {
                    ChangeTracker.OriginalValues.Remove("LateFee");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LateFee", previousValue);
                }
                if (LateFee != null && !LateFee.ChangeTracker.ChangeTrackingEnabled)
                {
                    LateFee.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupTranzactionAccount applies the same steps to TranzactionAccount.Contracts and the
        /// "TranzactionAccount" entry, with coLastPaymentAccount as the key.
        /// </summary>
        private void FixupTranzactionAccount(PaymentAccountModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Contracts.Contains(this))
            {
                previousValue.Contracts.Remove(this);
            }

            if (TranzactionAccount != null)
            {
                if (!TranzactionAccount.Contracts.Contains(this))
                {
                    TranzactionAccount.Contracts.Add(this);
                }
                coLastPaymentAccount = TranzactionAccount.Id;
            }
            else if (!skipKeys)
            {
                coLastPaymentAccount = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount") && ReferenceEquals(ChangeTracker.OriginalValues["TranzactionAccount"], TranzactionAccount))
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAccount");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAccount", previousValue);
                }
                if (TranzactionAccount != null && !TranzactionAccount.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAccount.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupContract1 runs for each change to Contract1. Added children get this contract as
        /// their parent, and removed children lose it only if they still point here. While tracking
        /// is on, each change is also recorded on this contract's tracker.
        /// </summary>
        private void FixupContract1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    // Setting the child's Contract2 runs the child's FixupContract2. That sets its
                    // ParentContractId to this Id, takes it out of any earlier parent's Contract1,
                    // and finds it already in this collection, so it is not added twice.
                    item.Contract2 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Untracked children start tracking before the addition is recorded,
                            // so a child created with tracking off is still followed once it joins
                            // a tracked parent.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contract1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    // The check matters when a child moves. Trace: child.Contract2 = other removes
                    // the child from this Contract1, and this handler then finds child.Contract2
                    // already equal to other, so it leaves the new parent in place.
                    if (ReferenceEquals(item.Contract2, this))
                    {
                        item.Contract2 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contract1", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupInsuranceDetails follows the same one-to-many steps as FixupContract1, through each
        /// detail's Contract property and the "InsuranceDetails" collection record.
        /// </summary>
        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.Contract = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Contract, this))
                    {
                        item.Contract = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupTranzactions follows the same one-to-many steps, through each transaction's
        /// Contract property and the "Tranzactions" record.
        /// </summary>
        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    item.Contract = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    if (ReferenceEquals(item.Contract, this))
                    {
                        item.Contract = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupContractGroups has no single back-reference to set. It adds this contract to each
        /// new group's Contracts and removes it from each removed group's. The Contains tests stop
        /// the group's own handler from adding or removing a second time.
        /// </summary>
        private void FixupContractGroups(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ContractGroup item in e.NewItems)
                {
                    if (!item.Contracts.Contains(this))
                    {
                        item.Contracts.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ContractGroups", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ContractGroup item in e.OldItems)
                {
                    if (item.Contracts.Contains(this))
                    {
                        item.Contracts.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContractGroups", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupAutoReceipts follows the one-to-many steps through each receipt's Contract property
        /// and the "AutoReceipts" record.
        /// </summary>
        private void FixupAutoReceipts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (AutoReceiptModel item in e.NewItems)
                {
                    item.Contract = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AutoReceipts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (AutoReceiptModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Contract, this))
                    {
                        item.Contract = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AutoReceipts", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupOrthoBancLinks follows the one-to-many steps through each link's Contract property
        /// and the "OrthoBancLinks" record.
        /// </summary>
        private void FixupOrthoBancLinks(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (OrthoBancLink item in e.NewItems)
                {
                    item.Contract = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (OrthoBancLink item in e.OldItems)
                {
                    if (ReferenceEquals(item.Contract, this))
                    {
                        item.Contract = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }
        }

        /// <summary>
        /// FixupContractClasses mirrors FixupContractGroups for ContractClass items, editing each
        /// class's Contracts collection and recording under "ContractClasses".
        /// </summary>
        private void FixupContractClasses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ContractClass item in e.NewItems)
                {
                    if (!item.Contracts.Contains(this))
                    {
                        item.Contracts.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ContractClasses", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ContractClass item in e.OldItems)
                {
                    if (item.Contracts.Contains(this))
                    {
                        item.Contracts.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContractClasses", item);
                    }
                }
            }
        }

        #endregion

        #region Custom Properties

        /// <summary>
        /// InsuranceLinkId reads only the first insurance detail. An empty collection gives 0, and
        /// a first detail with a null ResPartyLinkId also gives 0, so the two cases cannot be told
        /// apart.
        /// </summary>
        public int InsuranceLinkId
        {
            get
            {
                if (InsuranceDetails.Count == 0)
                {
                    return 0;
                }
                return InsuranceDetails[0].ResPartyLinkId ?? 0;
            }
        }

        /// <summary>
        /// IsInsurance is true only when InsuranceFlag is exactly 1, so a stored 2 reads as false.
        /// The setter writes 1 or 0 through InsuranceFlag, which raises its own event only when the
        /// byte changes, and then always raises IsInsurance.
        /// </summary>
        public bool IsInsurance
        {
            get { return InsuranceFlag == 1; }
            set
            {
                InsuranceFlag = (byte)(value ? 1 : 0);
                OnPropertyChanged("IsInsurance");
            }
        }

        /// <summary>
        /// PostLateFee is not a DataMember, so it is not serialized. Every assignment, even of the
        /// same value, goes through OnPropertyChanged, so an Unchanged entity becomes Modified.
        /// </summary>
        public bool PostLateFee
        {
            get { return _postLateFee; }
            set
            {
                _postLateFee = value;
                OnPropertyChanged("PostLateFee");
            }
        }
        private bool _postLateFee;

        /// <summary>
        /// InsuranceCompanyId is a plain auto-property. It is not serialized, raises no event and
        /// does not mark the entity Modified.
        /// </summary>
        public int InsuranceCompanyId { get; set; }

        /// <summary>
        /// A null stored interval reads as Monthly, and Interval.None is stored as Monthly, so None
        /// never comes back from the getter. Any other stored int is cast to Interval unchecked. A
        /// set raises coOpenEndINTid when the stored value changes, then always raises
        /// OpenEndChargeInterval.
        /// </summary>
        public Interval OpenEndChargeInterval
        {
            get
            {
                if (!coOpenEndINTid.HasValue)
                {
                    return Interval.Monthly;
                }
                return (Interval)coOpenEndINTid.Value;
            }
            set
            {
                if (value == Interval.None)
                {
                    coOpenEndINTid = (int)Interval.Monthly;
                }
                else
                {
                    coOpenEndINTid = (int)value;
                }
                OnPropertyChanged("OpenEndChargeInterval");
            }
        }

        /// <summary>
        /// Null passes through unchanged in both directions. Otherwise the getter casts the stored
        /// decimal to Money, and the setter stores the Money's Amount. Each set raises
        /// coOpenEndAmount when the decimal changes, then always raises OpenEndAmount.
        /// </summary>
        public Nullable<Money> OpenEndAmount
        {
            get
            {
                if (!coOpenEndAmount.HasValue)
                {
                    return null;
                }
                return (Money)coOpenEndAmount.Value;
            }
            set
            {
                coOpenEndAmount = value.HasValue ? value.Value.Amount : (Nullable<decimal>)null;
                OnPropertyChanged("OpenEndAmount");
            }
        }

        /// <summary>
        /// LastLateFee is serialized but has no fixup, no event and no link to LastLateFeeChargeId,
        /// so setting one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public Transaction LastLateFee { get; set; }

        #endregion

    }
}
