// Stand-ins for the vendor's schedule event data and handler types (absent from this commit),
// written from the calls in DevComponents.WpfSchedule.
using System;
using System.Windows;
using System.Windows.Controls;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public delegate void AppointmentEventHandler(object sender, AppointmentRoutedEventArgs e);

    public delegate void AppointmentReminderEventHandler(object sender, AppointmentReminderRoutedEventArgs e);

    public class AppointmentRoutedEventArgs : RoutedEventArgs
    {
        public AppointmentRoutedEventArgs(RoutedEvent routedEvent, Appointment appointment)
            : base(routedEvent)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }

    public class AppointmentReminderRoutedEventArgs : RoutedEventArgs
    {
        public AppointmentReminderRoutedEventArgs(RoutedEvent routedEvent, Reminder reminder)
            : base(routedEvent)
        {
            Reminder = reminder;
        }

        public Reminder Reminder { get; private set; }
    }

    public class CancelableRoutedEventArgs : RoutedEventArgs
    {
        public CancelableRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>Raised before an appointment is moved or resized; handlers may cancel the step or stop the whole drag.</summary>
    public class AppointmentChangingRoutedEventArgs : CancelableRoutedEventArgs
    {
        public AppointmentChangingRoutedEventArgs(RoutedEvent routedEvent, eAppointmentChangeType changeType, DateTime newStartTime, DateTime newEndTime)
            : base(routedEvent)
        {
        }

        public bool StopAction { get; set; }
    }

    /// <summary>Raised after a drag changed an appointment; cancelling restores its former values.</summary>
    public class AppointmentChangedRoutedEventArgs : CancelableRoutedEventArgs
    {
        public AppointmentChangedRoutedEventArgs(RoutedEvent routedEvent, eAppointmentChangeType changeType)
            : base(routedEvent)
        {
        }
    }

    /// <summary>Carries a scroll viewer's ScrollChanged data out of a WeekCalendarView.</summary>
    public class ScrollWrapperEventArgs : RoutedEventArgs
    {
        public ScrollWrapperEventArgs(RoutedEvent routedEvent, ScrollChangedEventArgs scrollChanged)
            : base(routedEvent)
        {
            ScrollChanged = scrollChanged;
        }

        public ScrollChangedEventArgs ScrollChanged { get; private set; }
    }

    public class NavigationDeledateEventArgs : EventArgs
    {
        public NavigationDeledateEventArgs(Func<DateTime, DateTime> navigationDelegate)
        {
            NavigationDelegate = navigationDelegate;
        }

        public Func<DateTime, DateTime> NavigationDelegate { get; private set; }
    }
}
