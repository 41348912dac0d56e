/*
 * Describes one vacation accrual rule for an operator: the vacation type, how much time is added
 * per time frame, an optional cap, the start date, audit stamps and an inactive flag. Every
 * property carries DataMember for serialization and a FieldMapping pairing it with a name and a
 * SqlDbType, and the class carries TableMapping. Setters report through NotifyPropertyChanged,
 * which forwards the property name to PropertyChanged subscribers, while Id and OperatorId are
 * auto-properties and raise nothing. Equals compares all twelve public properties, and GetHashCode
 * mixes a subset of them.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("VacationAccrual")]
    public class VacationAccrual : INotifyPropertyChanged
    {
        #region Private Variables
        protected Int32 _operatorId;
        protected VacationTypeEnumeration _vacationType;
        protected VacationAccrualTimeFrame _vacationAccrualTimeFrame;
        private double _increment;
        private Nullable<Double> _maxTime;
        private DateTime _startDate;
        private DateTimeOffset _entryDate;
        private Int32 _entryOperatorId;
        private DateTimeOffset? _changeDate;
        private Int32? _changeOperatorId;
        private bool _isInactive;
        #endregion

        #region Public Properties

        /// <summary>
        /// Vacation accrual identifier
        /// </summary>
        [DataMember]
        [PrimaryKey("vaid")]
        public Int32 Id { get; set; }

        /// <summary>
        /// Vacation associated Operator ID
        /// </summary>
        [DataMember, FieldMapping("vaOPid", System.Data.SqlDbType.Int)]
        public Int32 OperatorId { get; set; }

        /// <summary>
        /// Associated Vacation Type
        /// </summary>
        [DataMember, FieldMapping("vaVTid", System.Data.SqlDbType.Int)]
        public VacationTypeEnumeration VacationType
        {
            get { return _vacationType; }
            set
            {
                // Only a real change is stored and announced, so assigning the current type again
                // raises no PropertyChanged; the same guard applies to the time frame, increment,
                // cap, start date and inactive flag.
                if (value != _vacationType)
                {
                    _vacationType = value;

                    NotifyPropertyChanged("VacationType");
                }
            }
        }

        /// <summary>
        /// Associated Vacation Accrual Time Frame (Yearly, Monthly, Hourly)
        /// </summary>
        [DataMember, FieldMapping("vaVTFid", System.Data.SqlDbType.Int)]
        public VacationAccrualTimeFrame VacationAccrualTimeFrame
        {
            get { return _vacationAccrualTimeFrame; }
            set
            {
                if (value != _vacationAccrualTimeFrame)
                {
                    _vacationAccrualTimeFrame = value;

                    NotifyPropertyChanged("VacationAccrualTimeFrame");
                }
            }
        }

        /// <summary>
        /// Amount of time to add by Time Frame.
        /// </summary>
        [DataMember, FieldMapping("vaTypeIncrement", System.Data.SqlDbType.Float)]
        public double Increment
        {
            get { return _increment; }
            set
            {
                // Doubles compare exactly, so going from 8.0 to 8.000001 counts as a change and is
                // announced.
                if (value != _increment)
                {
                    _increment = value;

                    NotifyPropertyChanged("Increment");
                }
            }
        }

        /// <summary>
        /// Max amount of time to accrual.
        /// </summary>
        [DataMember, FieldMapping("vaMaxTime", System.Data.SqlDbType.Float)]
        public Double? MaxTime
        {
            get { return _maxTime; }
            set
            {
                // Nullable comparison: null against null counts as unchanged, while null against
                // 40.0, in either direction, counts as a change and is announced.
                if(value != _maxTime)
                {
                    _maxTime = value;

                    NotifyPropertyChanged("MaxTime");
                }
            }
        }

        /// <summary>
        /// Date of when Vacation Accrual Starts.
        /// </summary>
        [DataMember, FieldMapping("vaTypeStartDate", System.Data.SqlDbType.Date)]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (value != _startDate)
                {
                    _startDate = value;

                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        /// <summary>
        /// Date entry was made.
        /// </summary>
        [DataMember, FieldMapping("vaOpEntryDate", System.Data.SqlDbType.DateTimeOffset)]
        public DateTimeOffset EntryDate
        {
            get { return _entryDate; }
            set 
            { 
                // Unlike the guarded setters above, the four audit properties store and announce
                // on every assignment, so writing the same entry date again still raises
                // PropertyChanged.
                _entryDate = value;

                NotifyPropertyChanged("EntryDate");
            }
        }

        /// <summary>
        /// Associated Operator entry ID 
        /// </summary>
        [DataMember, FieldMapping("vaOpEntryId", System.Data.SqlDbType.Int)]
        public Int32 EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                _entryOperatorId = value;

                NotifyPropertyChanged("EntryOperatorId");
            }
        }

        /// <summary>
        /// ChangeDate
        /// </summary>
        [DataMember, FieldMapping("vaOpChangeDate", System.Data.SqlDbType.DateTimeOffset)]
        public DateTimeOffset? ChangeDate
        {
            get { return _changeDate; }
            set
            {
                _changeDate = value;

                NotifyPropertyChanged("ChangeDate");
            }
        }

        /// <summary>
        /// Associated Operator Change ID
        /// </summary>
        [DataMember, FieldMapping("vaOpChangeId", System.Data.SqlDbType.Int)]
        public Int32? ChangeOperatorId
        {
            get { return _changeOperatorId; }
            set
            {
                _changeOperatorId = value;

                NotifyPropertyChanged("ChangeOperatorId");
            }
        }

        /// <summary>
        /// Flag indicates if Vacation accrual entry is Inactive
        /// </summary>
        [DataMember, FieldMapping("vaInactive", System.Data.SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;

                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        #endregion
        #region Methods
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            // Returns early when no handler is attached; otherwise each subscriber receives the
            // property name passed in by the setter.
            if (!(this.PropertyChanged != null)) return;

            this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override bool Equals(object obj)
        {
            //Check for null and compare types.
            if (obj == null) return false;

            // The as cast yields null for any other type, so such objects are unequal; an instance
            // of a derived type passes the cast and is judged on these properties alone.
            VacationAccrual valueToCompare = obj as VacationAccrual;

            if (valueToCompare == null) return false;


            // Nullable members such as ChangeDate and MaxTime match when both are null; EntryDate
            // and ChangeDate compare by instant, so equal UTC times with different offsets still
            // match.
            return (this.Id == valueToCompare.Id
                && this.OperatorId == valueToCompare.OperatorId
                && this.VacationType == valueToCompare.VacationType
                && this.VacationAccrualTimeFrame == valueToCompare.VacationAccrualTimeFrame
                && this.Increment == valueToCompare.Increment
                && this.StartDate == valueToCompare.StartDate
                && this.EntryDate == valueToCompare.EntryDate
                && this.EntryOperatorId == valueToCompare.EntryOperatorId
                && this.ChangeDate == valueToCompare.ChangeDate
                && this.ChangeOperatorId == valueToCompare.ChangeOperatorId
                && this.IsInactive == valueToCompare.IsInactive
                && this.MaxTime == valueToCompare.MaxTime);
        }

        /// <summary>
        /// Hash over a subset of the properties compared in Equals, so equal rows hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap around on overflow instead of throwing when
            // the project builds with overflow checking.
            unchecked
            {
                // Worked example: an int hashes to itself, so with Id 5 and OperatorId 2 the hash
                // becomes 17*31+5 = 532, then 532*31+2 = 16494, before the remaining terms are
                // mixed in.
                int hash = 17;
                hash = hash * 31 + this.Id.GetHashCode();
                hash = hash * 31 + this.OperatorId.GetHashCode();
                hash = hash * 31 + this.VacationType.GetHashCode();
                hash = hash * 31 + this.VacationAccrualTimeFrame.GetHashCode();
                hash = hash * 31 + this.StartDate.GetHashCode();
                hash = hash * 31 + this.EntryDate.GetHashCode();
                hash = hash * 31 + this.EntryOperatorId.GetHashCode();
                // Increment, MaxTime, ChangeDate and ChangeOperatorId are left out, so rows
                // differing only in those share a hash while Equals still tells them apart;
                // because every mixed term is a settable property, changing one while the instance
                // sits in a hash set or as a dictionary key leaves it filed under its old hash.
                hash = hash * 31 + this.IsInactive.GetHashCode();
                return hash;
            }
        }

        #endregion
    }
}
