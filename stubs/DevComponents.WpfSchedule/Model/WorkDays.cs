// Stand-ins for the vendor's work day types (absent from this commit): weekly work days, work days
// for single dates, and their collections, written from the calls in DevComponents.WpfSchedule.
using System;
using System.ComponentModel;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>A time of day at minute precision.</summary>
    public struct WorkTime
    {
        public readonly int Hour;
        public readonly int Minute;

        public WorkTime(int hour, int minute)
        {
            Hour = hour;
            Minute = minute;
        }
    }

    public abstract class BaseWorkDay : INotifyPropertyChanged
    {
        private WorkTime _WorkStartTime, _WorkEndTime;

        protected BaseWorkDay(WorkTime workStartTime, WorkTime workEndTime)
        {
            _WorkStartTime = workStartTime;
            _WorkEndTime = workEndTime;
        }

        public WorkTime WorkStartTime
        {
            get { return _WorkStartTime; }
            set { _WorkStartTime = value; OnPropertyChanged("WorkStartTime"); }
        }

        public WorkTime WorkEndTime
        {
            get { return _WorkEndTime; }
            set { _WorkEndTime = value; OnPropertyChanged("WorkEndTime"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Work hours of a day of the week.</summary>
    public class WorkDay : BaseWorkDay
    {
        private readonly DayOfWeek _DayOfWeek;

        public WorkDay(DayOfWeek dayOfWeek, WorkTime workStartTime, WorkTime workEndTime)
            : base(workStartTime, workEndTime)
        {
            _DayOfWeek = dayOfWeek;
        }

        public DayOfWeek DayOfWeek
        {
            get { return _DayOfWeek; }
        }
    }

    /// <summary>Work hours of one date, which take precedence over its day of the week.</summary>
    public class CalendarWorkDay : BaseWorkDay
    {
        private readonly DateTime _Date;

        public CalendarWorkDay(DateTime date, WorkTime workStartTime, WorkTime workEndTime)
            : base(workStartTime, workEndTime)
        {
            _Date = date.Date;
        }

        public DateTime Date
        {
            get { return _Date; }
        }
    }

    public class WorkDayCollection : ModelCollection<WorkDay>
    {
        /// <summary>Gets the work day for the day of the week, or null on a day off.</summary>
        public WorkDay this[DayOfWeek dayOfWeek]
        {
            get
            {
                foreach (WorkDay day in this)
                    if (day.DayOfWeek == dayOfWeek)
                        return day;
                return null;
            }
        }
    }

    public class CalendarWorkDayCollection : ModelCollection<CalendarWorkDay>
    {
        /// <summary>Gets the work day set for the date, or null.</summary>
        public CalendarWorkDay this[DateTime date]
        {
            get
            {
                foreach (CalendarWorkDay day in this)
                    if (day.Date == date.Date)
                        return day;
                return null;
            }
        }
    }
}
