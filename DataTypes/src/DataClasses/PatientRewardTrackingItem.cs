/*
 * Holds one reward-point entry for a patient as a serializable data contract, with a date,
 * description, point value, operator and optional prize. Most setters store the value and then
 * raise PropertyChanged under the property's name so bound views refresh. IsNegative and IsPrize
 * are computed from PointValue and PrizeId and raise no notification of their own.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Only members marked DataMember are serialized, so IsNegative and IsPrize are left out and
    /// are worked out again from PointValue and PrizeId on the receiving side.
    /// </summary>
    [DataContract]
    public class PatientRewardTrackingItem : INotifyPropertyChanged
    {
        #region Properties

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

        private string _description;

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Id and PatientId are plain auto-properties, so changing them raises no PropertyChanged.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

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

        /// <summary>
        /// True only for values below zero: PointValue -50 gives true, while 0 or 25 gives false.
        /// Setting PointValue raises only "PointValue", not "IsNegative".
        /// </summary>
        public bool IsNegative
        {
            get
            {
                return (PointValue < 0);
            }
        }

        /// <summary>
        /// True whenever PrizeId holds any value, including 0; a null PrizeId gives false.
        /// </summary>
        public bool IsPrize
        {
            get
            {
                return PrizeId.HasValue;
            }
        }

        private string _operatorAbbr;

        [DataMember]
        public string OperatorAbbr
        {
            get { return _operatorAbbr; }
            set
            {
                _operatorAbbr = value;
                RaisePropertyChanged("OperatorAbbr");
            }
        }

        private int? _operatorId;

        [DataMember]
        public int? OperatorId
        {
            get { return _operatorId; }
            set
            {
                _operatorId = value;
                RaisePropertyChanged("OperatorId");
            }
        }

        [DataMember]
        public int PatientId { get; set; }

        private int _pointValue;

        [DataMember]
        public int PointValue
        {
            get { return _pointValue; }
            set
            {
                _pointValue = value;
                RaisePropertyChanged("PointValue");
            }
        }

        private int? _prizeId;

        [DataMember]
        public int? PrizeId
        {
            get { return _prizeId; }
            set
            {
                _prizeId = value;
                RaisePropertyChanged("PrizeId");
            }
        }

        #endregion

        #region INotifyPropertyChanged members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="name">Name of the property that changed.</param>
        protected void RaisePropertyChanged(String name)
        {
            // With no subscribers the event is null, so this check makes raising a change a no-op.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
