/*
 * Morning meeting report settings: a date inherited from ReportWithDateSettings, plus monthly
 * goals for records and starts and free-text notes. Each value is stored in a data-contract field
 * and exposed through a property that notifies only when the value actually changes.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "MorningMeetingSettings")]
    public class MorningMeetingSettings : ReportWithDateSettings
    {
        [DataMember]
        protected int _recordsMonthlyGoal;

        [DataMember]
        protected int _startsMonthlyGoal;

        [DataMember]
        protected string _notes;

        public MorningMeetingSettings() : base()
        {
            // _date is the inherited field. It starts at the current moment, time of day included.
            _date = DateTime.Now;
        }

        public int RecordsMonthlyGoal
        {
            get { return _recordsMonthlyGoal; }
            set
            {
                if (value != _recordsMonthlyGoal)
                {
                    _recordsMonthlyGoal = value;
                    NotifyPropertyChanged("RecordsMonthlyGoal");
                }
            }
        }
        public int StartsMonthlyGoal
        {
            get { return _startsMonthlyGoal; }
            set
            {
                if (value != _startsMonthlyGoal)
                {
                    _startsMonthlyGoal = value;
                    NotifyPropertyChanged("StartsMonthlyGoal");
                }
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                if (value != _notes)
                {
                    _notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }
        public override bool IsUnfiltered()
        {
            // Returning false means this report never produces the unfiltered warning, whatever is
            // selected.
            return false; // Patient group filter is not used
        }
    }
}
