// Stand-in for the vendor's appointment reminder (absent from this commit): a small working
// replacement written from the calls in DevComponents.WpfSchedule. The model raises
// ReminderNotification when an active reminder's time passes.
using System;
using System.ComponentModel;

namespace DevComponents.WpfSchedule.Model
{
    public class Reminder : INotifyPropertyChanged
    {
        private DateTime _ReminderTime;
        private bool _IsActive = true;

        public Reminder(Appointment appointment, DateTime reminderTime)
        {
            Appointment = appointment;
            _ReminderTime = reminderTime;
        }

        public Appointment Appointment { get; private set; }

        public DateTime ReminderTime
        {
            get { return _ReminderTime; }
            set { _ReminderTime = value; OnPropertyChanged("ReminderTime"); }
        }

        /// <summary>A dismissed reminder is inactive and is not raised again.</summary>
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; OnPropertyChanged("IsActive"); }
        }

        /// <summary>Raises the reminder again at the given time.</summary>
        public void Snooze(DateTime reminderTime)
        {
            ReminderTime = reminderTime;
            IsActive = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
