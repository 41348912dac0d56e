// Stand-in for the vendor's schedule data model (absent from this commit): a small working
// replacement written from the calls in DevComponents.WpfSchedule. It holds appointments, owners
// and work days, raises PropertyChanged / SubPropertyChanged when they change, and a clock raises
// the start-time and reminder notifications.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace DevComponents.WpfSchedule.Model
{
    public class CalendarModel : INotifyPropertyChanged
    {
        public const string AppointmentsPropertyName = "Appointments";
        public const string WorkDaysPropertyName = "WorkDays";
        public const string CalendarWorkDaysPropertyName = "CalendarWorkDays";
        public const string DisplayTimeZonePropertyName = "DisplayTimeZone";

        private readonly ModelCollection<Appointment> _Appointments = new ModelCollection<Appointment>();
        private readonly OwnerCollection _Owners = new OwnerCollection();
        private readonly WorkDayCollection _WorkDays = new WorkDayCollection();
        private readonly CalendarWorkDayCollection _CalendarWorkDays = new CalendarWorkDayCollection();
        private Timer _Clock;
        private DateTime _LastCheck = DateTime.Now;

        public CalendarModel()
        {
            for (DayOfWeek day = DayOfWeek.Monday; day <= DayOfWeek.Friday; day++)
                _WorkDays.Add(new WorkDay(day, new WorkTime(8, 0), new WorkTime(17, 0)));
            _Appointments.CollectionChanged += AppointmentsCollectionChanged;
            _Owners.CollectionChanged += (s, e) => CollectionChanged(e, "Owners");
            _WorkDays.CollectionChanged += (s, e) => CollectionChanged(e, WorkDaysPropertyName);
            _CalendarWorkDays.CollectionChanged += (s, e) => CollectionChanged(e, CalendarWorkDaysPropertyName);
        }

        /// <summary>The clock the model and its converters compare appointment times with.</summary>
        public static DateTime CurrentDateTime
        {
            get { return DateTime.Now; }
        }

        public ObservableCollection<Appointment> Appointments
        {
            get { return _Appointments; }
        }

        public OwnerCollection Owners
        {
            get { return _Owners; }
        }

        public WorkDayCollection WorkDays
        {
            get { return _WorkDays; }
        }

        public CalendarWorkDayCollection CalendarWorkDays
        {
            get { return _CalendarWorkDays; }
        }

        /// <summary>Returns the day of the date, whose appointments follow the model.</summary>
        public Day GetDay(DateTime date)
        {
            return new Day(this, date);
        }

        private void AppointmentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Appointment appointment in e.OldItems)
                    appointment.Calendar = null;
            if (e.NewItems != null)
                foreach (Appointment appointment in e.NewItems)
                    appointment.Calendar = this;
            CollectionChanged(e, AppointmentsPropertyName);
        }

        // Items of the model's collections report their own changes through SubPropertyChanged.
        private void CollectionChanged(NotifyCollectionChangedEventArgs e, string propertyName)
        {
            if (e.OldItems != null)
                foreach (INotifyPropertyChanged item in e.OldItems)
                    item.PropertyChanged -= ItemPropertyChanged;
            if (e.NewItems != null)
                foreach (INotifyPropertyChanged item in e.NewItems)
                    item.PropertyChanged += ItemPropertyChanged;
            OnPropertyChanged(propertyName);
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SubPropertyChangedEventHandler handler = SubPropertyChanged;
            if (handler != null)
                handler(this, new SubPropertyChangedEventArgs(sender, e));
            // A changed time can move an appointment to other days.
            if (sender is Appointment && (e.PropertyName == "StartTime" || e.PropertyName == "EndTime"))
                OnPropertyChanged(AppointmentsPropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event SubPropertyChangedEventHandler SubPropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Notifications
        private EventHandler<AppointmentEventArgs> _AppointmentStartTimeReached;
        private EventHandler<ReminderEventArgs> _ReminderNotification;

        /// <summary>Raised from a timer thread when an appointment's start time passes.</summary>
        public event EventHandler<AppointmentEventArgs> AppointmentStartTimeReached
        {
            add { _AppointmentStartTimeReached += value; StartClock(); }
            remove { _AppointmentStartTimeReached -= value; }
        }

        /// <summary>Raised from a timer thread when an active reminder comes due.</summary>
        public event EventHandler<ReminderEventArgs> ReminderNotification
        {
            add { _ReminderNotification += value; StartClock(); }
            remove { _ReminderNotification -= value; }
        }

        private void StartClock()
        {
            if (_Clock == null)
                _Clock = new Timer(ClockTick, null, 1000, 10000);
        }

        private void ClockTick(object state)
        {
            DateTime now = CurrentDateTime, last = _LastCheck;
            Appointment[] appointments;
            try
            {
                appointments = new List<Appointment>(_Appointments).ToArray();
            }
            catch (Exception)
            {
                return; // The collection changed on the UI thread meanwhile; the next tick covers this one.
            }
            _LastCheck = now;
            foreach (Appointment appointment in appointments)
            {
                if (appointment.StartTime > last && appointment.StartTime <= now && _AppointmentStartTimeReached != null)
                    _AppointmentStartTimeReached(this, new AppointmentEventArgs(appointment));
                foreach (Reminder reminder in appointment.Reminders)
                {
                    if (reminder.IsActive && reminder.ReminderTime > last && reminder.ReminderTime <= now && _ReminderNotification != null)
                        _ReminderNotification(this, new ReminderEventArgs(reminder));
                }
            }
        }
        #endregion
    }

    /// <summary>A collection whose Clear reports each removed item, so the model lets go of them.</summary>
    public class ModelCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveAt(Count - 1);
        }
    }

    public class OwnerCollection : ModelCollection<Owner>
    {
        /// <summary>Gets the owner with the key, or null.</summary>
        public Owner this[string key]
        {
            get
            {
                foreach (Owner owner in this)
                    if (owner.Key == key)
                        return owner;
                return null;
            }
        }
    }
}
