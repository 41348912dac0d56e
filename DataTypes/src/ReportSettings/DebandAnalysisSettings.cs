/*
 * Holds the options for a date-range analysis report, exposing each as a property that raises a
 * change notification only when its value actually changes. Two flags choose which money figure
 * the report uses and are kept as opposites of each other. A grouping flag picks between two
 * report files, and the subtitle is built from the two dates when UpdateSubtitle is called.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class DebandAnalysisSettings : ReportSettings
    {
        #region Vars

        /// <summary>
        /// Start of the range; the constructor sets it to one month before construction time,
        /// keeping the time of day.
        /// </summary>
        [DataMember] protected DateTime _date;
        [DataMember] protected DateTime _enddate;
        /// <summary>
        /// SetReportFileName reads this to choose the file; it starts false, which selects the
        /// ungrouped file.
        /// </summary>
        [DataMember] protected bool _isGroupByTreatment;
        [DataMember]
        protected bool _isUseAmountPaid;
        [DataMember]
        protected bool _isUseTreatmentFee;

        #endregion
        #region Properties

        /// <summary>
        /// The money flags start with the fee on and amount paid off, so exactly one of the pair is
        /// true from the start.
        /// </summary>
        public DebandAnalysisSettings()
        {
            _date = DateTime.Now.AddMonths(-1);
            _enddate = DateTime.Now;
            _isUseAmountPaid = false;
            _isUseTreatmentFee = true;
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (value != _date)
                {
                    _date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        public DateTime endDate
        {
            get
            {
                return _enddate;
            }
            set
            {
                if (value != _enddate)
                {
                    _enddate = value;
                    NotifyPropertyChanged("endDate");
                }
            }

        }

        public bool IsGroupByTreatment
        {
            get
            {
                return _isGroupByTreatment;
            }
            set
            {
                if (value != _isGroupByTreatment)
                {
                    _isGroupByTreatment = value;
                    NotifyPropertyChanged("IsGroupByTreatment");
                    // This class's override ignores its argument, so null is passed just to rerun
                    // the file choice.
                    SetReportFileName(null);
                }
            }
        }

        public bool IsUseAmountPaid
        {
            get
            {
                return _isUseAmountPaid;
            }
            set
            {
                if (value != _isUseAmountPaid)
                {
                    _isUseAmountPaid = value;
                    NotifyPropertyChanged("IsUseAmountPaid");
                    // Keeps the pair opposite. Setting this to true sets the fee flag to false,
                    // and that setter then tries to set this flag back to true; the value already
                    // matches, so the chain stops after one round trip.
                    IsUseTreatmentFee = !_isUseAmountPaid;
                }
            }
        }

        public bool IsUseTreatmentFee
        {
            get
            {
                return _isUseTreatmentFee;
            }
            set
            {
                if (value != _isUseTreatmentFee)
                {
                    _isUseTreatmentFee = value;
                    NotifyPropertyChanged("IsUseTreatmentFee");
                    IsUseAmountPaid = !_isUseTreatmentFee;
                }
            }
        }

        #endregion Properties
        #region Overriden Methods

        /// <summary>
        /// The file depends only on the grouping flag; reportFileName is never read.
        /// </summary>
        public override void SetReportFileName(string reportFileName)
        {
            if (this._isGroupByTreatment)
                this.ReportFileName = "DebandAnalysisByTreatment.rdlx";
            else
                this.ReportFileName = "DebandAnalysis.rdlx";
        }

        public override void UpdateSubtitle()
        {
            // "D" is the long date pattern of the current culture; nothing here checks that Date
            // comes before endDate.
            Subtitle = Date.ToString("D") + " - " + endDate.ToString("D");
        }

        #endregion
    }
}
