// Stand-in for the vendor's appointment (absent from this commit): a small working replacement
// written from the calls in DevComponents.WpfSchedule and ClientControls. Each property change is
// reported through PropertyChanged, which the CalendarModel passes on as SubPropertyChanged.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevComponents.WpfSchedule.Model
{
    public class Appointment : INotifyPropertyChanged
    {
        public const string OwnerKeyPropertyName = "OwnerKey";
        public const string VisiblePropertyName = "Visible";

        private int _Id;
        private string _Subject, _Description, _Location, _OwnerKey = "";
        private DateTime _StartTime, _EndTime;
        private bool _Visible = true;
        private ObservableCollection<Reminder> _Reminders = new ObservableCollection<Reminder>();

        public int Id
        {
            get { return _Id; }
            set { Set(ref _Id, value, "Id"); }
        }

        public string Subject
        {
            get { return _Subject; }
            set { Set(ref _Subject, value, "Subject"); }
        }

        public string Description
        {
            get { return _Description; }
            set { Set(ref _Description, value, "Description"); }
        }

        public string Location
        {
            get { return _Location; }
            set { Set(ref _Location, value, "Location"); }
        }

        public DateTime StartTime
        {
            get { return _StartTime; }
            set { if (Set(ref _StartTime, value, "StartTime")) OnPropertyChanged("LocalStartTime"); }
        }

        public DateTime EndTime
        {
            get { return _EndTime; }
            set { if (Set(ref _EndTime, value, "EndTime")) OnPropertyChanged("LocalEndTime"); }
        }

        /// <summary>Start time in the displayed time zone; the model displays local time.</summary>
        public DateTime LocalStartTime
        {
            get { return _StartTime; }
        }

        public DateTime LocalEndTime
        {
            get { return _EndTime; }
        }

        public string OwnerKey
        {
            get { return _OwnerKey; }
            set { Set(ref _OwnerKey, value ?? "", OwnerKeyPropertyName); }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { Set(ref _Visible, value, VisiblePropertyName); }
        }

        /// <summary>The model never expands recurrences, so no appointment is a recurring instance.</summary>
        public bool IsRecurringInstance
        {
            get { return false; }
        }

        /// <summary>
        /// True when the appointment lasts a day or more or crosses midnight (an end at the next
        /// midnight does not count as crossing).
        /// </summary>
        public bool IsMultiDayOrAllDayEvent
        {
            get
            {
                if (_EndTime <= _StartTime)
                    return false;
                return _EndTime.Subtract(_StartTime).TotalDays >= 1 || !DateTimeHelper.IsSameDay(_StartTime, _EndTime.AddTicks(-1));
            }
        }

        public ObservableCollection<Reminder> Reminders
        {
            get { return _Reminders; }
        }

        /// <summary>The model that holds the appointment, or null when it is not in one.</summary>
        public CalendarModel Calendar { get; internal set; }

        /// <summary>Moves the appointment to start at the given time, keeping its duration.</summary>
        public void MoveTo(DateTime startTime)
        {
            TimeSpan duration = _EndTime.Subtract(_StartTime);
            StartTime = startTime;
            EndTime = startTime.Add(duration);
        }

        /// <summary>Returns a copy with the same values that belongs to no model; the reminders stay with the original.</summary>
        public Appointment Copy()
        {
            Appointment copy = (Appointment)MemberwiseClone();
            copy.PropertyChanged = null;
            copy.Calendar = null;
            copy._Reminders = new ObservableCollection<Reminder>();
            return copy;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool Set<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
