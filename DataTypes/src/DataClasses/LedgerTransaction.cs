/*
 * Holds one ledger entry as a data contract: identifiers, dates, amount, type enums and optional
 * card or EFT payment detail, and it serves every charge, receipt and adjustment interface listed.
 * CreditCardDetail and EftDetail are registered as known types for the data contract serializer.
 * Members marked DataMember are serialized; IsSelected and GroupingId are not. Some setters raise
 * PropertyChanged through RaisePropertyChanged, so subscribers see changes to Note, the open-end,
 * deleted and selected flags, ReportNumber, Date, EftDetail and Amount. The remaining
 * auto-properties change without notice. The other partial class files build FeeType, CanAdjust,
 * Charge and similar views on top of these fields.
 */
using System;
using System.ComponentModel;

using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataModel.FinancialInterfaces;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.FinancialInterfaces;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [KnownType(typeof(CreditCardDetail))]
    [KnownType(typeof(EftDetail))]
    public partial class LedgerTransaction : INotifyPropertyChanged, IContractCharge, IMiscChargeAdjustment, IMiscCharge, IProcessedReceipt, IReceiptAdjustment, IReceipt, ITransaction, IAdjustment
    {
		#region Public Properties
        [DataMember]
        public string AdjustmentName { get; set; }

        [DataMember]
        public string Description { get; set; }

		[DataMember]
        public string PatientName { get; set; }
		#endregion

        /// <summary>
        /// This backing field lets the setter raise a change notification, and the other private
        /// fields below serve the same purpose.
        /// </summary>
        private string _note;

		[DataMember]            
        public string Note 
        {
            get { return _note; }
            set
            {
                _note = value;
                RaisePropertyChanged("Note");
            }
        }

        private bool _isOpenEndCharge;

		[DataMember]            
        public bool IsOpenEndCharge
        {
           get { return _isOpenEndCharge; }
          set
          {
             _isOpenEndCharge = value;
             RaisePropertyChanged("IsOpenEndCharge");
          }
        }

 		/// <summary>
 		/// The value is computed from AdjustmentId: 0 gives false and 7 gives true. The empty
 		/// setter lets the member be assigned, including during deserialization, without changing
 		/// anything.
 		/// </summary>
 		[DataMember]            
        public bool IsAdjustment { get { return AdjustmentId > 0; } set { } }
        
	    /// <summary>
	    /// This flag decides which of Charge and Receipt carries Amount and whether IsReceipt
	    /// holds, and setting it raises no notification.
	    /// </summary>
	    [DataMember]            
        public bool IsCharge { get; set; }

        private bool _isDeleted;

		[DataMember]            
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged("IsDeleted");
            }
        }

		[DataMember]            
        public bool IsFix { get; set; }

		[DataMember]            
        public bool IsFrozen { get; set; }

        /// <summary>
        /// This property is not a DataMember, so selection state is not serialized and reads false
        /// on a deserialized copy.
        /// </summary>
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        
        #region Public Ints
		/// <summary>
		/// IsAdjustment reads this value, and any positive number marks the entry as an adjustment.
		/// </summary>
		[DataMember]            
        public int AdjustmentId { get; set; }

        [DataMember]
        public int BulkPaymentId { get; set; }

		[DataMember]            
        public int ContractId { get; set; }

		[DataMember]            
        public int PatientId { get; set; }
        
		[DataMember]            
        public int ResponsiblePartyId { get; set; }

		[DataMember]            
        public int DepositReportNumber { get; set; }
        
		[DataMember]            
        public int EntryOperatorId { get; set; }

        /// <summary>
        /// Without DataMember, GroupingId is left out of serialization and reads 0 after
        /// deserialization.
        /// </summary>
        public int GroupingId { get; set; }
        
		[DataMember]            
        public int InsuranceDetailId { get; set; }
        
		[DataMember]            
        public int LinkedTransactionId { get; set; }
        
		[DataMember]            
        public int MiscellaneousChargeId { get; set; }
        
		[DataMember]            
        public int OfficeId { get; set; }
        
		[DataMember]            
        public int OrthodontistId { get; set; }

        private int _reportNumber;

		[DataMember]            
        public int ReportNumber
        {
            get { return _reportNumber; }
            set
            {
                _reportNumber = value;
                RaisePropertyChanged("ReportNumber");
            }
        }
        
		[DataMember]            
        public int TransactionAccountId { get; set; }
        
		[DataMember]            
        public int TransactionId { get; set; }
        #endregion
        
        #region Public DateTimes
        private DateTime _date;
        
		[DataMember]            
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                RaisePropertyChanged("Date");
            }
        }

        [DataMember]
        public DateTime LinkedTransactionDate { get; set; }
        #endregion

        #region Public Objects
        private EftDetail _eftDetail;

		[DataMember]            
        public CreditCardDetail CreditCardDetail { get; set; }

        /// <summary>
        /// Only EftDetail notifies on change, while CreditCardDetail is a plain auto-property, even
        /// though both feed IsProcessed.
        /// </summary>
        [DataMember]
        public EftDetail EftDetail
        {
            get { return _eftDetail; }
            set
            {
                _eftDetail = value;
                RaisePropertyChanged("EftDetail");
            }
        }

        [DataMember]
        public Guid? MiscellaneousChargeGroup { get; set; }
        
		[DataMember]
		public LedgerAccount ParentAccount { get; set; }
        #endregion
		
		#region Public Money

        private Money _amount;

        /// <summary>
        /// Setting Amount raises only "Amount"; derived members such as Charge, Receipt and
        /// CanAdjust get no notification of their own.
        /// </summary>
        [DataMember]            
        public Money Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                RaisePropertyChanged("Amount");
            }
        }

		[DataMember]            
        public Money RunningBalance { get; set; }
		#endregion

		#region Public Enums
		[DataMember]
        public TransactionType Type { get; set; }

        [DataMember]
        public TranzactionReceiptType ReceiptType { get; set; }
        
		/// <summary>
		/// Null means no contract fee type: FeeType then reports PatientResponsibility and
		/// CanAdjust may be true, while any value here blocks adjustment.
		/// </summary>
		[DataMember] 
        public TreatmentFeeType? ContractFeeType { get; set; }
		#endregion

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This does nothing when no handler is subscribed. Callers pass the property name as a
        /// string literal, so renaming a property means updating its string too.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
		#endregion
    }
}
