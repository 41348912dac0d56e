/*
 * Holds one financial transaction row as a serializable entity that keeps its foreign-key ints,
 * its object references and the related objects' back-collections consistent, and that reports
 * changes to an ObjectChangeTracker. Scalar setters go through OnPropertyChanged, which also moves
 * the tracker to Modified. Key setters also drop a loaded reference whose Id no longer matches.
 * Reference setters call a Fixup method that moves this row between the old and new owner's
 * Tranzactions, copies the owner's Id into the key, and records original values while tracking is
 * on. Collection properties attach a CollectionChanged handler that points each added item back at
 * this row; while deserializing every fixup returns early, and OnDeserializedMethod then switches
 * tracking on.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Financial;
    using Dorvolor.DataTypes.FinancialInterfaces;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)] 
    [KnownType(typeof(ResponsiblePartyModel))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(Office))]
    [KnownType(typeof(MiscellaneousCharge))]
    [KnownType(typeof(ElectronicClaim))]
    [KnownType(typeof(BulkPayment))]
    [KnownType(typeof(OrthoBancDeposit))]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(AutoReceiptDetailModel))]
    [KnownType(typeof(PaymentAccountModel))]
    [KnownType(typeof(EftDetail))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(CreditCardDetail))]
    [KnownType(typeof(CreditCardDetail))]
    [KnownType(typeof(EftDetail))]
    [KnownType(typeof(TranzactionAdjustment))]
    [KnownType(typeof(InsuranceDetail))]
    [KnownType(typeof(Thumbnail))]
    [KnownType(typeof(Contract))]
    public partial class Transaction: IObjectWithChangeTracker, INotifyPropertyChanged, Dorvolor.DataTypes.DataModel.FinancialInterfaces.IProcessedReceipt
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Once ChangeTracker.ChangeTrackingEnabled is true, the key can only change
                    // while the state is Added. A tracked row in state Modified with Id 5 throws
                    // here when assigned 6, whereas an untracked row or a just-added one takes the
                    // new value. Assigning the current value never reaches this check because of
                    // the equality test above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    // The key change is reported like any scalar, so for an untracked row whose
                    // state is neither Added nor Deleted, OnPropertyChanged also sets the state to
                    // Modified.
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public DateTimeOffset EntryDate
        {
            get { return _entryDate; }
            set
            {
                // Plain scalar pattern: an equal value does nothing, and a different one is stored
                // and then reported. Reporting moves the tracker to Modified unless it is Added or
                // Deleted. DateTimeOffset equality compares instants, so the same moment given
                // with another offset counts as equal and raises nothing.
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }
        private DateTimeOffset _entryDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int EntryOperator
        {
            get { return _entryOperator; }
            set
            {
                // Same plain pattern; no reference property is tied to this value, so nothing else
                // is adjusted or recorded with the tracker.
                if (_entryOperator != value)
                {
                    _entryOperator = value;
                    OnPropertyChanged("EntryOperator");
                }
            }
        }
        private int _entryOperator;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    // The previous key goes to the tracker before the field is overwritten, so the
                    // value recorded is the one in place before this assignment.
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    // A key that no longer matches the loaded Patient drops the reference so the
                    // two cannot disagree. With Patient.Id 4 and PatientId set to 9, Patient
                    // becomes null, and FixupPatient takes this row out of that patient's
                    // Tranzactions. Because FixupPatient has no branch for a null patient, it
                    // leaves the key alone, and 9 is then stored below. While IsDeserializing is
                    // true the reference is left in place, matching the fixups, which do nothing
                    // then.
                    if (!IsDeserializing && Patient != null && Patient.Id != value)
                    {
                        Patient = null;
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int ContractId
        {
            get { return _contractId; }
            set
            {
                if (_contractId != value)
                {
                    // The old key is recorded first, and the Contract reference is dropped only if
                    // its Id differs from the new key outside deserialization. FixupContract does
                    // not touch ContractId when the reference becomes null, so the incoming value
                    // is the one that remains.
                    ChangeTracker.RecordOriginalValue("ContractId", _contractId);
                    if (!IsDeserializing && Contract != null && Contract.Id != value)
                    {
                        Contract = null;
                    }
                    _contractId = value;
                    OnPropertyChanged("ContractId");
                }
            }
        }
        private int _contractId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    // Same key-versus-reference check as PatientId, applied to ResParty. A
                    // ResParty whose Id already equals the new key is kept, which is what lets
                    // FixupResParty copy ResParty.Id into this property without losing the
                    // reference it just set.
                    if (!IsDeserializing && ResParty != null && ResParty.Id != value)
                    {
                        ResParty = null;
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int OfficeId
        {
            get { return _officeId; }
            set
            {
                if (_officeId != value)
                {
                    ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
                    // Office is cleared only on a mismatch. FixupOffice calls this setter with
                    // Office.Id, and because the Ids then match, the reference survives and the
                    // setter only records and stores the key.
                    if (!IsDeserializing && Office != null && Office.Id != value)
                    {
                        Office = null;
                    }
                    _officeId = value;
                    OnPropertyChanged("OfficeId");
                }
            }
        }
        private int _officeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (_orthodontistId != value)
                {
                    ChangeTracker.RecordOriginalValue("OrthodontistId", _orthodontistId);
                    // Orthodontist follows the same rule: the reference is kept when its Id equals
                    // the new key; otherwise it is nulled and FixupOrthodontist detaches this row
                    // from the previous orthodontist's Tranzactions.
                    if (!IsDeserializing && Orthodontist != null && Orthodontist.Id != value)
                    {
                        Orthodontist = null;
                    }
                    _orthodontistId = value;
                    OnPropertyChanged("OrthodontistId");
                }
            }
        }
        private int _orthodontistId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trIDid
        {
            get { return _trIDid; }
            set
            {
                if (_trIDid != value)
                {
                    ChangeTracker.RecordOriginalValue("trIDid", _trIDid);
                    // Nullable key, so the comparison is lifted and a null value never equals
                    // InsuranceDetail.Id; it always drops a loaded InsuranceDetail. Setting 9
                    // while InsuranceDetail.Id is 4 nulls the reference, and FixupInsuranceDetail
                    // then sets trIDid to null, re-entering this setter while the field still
                    // holds 4. Once that inner call returns, the outer one overwrites the field
                    // with 9. The final key is 9 and the reference is null.
                    if (!IsDeserializing && InsuranceDetail != null && InsuranceDetail.Id != value)
                    {
                        InsuranceDetail = null;
                    }
                    _trIDid = value;
                    OnPropertyChanged("trIDid");
                }
            }
        }
        private Nullable<int> _trIDid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public DateTime trDate
        {
            get { return _trDate; }
            // The setter is internal, so outside this assembly the date changes only through Date
            // and ExplicitDate, which first force DateTimeKind.Unspecified. DateTime equality
            // compares ticks and ignores Kind, so re-assigning the same ticks with a different
            // Kind raises nothing.
            internal set
            {
                if (_trDate != value)
                {
                    _trDate = value;
                    OnPropertyChanged("trDate");
                }
            }
        }
        private DateTime _trDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public string Description
        {
            get { return _description; }
            set
            {
                // String inequality here is by content, so assigning a different string instance
                // with the same text is not reported.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public decimal trAmt
        {
            get { return _trAmt; }
            // Internal setter; the Amount property converts a Money to its decimal Amount before
            // writing here.
            internal set
            {
                if (_trAmt != value)
                {
                    _trAmt = value;
                    OnPropertyChanged("trAmt");
                }
            }
        }
        private decimal _trAmt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int ReportNumber
        {
            // The backing field _reportNumber is declared with the constructor and starts at -1,
            // so a new instance reports -1 until a real number is assigned.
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trTRAid
        {
            get { return _trTRAid; }
            set
            {
                if (_trTRAid != value)
                {
                    ChangeTracker.RecordOriginalValue("trTRAid", _trTRAid);
                    // The old key is recorded, then TranzactionAdjustment is dropped when its Id
                    // differs. A null here always differs from a loaded adjustment's Id.
                    // FixupTranzactionAdjustment then re-enters this setter to null the key before
                    // the outer call stores the new value.
                    if (!IsDeserializing && TranzactionAdjustment != null && TranzactionAdjustment.Id != value)
                    {
                        TranzactionAdjustment = null;
                    }
                    _trTRAid = value;
                    OnPropertyChanged("trTRAid");
                }
            }
        }
        private Nullable<int> _trTRAid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> trMSCid
        {
            get { return _trMSCid; }
            internal set
            {
                if (_trMSCid != value)
                {
                    ChangeTracker.RecordOriginalValue("trMSCid", _trMSCid);
                    // Public read but internal write; MiscellaneousChargeId exposes it with 0
                    // standing for null. A mismatch with MiscCharge.Id clears MiscCharge, and that
                    // fixup removes this row from the charge's Tranzactions.
                    if (!IsDeserializing && MiscCharge != null && MiscCharge.Id != value)
                    {
                        MiscCharge = null;
                    }
                    _trMSCid = value;
                    OnPropertyChanged("trMSCid");
                }
            }
        }
        private Nullable<int> _trMSCid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trTRTid
        {
            get { return _trTRTid; }
            set
            {
                // No reference property is tied to this key, so unlike its neighbours nothing is
                // recorded with the tracker and nothing is cleared. ReceiptType reads and writes
                // it as an enum, mapping 0 to null.
                if (_trTRTid != value)
                {
                    _trTRTid = value;
                    OnPropertyChanged("trTRTid");
                }
            }
        }
        private Nullable<int> _trTRTid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trCCDid
        {
            get { return _trCCDid; }
            set
            {
                if (_trCCDid != value)
                {
                    ChangeTracker.RecordOriginalValue("trCCDid", _trCCDid);
                    // CreditCardDetail is matched against the new key like the other nullable
                    // keys. IsProcessed tests whether CreditCardDetail or EftDetail is non-null,
                    // so moving this key to a different Id turns IsProcessed false unless
                    // EftDetail is still set.
                    if (!IsDeserializing && CreditCardDetail != null && CreditCardDetail.Id != value)
                    {
                        CreditCardDetail = null;
                    }
                    _trCCDid = value;
                    OnPropertyChanged("trCCDid");
                }
            }
        }
        private Nullable<int> _trCCDid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trEFDid
        {
            get { return _trEFDid; }
            set
            {
                if (_trEFDid != value)
                {
                    ChangeTracker.RecordOriginalValue("trEFDid", _trEFDid);
                    // A mismatch with EftDetail.Id drops EftDetail. FixupEftDetail then removes
                    // this row from that detail's Tranzactions and nulls this key before the new
                    // value is written.
                    if (!IsDeserializing && EftDetail != null && EftDetail.Id != value)
                    {
                        EftDetail = null;
                    }
                    _trEFDid = value;
                    OnPropertyChanged("trEFDid");
                }
            }
        }
        private Nullable<int> _trEFDid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> trBPid
        {
            get { return _trBPid; }
            internal set
            {
                if (_trBPid != value)
                {
                    ChangeTracker.RecordOriginalValue("trBPid", _trBPid);
                    // Outside this assembly the key is written only through BulkPaymentId, where 0
                    // means null. A key that disagrees with BulkPayment.Id clears BulkPayment.
                    if (!IsDeserializing && BulkPayment != null && BulkPayment.Id != value)
                    {
                        BulkPayment = null;
                    }
                    _trBPid = value;
                    OnPropertyChanged("trBPid");
                }
            }
        }
        private Nullable<int> _trBPid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal Nullable<int> trTACid
        {
            get { return _trTACid; }
            set
            {
                if (_trTACid != value)
                {
                    ChangeTracker.RecordOriginalValue("trTACid", _trTACid);
                    // AccountId and TransactionAccountId both land here. A new key unequal to
                    // TranzactionAccount.Id clears TranzactionAccount and takes this row out of
                    // that account's Tranzactions.
                    if (!IsDeserializing && TranzactionAccount != null && TranzactionAccount.Id != value)
                    {
                        TranzactionAccount = null;
                    }
                    _trTACid = value;
                    OnPropertyChanged("trTACid");
                }
            }
        }
        private Nullable<int> _trTACid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> trLinkedTRid
        {
            get { return _trLinkedTRid; }
            internal set
            {
                if (_trLinkedTRid != value)
                {
                    ChangeTracker.RecordOriginalValue("trLinkedTRid", _trLinkedTRid);
                    // This is the key of the self-reference Tranzaction2. A mismatch nulls
                    // Tranzaction2, and FixupTranzaction2 then removes this row from the linked
                    // transaction's Tranzaction1, so the other side no longer lists it.
                    if (!IsDeserializing && Tranzaction2 != null && Tranzaction2.Id != value)
                    {
                        Tranzaction2 = null;
                    }
                    _trLinkedTRid = value;
                    OnPropertyChanged("trLinkedTRid");
                }
            }
        }
        private Nullable<int> _trLinkedTRid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<DateTimeOffset> ChangeDate
        {
            get { return _changeDate; }
            set
            {
                // Lifted comparison: null to a date, a date to null, and one date to another are
                // all changes, but null to null is not. Two values for the same instant at
                // different offsets compare equal.
                if (_changeDate != value)
                {
                    _changeDate = value;
                    OnPropertyChanged("ChangeDate");
                }
            }
        }
        private Nullable<DateTimeOffset> _changeDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> ChangeOperator
        {
            get { return _changeOperator; }
            set
            {
                if (_changeOperator != value)
                {
                    _changeOperator = value;
                    OnPropertyChanged("ChangeOperator");
                }
            }
        }
        private Nullable<int> _changeOperator;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                if (_thumbnailId != value)
                {
                    ChangeTracker.RecordOriginalValue("ThumbnailId", _thumbnailId);
                    // This key is tied to SignatureThumbnail. A mismatch drops SignatureThumbnail,
                    // and its fixup removes this row from that thumbnail's Tranzactions.
                    if (!IsDeserializing && SignatureThumbnail != null && SignatureThumbnail.Id != value)
                    {
                        SignatureThumbnail = null;
                    }
                    _thumbnailId = value;
                    OnPropertyChanged("ThumbnailId");
                }
            }
        }
        private Nullable<int> _thumbnailId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public decimal AdjustedAmount
        {
            get { return _adjustedAmount; }
            set
            {
                // Decimal equality compares numeric value, so 10.0 and 10.00 compare equal and the
                // second assignment is not reported.
                if (_adjustedAmount != value)
                {
                    _adjustedAmount = value;
                    OnPropertyChanged("AdjustedAmount");
                }
            }
        }
        private decimal _adjustedAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> DeletedReportNumber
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
        private Nullable<int> _deletedReportNumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> AutoReceiptDetailId
        {
            get { return _autoReceiptDetailId; }
            set
            {
                if (_autoReceiptDetailId != value)
                {
                    ChangeTracker.RecordOriginalValue("AutoReceiptDetailId", _autoReceiptDetailId);
                    // Publicly writable, unlike several other nullable keys here. A value unequal
                    // to AutoReceiptDetail.Id clears AutoReceiptDetail before storing.
                    if (!IsDeserializing && AutoReceiptDetail != null && AutoReceiptDetail.Id != value)
                    {
                        AutoReceiptDetail = null;
                    }
                    _autoReceiptDetailId = value;
                    OnPropertyChanged("AutoReceiptDetailId");
                }
            }
        }
        private Nullable<int> _autoReceiptDetailId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> PaymentOfficeId
        {
            get { return _paymentOfficeId; }
            set
            {
                // Unlike OfficeId, no reference is attached to this key, so it is neither recorded
                // with the tracker nor checked against any object.
                if (_paymentOfficeId != value)
                {
                    _paymentOfficeId = value;
                    OnPropertyChanged("PaymentOfficeId");
                }
            }
        }
        private Nullable<int> _paymentOfficeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<int> PaymentOrthodontistid
        {
            get { return _paymentOrthodontistid; }
            set
            {
                if (_paymentOrthodontistid != value)
                {
                    _paymentOrthodontistid = value;
                    OnPropertyChanged("PaymentOrthodontistid");
                }
            }
        }
        private Nullable<int> _paymentOrthodontistid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int ReportingOfficeId
        {
            get { return _reportingOfficeId; }
            // Readable everywhere but writable only inside this assembly; no reference property
            // follows it.
            internal set
            {
                if (_reportingOfficeId != value)
                {
                    _reportingOfficeId = value;
                    OnPropertyChanged("ReportingOfficeId");
                }
            }
        }
        private int _reportingOfficeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        internal int ReportingOrthodontistId
        {
            get { return _reportingOrthodontistId; }
            set
            {
                if (_reportingOrthodontistId != value)
                {
                    _reportingOrthodontistId = value;
                    OnPropertyChanged("ReportingOrthodontistId");
                }
            }
        }
        private int _reportingOrthodontistId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int DepositReportNumber
        {
            get { return _depositReportNumber; }
            // The constructor sets this to -1, so a new instance starts at -1 rather than 0.
            set
            {
                if (_depositReportNumber != value)
                {
                    _depositReportNumber = value;
                    OnPropertyChanged("DepositReportNumber");
                }
            }
        }
        private int _depositReportNumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool IsInternalAdjustment
        {
            get { return _isInternalAdjustment; }
            set
            {
                if (_isInternalAdjustment != value)
                {
                    _isInternalAdjustment = value;
                    OnPropertyChanged("IsInternalAdjustment");
                }
            }
        }
        private bool _isInternalAdjustment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool IsPortalPayment
        {
            get { return _isPortalPayment; }
            set
            {
                if (_isPortalPayment != value)
                {
                    _isPortalPayment = value;
                    OnPropertyChanged("IsPortalPayment");
                }
            }
        }
        private bool _isPortalPayment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool IsOpenEndCharge
        {
            get { return _isOpenEndCharge; }
            set
            {
                if (_isOpenEndCharge != value)
                {
                    _isOpenEndCharge = value;
                    OnPropertyChanged("IsOpenEndCharge");
                }
            }
        }
        private bool _isOpenEndCharge;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public DateTime LinkedTransactionDate
        {
            get { return _linkedTransactionDate; }
            set
            {
                // Kept independently of trLinkedTRid and Tranzaction2; nothing in this class
                // copies the linked transaction's date here.
                if (_linkedTransactionDate != value)
                {
                    _linkedTransactionDate = value;
                    OnPropertyChanged("LinkedTransactionDate");
                }
            }
        }
        private DateTime _linkedTransactionDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // This is only a stored flag. Setting it goes through OnPropertyChanged, which can
                // mark the tracker Modified but never Deleted, and it does not clear references;
                // HandleObjectStateChanging does that when the tracker itself moves to Deleted.
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }
        }
        private bool _isDeleted;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public CreditCardDetail CreditCardDetail
        {
            get { return _creditCardDetail; }
            set
            {
                // Only a different object reference counts as a change. The field is written
                // before FixupCreditCardDetail runs because the fixup reads the new value from the
                // property and receives the old one as its argument. Reversing the order would
                // make it see the old detail in both places.
                if (!ReferenceEquals(_creditCardDetail, value))
                {
                    var previousValue = _creditCardDetail;
                    _creditCardDetail = value;
                    FixupCreditCardDetail(previousValue);
                    // The tracker state is not touched here. Any state change comes from the key
                    // setter that the fixup calls and from the original-value bookkeeping inside
                    // the fixup.
                    OnNavigationPropertyChanged("CreditCardDetail");
                }
            }
        }
        private CreditCardDetail _creditCardDetail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public EftDetail EftDetail
        {
            get { return _eftDetail; }
            set
            {
                // Same ordering as CreditCardDetail: store the new object, run FixupEftDetail with
                // the previous one, then notify.
                if (!ReferenceEquals(_eftDetail, value))
                {
                    var previousValue = _eftDetail;
                    _eftDetail = value;
                    FixupEftDetail(previousValue);
                    OnNavigationPropertyChanged("EftDetail");
                }
            }
        }
        private EftDetail _eftDetail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<Transaction> Tranzaction1
        {
            get
            {
                // Created on first read with its handler attached, so callers never see null and
                // every later Add or Remove passes through FixupTranzaction1.
                if (_tranzaction1 == null)
                {
                    _tranzaction1 = new TrackableCollection<Transaction>();
                    _tranzaction1.CollectionChanged += FixupTranzaction1;
                }
                return _tranzaction1;
            }
            set
            {
                if (!ReferenceEquals(_tranzaction1, value))
                {
                    // Replacing the collection while tracking is on throws. That leaves Add and
                    // Remove, both seen by FixupTranzaction1, as the only way to change its
                    // contents then.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so changes to a
                    // detached collection no longer reach this row. Assigning null is allowed, and
                    // the next read then creates a fresh empty collection.
                    if (_tranzaction1 != null)
                    {
                        _tranzaction1.CollectionChanged -= FixupTranzaction1;
                    }
                    _tranzaction1 = value;
                    if (_tranzaction1 != null)
                    {
                        _tranzaction1.CollectionChanged += FixupTranzaction1;
                    }
                    OnNavigationPropertyChanged("Tranzaction1");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzaction1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Transaction Tranzaction2
        {
            get { return _tranzaction2; }
            set
            {
                // Tranzaction2 points at another Transaction. FixupTranzaction2 adds this row to
                // that transaction's Tranzaction1, so the two properties are the two ends of one
                // self-referencing link.
                if (!ReferenceEquals(_tranzaction2, value))
                {
                    var previousValue = _tranzaction2;
                    _tranzaction2 = value;
                    FixupTranzaction2(previousValue);
                    OnNavigationPropertyChanged("Tranzaction2");
                }
            }
        }
        private Transaction _tranzaction2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TranzactionAdjustment TranzactionAdjustment
        {
            get { return _tranzactionAdjustment; }
            set
            {
                // Store, fix up, notify; FixupTranzactionAdjustment keeps trTRAid and the
                // adjustment's Tranzactions in step with the new value.
                if (!ReferenceEquals(_tranzactionAdjustment, value))
                {
                    var previousValue = _tranzactionAdjustment;
                    _tranzactionAdjustment = value;
                    FixupTranzactionAdjustment(previousValue);
                    OnNavigationPropertyChanged("TranzactionAdjustment");
                }
            }
        }
        private TranzactionAdjustment _tranzactionAdjustment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public InsuranceDetail InsuranceDetail
        {
            get { return _insuranceDetail; }
            set
            {
                // FixupInsuranceDetail copies the new detail's Id into trIDid, or nulls trIDid
                // when the detail is cleared.
                if (!ReferenceEquals(_insuranceDetail, value))
                {
                    var previousValue = _insuranceDetail;
                    _insuranceDetail = value;
                    FixupInsuranceDetail(previousValue);
                    OnNavigationPropertyChanged("InsuranceDetail");
                }
            }
        }
        private InsuranceDetail _insuranceDetail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Thumbnail SignatureThumbnail
        {
            get { return _signatureThumbnail; }
            set
            {
                // The fixup maintains ThumbnailId and the thumbnail's Tranzactions.
                if (!ReferenceEquals(_signatureThumbnail, value))
                {
                    var previousValue = _signatureThumbnail;
                    _signatureThumbnail = value;
                    FixupSignatureThumbnail(previousValue);
                    OnNavigationPropertyChanged("SignatureThumbnail");
                }
            }
        }
        private Thumbnail _signatureThumbnail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Contract Contract
        {
            get { return _contract; }
            set
            {
                // Contract, Patient, ResParty, Orthodontist and Office use fixups with no null-key
                // branch, since their keys are non-nullable ints. Setting this to null detaches
                // the row from the contract but keeps ContractId.
                if (!ReferenceEquals(_contract, value))
                {
                    var previousValue = _contract;
                    _contract = value;
                    FixupContract(previousValue);
                    OnNavigationPropertyChanged("Contract");
                }
            }
        }
        private Contract _contract;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public PatientModel Patient
        {
            get { return _patient; }
            set
            {
                // FixupPatient moves this row between patients' Tranzactions and copies the new
                // Patient.Id into PatientId; a null patient leaves PatientId unchanged.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public ResponsiblePartyModel ResParty
        {
            get { return _resParty; }
            set
            {
                // FixupResParty updates ResponsiblePartyId from the new party; clearing the
                // reference does not clear the key.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Orthodontist Orthodontist
        {
            get { return _orthodontist; }
            set
            {
                // FixupOrthodontist updates OrthodontistId from the new orthodontist's Id; setting
                // null leaves the key as it was.
                if (!ReferenceEquals(_orthodontist, value))
                {
                    var previousValue = _orthodontist;
                    _orthodontist = value;
                    FixupOrthodontist(previousValue);
                    OnNavigationPropertyChanged("Orthodontist");
                }
            }
        }
        private Orthodontist _orthodontist;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Office Office
        {
            get { return _office; }
            set
            {
                // FixupOffice updates OfficeId from the new office; setting null leaves OfficeId
                // as it was.
                if (!ReferenceEquals(_office, value))
                {
                    var previousValue = _office;
                    _office = value;
                    FixupOffice(previousValue);
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public MiscellaneousCharge MiscCharge
        {
            get { return _miscCharge; }
            set
            {
                // Setting another charge updates trMSCid, and setting null clears trMSCid as well.
                if (!ReferenceEquals(_miscCharge, value))
                {
                    var previousValue = _miscCharge;
                    _miscCharge = value;
                    FixupMiscCharge(previousValue);
                    OnNavigationPropertyChanged("MiscCharge");
                }
            }
        }
        private MiscellaneousCharge _miscCharge;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public AutoReceiptDetailModel AutoReceiptDetail
        {
            get { return _autoReceiptDetail; }
            set
            {
                // The fixup maintains AutoReceiptDetailId, nulling it when the reference is
                // cleared.
                if (!ReferenceEquals(_autoReceiptDetail, value))
                {
                    var previousValue = _autoReceiptDetail;
                    _autoReceiptDetail = value;
                    FixupAutoReceiptDetail(previousValue);
                    OnNavigationPropertyChanged("AutoReceiptDetail");
                }
            }
        }
        private AutoReceiptDetailModel _autoReceiptDetail;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public PaymentAccountModel TranzactionAccount
        {
            get { return _tranzactionAccount; }
            set
            {
                // Changing this account also changes what AccountId and TransactionAccountId
                // return, since both read trTACid.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<ElectronicClaim> InsuranceElectronics
        {
            get
            {
                // Lazily created like Tranzaction1. FixupInsuranceElectronics sets the Tranzaction
                // property of each item added here to this row.
                if (_insuranceElectronics == null)
                {
                    _insuranceElectronics = new TrackableCollection<ElectronicClaim>();
                    _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                }
                return _insuranceElectronics;
            }
            set
            {
                if (!ReferenceEquals(_insuranceElectronics, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged -= FixupInsuranceElectronics;
                    }
                    _insuranceElectronics = value;
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                    }
                    OnNavigationPropertyChanged("InsuranceElectronics");
                }
            }
        }
        private TrackableCollection<ElectronicClaim> _insuranceElectronics;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public BulkPayment BulkPayment
        {
            get { return _bulkPayment; }
            set
            {
                // BulkPaymentId reads the key this fixup maintains and returns 0 once the payment
                // is cleared.
                if (!ReferenceEquals(_bulkPayment, value))
                {
                    var previousValue = _bulkPayment;
                    _bulkPayment = value;
                    FixupBulkPayment(previousValue);
                    OnNavigationPropertyChanged("BulkPayment");
                }
            }
        }
        private BulkPayment _bulkPayment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<OrthoBancDeposit> OrthoBancDeposits
        {
            get
            {
                // Two collections hold OrthoBancDeposit items. This one is wired to
                // FixupOrthoBancDeposits, which sets each item's TranzactionId scalar.
                // OrthoBancDeposits_1 uses a handler that sets the item's Tranzaction reference
                // instead.
                if (_orthoBancDeposits == null)
                {
                    _orthoBancDeposits = new TrackableCollection<OrthoBancDeposit>();
                    _orthoBancDeposits.CollectionChanged += FixupOrthoBancDeposits;
                }
                return _orthoBancDeposits;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancDeposits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancDeposits != null)
                    {
                        _orthoBancDeposits.CollectionChanged -= FixupOrthoBancDeposits;
                    }
                    _orthoBancDeposits = value;
                    if (_orthoBancDeposits != null)
                    {
                        _orthoBancDeposits.CollectionChanged += FixupOrthoBancDeposits;
                    }
                    OnNavigationPropertyChanged("OrthoBancDeposits");
                }
            }
        }
        private TrackableCollection<OrthoBancDeposit> _orthoBancDeposits;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<OrthoBancDeposit> OrthoBancDeposits_1
        {
            get
            {
                // Same lazy creation and swap rules as the other collections, wired to
                // FixupOrthoBancDeposits_1.
                if (_orthoBancDeposits_1 == null)
                {
                    _orthoBancDeposits_1 = new TrackableCollection<OrthoBancDeposit>();
                    _orthoBancDeposits_1.CollectionChanged += FixupOrthoBancDeposits_1;
                }
                return _orthoBancDeposits_1;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancDeposits_1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancDeposits_1 != null)
                    {
                        _orthoBancDeposits_1.CollectionChanged -= FixupOrthoBancDeposits_1;
                    }
                    _orthoBancDeposits_1 = value;
                    if (_orthoBancDeposits_1 != null)
                    {
                        _orthoBancDeposits_1.CollectionChanged += FixupOrthoBancDeposits_1;
                    }
                    OnNavigationPropertyChanged("OrthoBancDeposits_1");
                }
            }
        }
        private TrackableCollection<OrthoBancDeposit> _orthoBancDeposits_1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                // Patients added here have LastReceiptTranzaction set to this row by
                // FixupPatients.
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Any scalar change moves the tracker to Modified, except that Added stays Added and
            // Deleted stays Deleted, so new or removed rows keep their state.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                // Listeners are called after the state update, so a handler already sees Modified.
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            // Navigation changes only notify listeners and leave ChangeTracker.State untouched.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Private backing delegate. The public PropertyChanged event forwards subscriptions to it,
        /// and both notification methods invoke it only when someone has subscribed.
        /// </summary>
        event PropertyChangedEventHandler _propertyChanged;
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first access and subscribed to
                // HandleObjectStateChanging, so even an instance built without one reacts to being
                // moved to Deleted.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the subscription, so only the current tracker can
                // trigger ClearNavigationProperties. Assigning null removes it, and the next read
                // then builds a new tracker.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted triggers anything. All references and collections of this row
            // are emptied through ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This runs before members are read, so every setter and fixup that checks
            // IsDeserializing sees true while incoming values are applied.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // The flag is cleared after all members are read, and tracking is switched on, so an
            // object arriving through DataContract deserialization records later changes without
            // an explicit call.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each of the fifteen null assignments goes through its property setter and fixup,
            // detaching this row from the owner's Tranzactions. Nullable keys such as trCCDid
            // become null, while non-nullable keys such as PatientId keep their values because
            // those fixups have no null branch.
            CreditCardDetail = null;
            EftDetail = null;
            // Collections are emptied in place with Clear rather than replaced, because replacing
            // them throws while tracking is enabled.
            Tranzaction1.Clear();
            Tranzaction2 = null;
            TranzactionAdjustment = null;
            InsuranceDetail = null;
            SignatureThumbnail = null;
            Contract = null;
            Patient = null;
            ResParty = null;
            Orthodontist = null;
            Office = null;
            MiscCharge = null;
            AutoReceiptDetail = null;
            TranzactionAccount = null;
            InsuranceElectronics.Clear();
            BulkPayment = null;
            OrthoBancDeposits.Clear();
            OrthoBancDeposits_1.Clear();
            Patients.Clear();
        }

        #endregion
        #region Association Fixup
    
        private void FixupCreditCardDetail(CreditCardDetail previousValue, bool skipKeys = false)
        {
            // During deserialization this returns before touching any collection, key or original
            // value.
            if (IsDeserializing)
            {
                return;
            }
    
            // The row leaves the previous detail's Tranzactions first. The Contains check keeps
            // Remove from running for a row that was never listed there.
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (CreditCardDetail != null)
            {
                // The row is added only if absent, so assigning the same detail again cannot list
                // the row twice.
                if (!CreditCardDetail.Tranzactions.Contains(this))
                {
                    CreditCardDetail.Tranzactions.Add(this);
                }
                // Copying the Id goes through the trCCDid setter. Since the Id now matches
                // CreditCardDetail.Id, that setter keeps the reference and only records and stores
                // the key.
                trCCDid = CreditCardDetail.Id;
            }
            else if (!skipKeys)
            {
                // When the reference is cleared, the key is cleared too unless skipKeys is true;
                // every call in this class uses the default false.
                trCCDid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original for CreditCardDetail is the object now assigned, the
                // change has been undone and the entry is removed; otherwise the previous object
                // is recorded. For example, changing A to B records A, and setting it back to A
                // finds A as the original and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("CreditCardDetail")
                    && ChangeTracker.OriginalValues["CreditCardDetail"] == CreditCardDetail)
                {
                    ChangeTracker.OriginalValues.Remove("CreditCardDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CreditCardDetail", previousValue);
                }
                // A detail linked while this row is tracked is switched to tracking too, so both
                // sides of the link are tracked.
                if (CreditCardDetail != null && !CreditCardDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    CreditCardDetail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same sequence as FixupCreditCardDetail, applied to EftDetail and trEFDid: leave the old
        /// detail's Tranzactions, join the new one's, copy or clear the key, update original
        /// values, and start tracking on the new detail.
        /// </summary>
        private void FixupEftDetail(EftDetail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (EftDetail != null)
            {
                if (!EftDetail.Tranzactions.Contains(this))
                {
                    EftDetail.Tranzactions.Add(this);
                }
                trEFDid = EftDetail.Id;
            }
            else if (!skipKeys)
            {
                trEFDid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EftDetail")
                    && ChangeTracker.OriginalValues["EftDetail"] == EftDetail)
                {
                    ChangeTracker.OriginalValues.Remove("EftDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EftDetail", previousValue);
                }
                if (EftDetail != null && !EftDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    EftDetail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Both ends are Transaction objects: this row is removed from the old linked transaction's
        /// Tranzaction1 and added to the new one's, and trLinkedTRid follows the new Id. Adding to
        /// Tranzaction1 raises FixupTranzaction1 on the other transaction, which assigns this row's
        /// Tranzaction2 to the same reference it already holds, so that setter does nothing
        /// further.
        /// </summary>
        private void FixupTranzaction2(Transaction previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzaction1.Contains(this))
            {
                previousValue.Tranzaction1.Remove(this);
            }
    
            if (Tranzaction2 != null)
            {
                if (!Tranzaction2.Tranzaction1.Contains(this))
                {
                    Tranzaction2.Tranzaction1.Add(this);
                }
                trLinkedTRid = Tranzaction2.Id;
            }
            else if (!skipKeys)
            {
                trLinkedTRid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Tranzaction2")
                    && ChangeTracker.OriginalValues["Tranzaction2"] == Tranzaction2)
                {
                    ChangeTracker.OriginalValues.Remove("Tranzaction2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Tranzaction2", previousValue);
                }
                if (Tranzaction2 != null && !Tranzaction2.ChangeTracker.ChangeTrackingEnabled)
                {
                    Tranzaction2.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for TranzactionAdjustment, keeping trTRAid and the adjustment's Tranzactions
        /// in step.
        /// </summary>
        private void FixupTranzactionAdjustment(TranzactionAdjustment previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (TranzactionAdjustment != null)
            {
                if (!TranzactionAdjustment.Tranzactions.Contains(this))
                {
                    TranzactionAdjustment.Tranzactions.Add(this);
                }
                trTRAid = TranzactionAdjustment.Id;
            }
            else if (!skipKeys)
            {
                trTRAid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAdjustment")
                    && ChangeTracker.OriginalValues["TranzactionAdjustment"] == TranzactionAdjustment)
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAdjustment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAdjustment", previousValue);
                }
                if (TranzactionAdjustment != null && !TranzactionAdjustment.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAdjustment.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for InsuranceDetail and trIDid.
        /// </summary>
        private void FixupInsuranceDetail(InsuranceDetail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (InsuranceDetail != null)
            {
                if (!InsuranceDetail.Tranzactions.Contains(this))
                {
                    InsuranceDetail.Tranzactions.Add(this);
                }
                trIDid = InsuranceDetail.Id;
            }
            else if (!skipKeys)
            {
                trIDid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceDetail")
                    && ChangeTracker.OriginalValues["InsuranceDetail"] == InsuranceDetail)
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceDetail", previousValue);
                }
                if (InsuranceDetail != null && !InsuranceDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceDetail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for SignatureThumbnail; the key written is ThumbnailId.
        /// </summary>
        private void FixupSignatureThumbnail(Thumbnail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (SignatureThumbnail != null)
            {
                if (!SignatureThumbnail.Tranzactions.Contains(this))
                {
                    SignatureThumbnail.Tranzactions.Add(this);
                }
                ThumbnailId = SignatureThumbnail.Id;
            }
            else if (!skipKeys)
            {
                ThumbnailId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SignatureThumbnail")
                    && ChangeTracker.OriginalValues["SignatureThumbnail"] == SignatureThumbnail)
                {
                    ChangeTracker.OriginalValues.Remove("SignatureThumbnail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SignatureThumbnail", previousValue);
                }
                if (SignatureThumbnail != null && !SignatureThumbnail.ChangeTracker.ChangeTrackingEnabled)
                {
                    SignatureThumbnail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Fixups for the five non-nullable keys take no skipKeys argument and have no branch for a
        /// null reference. Setting Contract to null removes this row from the old contract's
        /// Tranzactions, but ContractId keeps its last value.
        /// </summary>
        private void FixupContract(Contract previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (Contract != null)
            {
                if (!Contract.Tranzactions.Contains(this))
                {
                    Contract.Tranzactions.Add(this);
                }
                // ContractId's setter sees a matching Contract.Id and therefore keeps the
                // reference set just before.
                ContractId = Contract.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Contract")
                    && ChangeTracker.OriginalValues["Contract"] == Contract)
                {
                    ChangeTracker.OriginalValues.Remove("Contract");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Contract", previousValue);
                }
                if (Contract != null && !Contract.ChangeTracker.ChangeTrackingEnabled)
                {
                    Contract.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Like FixupContract: this row moves between patients' Tranzactions and Patient.Id is
        /// copied into PatientId, but the key is never cleared here.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Tranzactions.Contains(this))
                {
                    Patient.Tranzactions.Add(this);
                }
                // PatientId's setter finds Patient.Id equal to the new key, so the reference
                // survives this write.
                PatientId = Patient.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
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
        /// Like FixupContract, for ResParty and ResponsiblePartyId.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (ResParty != null)
            {
                if (!ResParty.Tranzactions.Contains(this))
                {
                    ResParty.Tranzactions.Add(this);
                }
                ResponsiblePartyId = ResParty.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty")
                    && ChangeTracker.OriginalValues["ResParty"] == ResParty)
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
        /// Like FixupContract, for Orthodontist and OrthodontistId.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.Tranzactions.Contains(this))
                {
                    Orthodontist.Tranzactions.Add(this);
                }
                OrthodontistId = Orthodontist.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Orthodontist")
                    && ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist)
                {
                    ChangeTracker.OriginalValues.Remove("Orthodontist");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Orthodontist", previousValue);
                }
                if (Orthodontist != null && !Orthodontist.ChangeTracker.ChangeTrackingEnabled)
                {
                    Orthodontist.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Like FixupContract, for Office and OfficeId.
        /// </summary>
        private void FixupOffice(Office previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.Tranzactions.Contains(this))
                {
                    Office.Tranzactions.Add(this);
                }
                OfficeId = Office.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This is a nullable key again, so clearing MiscCharge also sets trMSCid to null through
        /// its internal setter.
        /// </summary>
        private void FixupMiscCharge(MiscellaneousCharge previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (MiscCharge != null)
            {
                if (!MiscCharge.Tranzactions.Contains(this))
                {
                    MiscCharge.Tranzactions.Add(this);
                }
                trMSCid = MiscCharge.Id;
            }
            else if (!skipKeys)
            {
                trMSCid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MiscCharge")
                    && ChangeTracker.OriginalValues["MiscCharge"] == MiscCharge)
                {
                    ChangeTracker.OriginalValues.Remove("MiscCharge");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MiscCharge", previousValue);
                }
                if (MiscCharge != null && !MiscCharge.ChangeTracker.ChangeTrackingEnabled)
                {
                    MiscCharge.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same nullable-key steps for AutoReceiptDetail and AutoReceiptDetailId.
        /// </summary>
        private void FixupAutoReceiptDetail(AutoReceiptDetailModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (AutoReceiptDetail != null)
            {
                if (!AutoReceiptDetail.Tranzactions.Contains(this))
                {
                    AutoReceiptDetail.Tranzactions.Add(this);
                }
                AutoReceiptDetailId = AutoReceiptDetail.Id;
            }
            else if (!skipKeys)
            {
                AutoReceiptDetailId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AutoReceiptDetail")
                    && ChangeTracker.OriginalValues["AutoReceiptDetail"] == AutoReceiptDetail)
                {
                    ChangeTracker.OriginalValues.Remove("AutoReceiptDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AutoReceiptDetail", previousValue);
                }
                if (AutoReceiptDetail != null && !AutoReceiptDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    AutoReceiptDetail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same nullable-key steps for TranzactionAccount and trTACid.
        /// </summary>
        private void FixupTranzactionAccount(PaymentAccountModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (TranzactionAccount != null)
            {
                if (!TranzactionAccount.Tranzactions.Contains(this))
                {
                    TranzactionAccount.Tranzactions.Add(this);
                }
                trTACid = TranzactionAccount.Id;
            }
            else if (!skipKeys)
            {
                trTACid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount")
                    && ChangeTracker.OriginalValues["TranzactionAccount"] == TranzactionAccount)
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
        /// Same nullable-key steps for BulkPayment and trBPid.
        /// </summary>
        private void FixupBulkPayment(BulkPayment previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Tranzactions.Contains(this))
            {
                previousValue.Tranzactions.Remove(this);
            }
    
            if (BulkPayment != null)
            {
                if (!BulkPayment.Tranzactions.Contains(this))
                {
                    BulkPayment.Tranzactions.Add(this);
                }
                trBPid = BulkPayment.Id;
            }
            else if (!skipKeys)
            {
                trBPid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("BulkPayment")
                    && ChangeTracker.OriginalValues["BulkPayment"] == BulkPayment)
                {
                    ChangeTracker.OriginalValues.Remove("BulkPayment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("BulkPayment", previousValue);
                }
                if (BulkPayment != null && !BulkPayment.ChangeTracker.ChangeTrackingEnabled)
                {
                    BulkPayment.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This handles Tranzaction1, the transactions that point at this one through Tranzaction2.
        /// It does nothing while deserializing.
        /// </summary>
        private void FixupTranzaction1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    // Each new item's Tranzaction2 is set to this row. The item's
                    // FixupTranzaction2 finds it already in this collection, so it is not added
                    // twice, and it copies this row's Id into the item's trLinkedTRid.
                    item.Tranzaction2 = this;
                    // Items start tracking and are recorded as collection additions only when this
                    // row is tracking; otherwise the link is made without recording.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzaction1", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    // The item is unlinked only if it still points here. An item already moved to
                    // another transaction keeps its new link.
                    if (ReferenceEquals(item.Tranzaction2, this))
                    {
                        item.Tranzaction2 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Whether the removal is recorded depends on tracking being enabled on
                        // this row, not on the item.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzaction1", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same flow for ElectronicClaim items, using their Tranzaction property as the
        /// back-reference.
        /// </summary>
        private void FixupInsuranceElectronics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ElectronicClaim item in e.NewItems)
                {
                    item.Tranzaction = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ElectronicClaim item in e.OldItems)
                {
                    // Only a claim that still names this row is unlinked.
                    if (ReferenceEquals(item.Tranzaction, this))
                    {
                        item.Tranzaction = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Unlike the other handlers, this one writes the item's scalar TranzactionId from this
        /// row's Id instead of setting a reference. An item added while Id is still 0, as on a
        /// fresh instance, receives 0.
        /// </summary>
        private void FixupOrthoBancDeposits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancDeposit item in e.NewItems)
                {
                    item.TranzactionId = Id;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancDeposits", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OrthoBancDeposit item in e.OldItems)
                {
                    // On removal the key is set to null without checking which transaction the
                    // item currently names.
                    item.TranzactionId = null;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancDeposits", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// This handles OrthoBancDeposits_1. It points each added deposit's Tranzaction reference
        /// at this row and, on removal, clears it only if it still points here.
        /// </summary>
        private void FixupOrthoBancDeposits_1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancDeposit item in e.NewItems)
                {
                    item.Tranzaction = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancDeposits_1", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OrthoBancDeposit item in e.OldItems)
                {
                    if (ReferenceEquals(item.Tranzaction, this))
                    {
                        item.Tranzaction = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancDeposits_1", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// This handles Patients. Added patients get LastReceiptTranzaction set to this row, and
        /// removed ones lose it only if it is still this row.
        /// </summary>
        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.LastReceiptTranzaction = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.LastReceiptTranzaction, this))
                    {
                        item.LastReceiptTranzaction = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        #endregion
    }
}
