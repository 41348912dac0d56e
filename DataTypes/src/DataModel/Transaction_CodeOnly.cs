/*
 * Adds members to Transaction that present its nullable foreign keys as plain ints where 0 means
 * none, its decimal amounts as Money, its date with DateTimeKind.Unspecified, and its receipt type
 * as an enum. The constructor sets the report numbers to -1. Every wrapper writes through the
 * underlying property, so key checks, reference clearing and tracker state updates still apply.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.Financial;
    using Dorvolor.DataTypes.FinancialInterfaces;

    // Transaction
    public
    partial class Transaction : Dorvolor.DataTypes.DataModel.FinancialInterfaces.IProcessedReceipt, IReceipt, ITransaction
    {
        /// <summary>
        /// Starts at -1, so ReportNumber reads -1 before anything is assigned.
        /// </summary>
        private int _reportNumber = -1;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Transaction"/> class.
        /// </summary>
        public Transaction()
        {
            // ReportNumber already holds -1, so only DepositReportNumber actually changes and is
            // reported through OnPropertyChanged.
            this.DepositReportNumber = this.ReportNumber = -1;
        }

        #endregion

        /// <summary>
        /// Gets or sets the transaction account ID; zero means none.
        /// </summary>
        public int AccountId
        {
            get
            {
                // A null key comes back as 0; trTACid 7 reads as 7.
                return this.trTACid ?? 0;
            }

            set
            {
                // 0 is stored as null and any other value as itself. The wrapper's own
                // notification is raised even when trTACid did not change, and that call also
                // marks the tracker Modified unless it is Added or Deleted.
                this.trTACid = value != 0 ? (int?)value : null;
                this.OnPropertyChanged("AccountId");
            }
        }

		public Money AdjustedAmountWrapper
		{
			get
			{
				// This relies on a conversion from decimal to Money; the setter keeps only
				// value.Amount.
				return this.AdjustedAmount;
			}

			set
			{
				this.AdjustedAmount = value.Amount;
				this.OnPropertyChanged("AdjustedAmountWrapper");
			}
		}

        public int AdjustmentId
        {
            get
            {
                return this.trTRAid ?? 0;
            }

			set
			{
				this.trTRAid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("AdjustmentId");
			}
        }

		public Money Amount
		{
			get
			{
				return this.trAmt;
			}

			set
			{
				this.trAmt = value.Amount;
				this.OnPropertyChanged("Amount");
			}
		}

        public int BulkPaymentId
        {
            get
            {
                return this.trBPid ?? 0;
            }

			set
			{
				this.trBPid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("BulkPaymentId");
			}
        }

        public int CreditCardDetailId
        {
            get
            {
                return this.trCCDid ?? 0;
            }

			set
			{
				this.trCCDid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("CreditCardDetailId");
			}
        }

        public int EftDetailId
        {
            get
            {
                return this.trEFDid ?? 0;
            }

			set
			{
				this.trEFDid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("EftDetailId");
			}
        }

        /// <summary>
        /// Gets the underlying date of the transaction (deprecated).
        /// </summary>
        public DateTime? ExplicitDate
        {
            get
            {
                // The default DateTime reads as null; any other value comes back with its Kind set
                // to Unspecified.
                if (this.trDate == default (DateTime))
                {
                    return null;
                }
                
                return DateTime.SpecifyKind(this.trDate, DateTimeKind.Unspecified);
            }

            set
            {
				// A null value leaves trDate as it was, yet the Date notification is raised either
				// way.
				if (value.HasValue)
				{
					this.trDate = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
				}

				this.OnPropertyChanged("Date");
            }
        }

        public int InsuranceDetailId
        {
            get
            {
                return this.trIDid ?? 0;
            }

			set
			{
				this.trIDid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("InsuranceDetailId");
			}
        }

        public bool IsProcessed
        {
            get
            {
                // True when a credit card or EFT detail reference is loaded; the keys alone do not
                // count.
                return this.CreditCardDetail != null || this.EftDetail != null;
            }
        }

        /// <summary>
        /// Tranzaction2 ID
        /// </summary>
        public int LinkedTransactionId 
        {
            get
            {
                return this.trLinkedTRid ?? 0;
            }

			set
			{
				this.trLinkedTRid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("LinkedTransactionId");
			}
        }

        public int MiscellaneousChargeId
        {
            get
            {
                return this.trMSCid ?? 0;
            }

			set
			{
				this.trMSCid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("MiscellaneousChargeId");
			}
        }

        private string _patientName;

        public string PatientName
        {
            get
            {
                return this._patientName;
            }

            set
            {
                this._patientName = value;
                this.OnPropertyChanged("PatientName");
            }
        }

        /// <summary>
        /// PaymentOnFileId and PatientName carry no DataMember attribute, so unlike PhaseId they
        /// are not part of the data contract and are not carried through serialization.
        /// </summary>
        public int PaymentOnFileId { get; set; }

        /// <summary>
        /// Gets or sets the phase ID for this patient.
        /// </summary>
        [DataMember]
        public int PhaseId { get; set; }

        /// <summary>
        /// Gets or sets the type of the receipt.
        /// </summary>
        public TranzactionReceiptType ReceiptType
        {
            get
            {
                // A stored trTRTid is cast to the enum and null maps to 0; the setter maps 0 back
                // to null.
                return this.trTRTid != null ? (TranzactionReceiptType)this.trTRTid : 0;
            }

			set
			{
				this.trTRTid = value != 0 ? (int?)value : null;
				this.OnPropertyChanged("ReceiptType");
			}
        }

        public int TransactionId
		{
			get
			{
                return this.Id;
			}

			set
			{
                // This writes Id itself, so the key rule applies: with tracking on and a state
                // other than Added, a different value throws.
                this.Id = value;
			}
		}

        public DateTime Date
        {
            get
            {
                return DateTime.SpecifyKind(this.trDate, DateTimeKind.Unspecified);
            }

			set
			{
                // Kind is forced to Unspecified on the way in and out, so a Utc or Local value
                // loses that marking but keeps its ticks.
                this.trDate = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
			}
        }

        public int TransactionAccountId
		{
			get
			{
			    return this.AccountId;
			}

			set
			{
			    // Delegates to AccountId, so it shares the 0-means-null rule and raises the
			    // AccountId notification.
			    this.AccountId = value;
			}
		}
    }
}
