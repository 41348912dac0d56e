/*
 * Holds a data-contract snapshot of one contract's ledger charges with its identifying details,
 * and derives per-fee-type totals and counts from the ContractCharges list on every read. Only the
 * DataMember properties are serialized; the totals have no backing fields and are rebuilt from the
 * list each time they are read. Because the derived properties have no setters of their own, the
 * ContractCharges setter raises change notifications for every one of them, so bound views re-read
 * the totals after a new list is assigned. Every other setter stores its value and then raises
 * PropertyChanged under its own name, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ContractSnapshot:INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until ContractCharges is assigned; every derived total and count treats null
        /// as having no charges.
        /// </summary>
        private List<LedgerTransaction> _contractCharges;
        private string _description;
        private string _operatorAbbr;
        private bool _isOriginalContract;
        private bool _isCurrentContract;
        private int _id;
        private int _operatorId;
        private int _contractId;
        private DateTimeOffset _snapshotDate;

        [DataMember]    
        public List<LedgerTransaction> ContractCharges
        {
            get { return _contractCharges; }
            // Adding, removing or editing items in the current list raises no notification;
            // listeners are only told when a list is assigned through this setter, though each
            // getter still recomputes from the list on its next read.
            set { 
                _contractCharges = value;

                //because relies on ContractCharges being set first
                RaisePropertyChanged("ContractCharges");
                // Each name raised here must match a derived property's name exactly, or listeners
                // bound to that property will not re-read it.
                RaisePropertyChanged("AllocatedAmount");
                RaisePropertyChanged("InitialFeeCount");
                RaisePropertyChanged("AdjustmentCount");
                RaisePropertyChanged("PeriodFeeCount");
                RaisePropertyChanged("RetentionFeeCount");
                RaisePropertyChanged("InitialFeeAmount");
                RaisePropertyChanged("AdjustmentAmount");
                RaisePropertyChanged("PeriodFeeAmount");
                RaisePropertyChanged("RetentionFeeAmount");
            }
        }


        /// <summary>
        /// Sums Adjustment charges only, the complement of AllocatedAmount: adjustments of 20 and 5
        /// plus a period fee of 100 give 25 here and 100 there.
        /// </summary>
        public Money AdjustmentAmount
        {
            get
            {
                // A null list yields zero, converted implicitly to Money, instead of letting the
                // LINQ calls below throw.
                if (ContractCharges == null)
                    return 0;
                // Sums each charge's inner Amount.Amount value and turns the result into Money;
                // when nothing matches, the sum is zero.
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.Adjustment).Select(charge => charge.Amount.Amount).Sum();
            }
            
        }

        /// <summary>
        /// Counts Adjustment charges; the example above gives 2, and a null or empty list gives 0.
        /// </summary>
        public int AdjustmentCount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.Adjustment).Count();
            }
        }

        /// <summary>
        /// Sums every charge whose type is not Adjustment. For example, fees of 100 and 50 plus an
        /// adjustment of 30 give 150.
        /// </summary>
        public Money AllocatedAmount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType != TreatmentFeeType.Adjustment).Select(charge => charge.Amount.Amount).Sum();
            }
        }

        /// <summary>
        /// Same filter-and-sum as AdjustmentAmount, restricted to InitialFee charges.
        /// </summary>
        public Money InitialFeeAmount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.InitialFee).Select(charge => charge.Amount.Amount).Sum();
            }
            
        }

        /// <summary>
        /// Number of InitialFee charges, or 0 when the list is null.
        /// </summary>
        public int InitialFeeCount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.InitialFee).Count();
            }

        }

        /// <summary>
        /// Filter-and-sum over PeriodFee charges, following the same pattern as the other amount
        /// properties.
        /// </summary>
        public Money PeriodFeeAmount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.PeriodFee).Select(charge => charge.Amount.Amount).Sum();
            }

        }

        public int PeriodFeeCount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.PeriodFee).Count();
            }
        }

        /// <summary>
        /// Filter-and-sum over RetentionFee charges; RetentionFeeCount below counts the same set.
        /// </summary>
        public Money RetentionFeeAmount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.RetentionFee).Select(charge => charge.Amount.Amount).Sum();
            }

        }

        public int RetentionFeeCount
        {
            get
            {
                if (ContractCharges == null)
                    return 0;
                return ContractCharges.Where(charge => charge.ContractFeeType == TreatmentFeeType.RetentionFee).Count();
            }
        }

        /// <summary>
        /// Each setter from here on notifies on every assignment, including one that repeats the
        /// current value.
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { 
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        [DataMember]  
        public string OperatorAbbr {
            get { return _operatorAbbr; }
            set { 
                _operatorAbbr = value;
                RaisePropertyChanged("OperatorAbbr");
            }
        }

        [DataMember]  
        public bool IsOriginalContract {
            get { return _isOriginalContract; }
            set { 
                _isOriginalContract = value;
                RaisePropertyChanged("IsOriginalContract");
            }
        }

        [DataMember]  
        public bool IsCurrentContract {
            get { return _isCurrentContract; }
            set { 
                _isCurrentContract = value;
                RaisePropertyChanged("IsCurrentContract");
            }
        }


        [DataMember]  
        public int Id
        {
            get { return _id; }
            set { 
                _id = value;
                RaisePropertyChanged("Id");
            }
        }

        [DataMember]  
        public int OperatorId
        {
            get { return _operatorId; }
            set { 
                _operatorId = value;
                RaisePropertyChanged("OperatorId");
            }
        }

        [DataMember]  
        public int ContractId
        {
            get { return _contractId; }
            set { 
                _contractId = value;
                RaisePropertyChanged("ContractId");
            }
        }

        [DataMember]  
        public DateTimeOffset SnapshotDate
        {
            get { return _snapshotDate; }
            set { 
                _snapshotDate = value;
                RaisePropertyChanged("SnapshotDate");
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // With no subscribers this does nothing; handlers receive only the property name and
            // read the new value from this instance.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
