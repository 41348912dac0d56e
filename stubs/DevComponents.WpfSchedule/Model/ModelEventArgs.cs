// Stand-ins for the vendor's model event data (absent from this commit), written from the calls in
// DevComponents.WpfSchedule.
using System;
using System.ComponentModel;

namespace DevComponents.WpfSchedule.Model
{
    public class AppointmentEventArgs : EventArgs
    {
        public AppointmentEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }

    public class ReminderEventArgs : EventArgs
    {
        public ReminderEventArgs(Reminder reminder)
        {
            Reminder = reminder;
        }

        public Reminder Reminder { get; private set; }
    }

    /// <summary>A property change of an object held by the model (appointment, owner, work day).</summary>
    public class SubPropertyChangedEventArgs : EventArgs
    {
        public SubPropertyChangedEventArgs(object source, PropertyChangedEventArgs propertyChangedArgs)
        {
            Source = source;
            PropertyChangedArgs = propertyChangedArgs;
        }

        public object Source { get; private set; }
        public PropertyChangedEventArgs PropertyChangedArgs { get; private set; }
    }

    public delegate void SubPropertyChangedEventHandler(object sender, SubPropertyChangedEventArgs e);
}
