/*
 * Gathers vacation data for one category: accrual rows, a starting point, their HR counterparts,
 * and four running totals that callers assign. TimeFrame, LastAccruralIncrement,
 * LastAccruralStartDate and MaxTime are read-only views of the last accrual row, each with its own
 * fallback when the list is null or empty. Those views raise no PropertyChanged of their own, so
 * bound listeners learn of them only through the VacationAccruals notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public class VacationInformation : INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// Starts empty rather than null, so the derived properties return their fallbacks until
        /// rows are supplied; adding to this list directly raises no notification at all.
        /// </summary>
        private List<VacationAccrual> _vacationAccruals = new List<VacationAccrual>();
        private List<HRVacationAccrual> _hrVacationAccruals = new List<HRVacationAccrual>();
        private VacationStartingPoint _vacationStartingPoint;
        private HRVacationStartingPoint _hrVacationStartingPoint;
        private double _lastYearcarryOver;
        private double _yTDEarned;
        private double _yTDTaken;
        private double _availableTime;
        #endregion

        #region Methods
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if(this.PropertyChanged != null){this.PropertyChanged(this, new PropertyChangedEventArgs(name));}
        }
        #endregion

        #region Public Properties
        public List<VacationAccrual> VacationAccruals
        {
            get { return _vacationAccruals; }
            set
            {
                // Accepts null; the derived properties guard against it, while the getter then
                // hands null back to callers.
                _vacationAccruals = value;
                RaisePropertyChanged("VacationAccruals");
            }
        }

        public List<HRVacationAccrual> HRVacationAccruals
        {
            get { return _hrVacationAccruals; }
            set
            {
                _hrVacationAccruals = value;
                RaisePropertyChanged("HRVacationAccruals");
            }
        }

        /// <summary>
        /// Enum-defined time type - Hourly, Monthly, Yearly
        /// </summary>
        public System.Enum TimeFrame
        {
            get
            {
                // With no rows the frame defaults to Annual; otherwise the last row wins, so the
                // order in which the list was filled decides which accrual counts as current.
                if (_vacationAccruals == null || _vacationAccruals.Count == 0)
                    return VacationAccrualTimeFrame.Annual;

                return _vacationAccruals[_vacationAccruals.Count - 1].VacationAccrualTimeFrame;

            }
        }

        /// <summary>
        /// Last accrual amount
        /// </summary>
        public double LastAccruralIncrement
        {
            get
            {
                if (_vacationAccruals == null || _vacationAccruals.Count == 0)
                    return 0;

                return _vacationAccruals[_vacationAccruals.Count-1].Increment;
            }
        }

        /// <summary>
        /// Start Date of last accrual
        /// </summary>
        public System.DateTime? LastAccruralStartDate
        {
            get
            {
                // The empty fallback is today's local date at midnight, not null, so this nullable
                // property never yields null.
                if (_vacationAccruals == null || _vacationAccruals.Count == 0)
                    return System.DateTime.Now.Date;

                return _vacationAccruals[_vacationAccruals.Count - 1].StartDate;
            }
        }

        /// <summary>
        /// Maximum time accrued
        /// </summary>
        public double? MaxTime
        {
            get
            {
                // Here the empty fallback is null, the same value a last row with no cap returns,
                // so null cannot tell "no rows" from "no cap".
                if (_vacationAccruals == null || _vacationAccruals.Count == 0)
                    return null;

                return _vacationAccruals[_vacationAccruals.Count - 1].MaxTime;
            }
        }

        public VacationStartingPoint VacationStartingPoint
        {
            get { return _vacationStartingPoint; }
            set
            {
                _vacationStartingPoint = value;
                RaisePropertyChanged("VacationStartingPoint");
            }
        }

        public HRVacationStartingPoint HRVacationStartingPoint
        {
            get { return _hrVacationStartingPoint; }
            set
            {
                _hrVacationStartingPoint = value;
                RaisePropertyChanged("HRVacationStartingPoint");
            }
        }

        /// <summary>
        /// The four totals below are plain stored values; nothing here derives AvailableTime from
        /// carry-over, earned and taken.
        /// </summary>
        public double LastYearCarryOver
        {
            get { return _lastYearcarryOver; }
            set
            {
                _lastYearcarryOver = value;
                RaisePropertyChanged("LastYearCarryOver");
            }
        }

        public double YTDEarned
        {
            get { return _yTDEarned; }
            set
            {
                _yTDEarned = value;
                RaisePropertyChanged("YTDEarned");
            }
        }

        public double YTDTaken
        {
            get { return _yTDTaken; }
            set
            {
                _yTDTaken = value;
                RaisePropertyChanged("YTDTaken");
            }
        }

        public double AvailableTime
        {
            get { return _availableTime; }
            set
            {
                _availableTime = value;
                RaisePropertyChanged("AvailableTime");
            }
        }
        #endregion

    }
}
