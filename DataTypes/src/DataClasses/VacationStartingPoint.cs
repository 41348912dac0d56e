/*
 * Records an operator's vacation starting point (the date accrual begins, the opening balance,
 * audit stamps and an inactive flag) as a serializable data contract tagged with TableMapping and
 * FieldMapping. Id, OperatorId and Type are auto-properties that raise nothing. The other setters
 * report through NotifyPropertyChanged with the opposite guarding to VacationAccrual: StartDate
 * and StartBalance announce every assignment, while the audit fields and the flag announce only
 * real changes. Equals checks all ten properties and GetHashCode mixes four of them.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("VacationStartingPoint")]
    public class VacationStartingPoint : INotifyPropertyChanged
    {
        #region Private Variables
        private DateTime _startDate;
        private double _startBalance;
        private DateTimeOffset _entryDate;
        private int _entryOperatorId;
        private DateTimeOffset? _changeDate;
        /// <summary>
        /// Non-nullable, unlike ChangeDate, so a row that was never changed still holds 0 here
        /// rather than null.
        /// </summary>
        private int _changeOperatorId;
        private bool _isInactive;
        #endregion

        #region Public Properties

        /// <summary>
        /// Vacation starting point identifier
        /// </summary>
        [DataMember, PrimaryKey("vspid")]
        public Int32 Id { get; set; }

        /// <summary>
        /// Vacation associated Operator ID
        /// </summary>
        [DataMember, FieldMapping("vspOPid", System.Data.SqlDbType.Int)]
        public Int32? OperatorId { get; set; }

        /// <summary>
        /// Vacation associated Type
        /// </summary>
        [DataMember, FieldMapping("vspVTid", System.Data.SqlDbType.Int)]
        public Int32? Type { get; set; }

        /// <summary>
        /// Date of when Vacation Starts Accruing
        /// </summary>
        [DataMember, FieldMapping("vspHoursStartDate", System.Data.SqlDbType.DateTime)]
        public DateTime StartDate
        {
            get { return _startDate; }
            set 
            { 
                _startDate = value;

                NotifyPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// Starting balance
        /// </summary>
        [DataMember, FieldMapping("vspStartBalance", System.Data.SqlDbType.Float)]
        public double StartBalance
        {
            get { return _startBalance; }
            set 
            { 
                _startBalance = value;

                NotifyPropertyChanged("StartBalance");
            }
        }

        /// <summary>
        /// Date entry was made
        /// </summary>
        [DataMember, FieldMapping("vspOpEntryDate", System.Data.SqlDbType.DateTimeOffset)]
        public DateTimeOffset EntryDate
        {
            get { return _entryDate; }
            set
            {
                // DateTimeOffset compares instants, so setting 14:00+02:00 over a stored
                // 12:00+00:00 counts as no change: the old offset is kept and nothing is
                // announced.
                if (value != _entryDate)
                {
                    _entryDate = value;

                    NotifyPropertyChanged("EntryDate");
                }
            }
        }

        /// <summary>
        /// Associated Operator entry ID
        /// </summary>
        [DataMember, FieldMapping("vspOPEntryId", System.Data.SqlDbType.Int)]
        public Int32 EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                if (value != _entryOperatorId)
                {
                    _entryOperatorId = value;

                    NotifyPropertyChanged("EntryOperatorId");
                }
            }
        }

        /// <summary>
        /// ChangeDate
        /// </summary>
        [DataMember, FieldMapping("vspOpChangeDate", System.Data.SqlDbType.DateTimeOffset)]
        public DateTimeOffset? ChangeDate
        {
            get { return _changeDate; }
            set
            {
                // The same instant rule applies to the nullable case; moving between null and a
                // value always counts as a change.
                if (value != _changeDate)
                {
                    _changeDate = value;

                    NotifyPropertyChanged("ChangeDate");
                }
            }
        }

        /// <summary>
        /// Associated Operator Change ID
        /// </summary>
        [DataMember, FieldMapping("vspOPChangeId", System.Data.SqlDbType.Int)]
        public Int32 ChangeOperatorId
        {
            get { return _changeOperatorId; }
            set
            {
                // Assigning 0 to a fresh instance is skipped silently because the field already
                // defaults to 0.
                if (value != _changeOperatorId)
                {
                    _changeOperatorId = value;

                    NotifyPropertyChanged("ChangeOperatorId");
                }
            }
        }

        /// <summary>
        /// Flag indicates if vacation accrual entry is Inactive
        /// </summary>
        [DataMember, FieldMapping("vspInactive", System.Data.SqlDbType.TinyInt)]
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
            // Equivalent to checking for no subscribers and returning early; otherwise the
            // setter's property name goes to each handler.
            if (!(this.PropertyChanged != null)) return;

            this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override bool Equals(object obj)
        {
            //Check for null and compare types.
            if (obj == null) return false;

            // Objects of any other type become null here and compare unequal; derived instances
            // pass and are judged on these properties only.
            VacationStartingPoint valueToCompare = obj as VacationStartingPoint;

            if (valueToCompare == null) return false;


            // StartBalance is a double compared exactly, so balances differing in the last bit are
            // unequal; OperatorId, Type and ChangeDate match when both sides are null.
            return (this.Id == valueToCompare.Id
                && this.OperatorId == valueToCompare.OperatorId
                && this.Type == valueToCompare.Type
                && this.StartDate == valueToCompare.StartDate
                && this.StartBalance == valueToCompare.StartBalance
                && this.EntryDate == valueToCompare.EntryDate
                && this.EntryOperatorId == valueToCompare.EntryOperatorId
                && this.ChangeDate == valueToCompare.ChangeDate
                && this.ChangeOperatorId == valueToCompare.ChangeOperatorId
                && this.IsInactive == valueToCompare.IsInactive );
        }

        /// <summary>
        /// Hash built from fields that Equals compares, so equal objects share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the arithmetic wrap on overflow rather than throw under checked
            // builds.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + this.Id.GetHashCode();
                // A null OperatorId or Type contributes 0, as Nullable's hash does when there is
                // no value; with Id 3 and OperatorId null the running hash is 17*31+3 = 530, then
                // 530*31+0 = 16430.
                hash = hash * 31 + this.OperatorId.GetHashCode();
                hash = hash * 31 + this.Type.GetHashCode();
                // StartBalance, the audit fields and IsInactive are left out, so starting points
                // differing only there share a hash; all four mixed fields are settable, so
                // changing one on an instance already in a hash set or dictionary leaves it filed
                // under its old hash.
                hash = hash * 31 + this.StartDate.GetHashCode();
                return hash;
            }
        }

        #endregion
    }
}
