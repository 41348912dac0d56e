// Stand-ins for the vendor's reminder dialog (absent from this commit), written from CalendarView's
// calls in DevComponents.WpfSchedule: a window listing the due reminders, with Dismiss, Dismiss
// All, Snooze and Open Item buttons whose commands the CalendarView binds.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public class ReminderWindow : Window
    {
        public ReminderWindow()
        {
            Title = "Reminders";
            Width = 400;
            Height = 300;
            ShowInTaskbar = false;
            Topmost = true;
            ReminderControl = new ReminderControl();
            Content = ReminderControl;
        }

        public ReminderControl ReminderControl { get; private set; }
    }

    public class ReminderControl : DockPanel
    {
        public static readonly RoutedCommand DismissAllCommand = new RoutedCommand("DismissAll", typeof(ReminderControl));
        public static readonly RoutedCommand DismissCommand = new RoutedCommand("Dismiss", typeof(ReminderControl));
        public static readonly RoutedCommand SnoozeCommand = new RoutedCommand("Snooze", typeof(ReminderControl));
        public static readonly RoutedCommand OpenItemCommand = new RoutedCommand("OpenItem", typeof(ReminderControl));

        private readonly ObservableCollection<Reminder> _Reminders = new ObservableCollection<Reminder>();

        public ReminderControl()
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
            buttons.Children.Add(new Button { Content = "Open Item", Command = OpenItemCommand, Margin = new Thickness(2) });
            buttons.Children.Add(new Button { Content = "Snooze 5 minutes", Command = SnoozeCommand, CommandParameter = new SnoozeInterval(TimeSpan.FromMinutes(5)), Margin = new Thickness(2) });
            buttons.Children.Add(new Button { Content = "Dismiss", Command = DismissCommand, Margin = new Thickness(2) });
            buttons.Children.Add(new Button { Content = "Dismiss All", Command = DismissAllCommand, Margin = new Thickness(2) });
            SetDock(buttons, Dock.Bottom);
            Children.Add(buttons);
            RemindersListView = new ListBox();
            Children.Add(RemindersListView);
            _Reminders.CollectionChanged += RemindersChanged;
        }

        public ObservableCollection<Reminder> Reminders
        {
            get { return _Reminders; }
        }

        /// <summary>The list of the reminders, one ReminderView each.</summary>
        public ListBox RemindersListView { get; private set; }

        private void RemindersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RemindersListView.Items.Clear();
            foreach (Reminder reminder in _Reminders)
                RemindersListView.Items.Add(new ReminderView(reminder));
            if (RemindersListView.Items.Count > 0)
                RemindersListView.SelectedIndex = 0;
        }
    }

    /// <summary>A reminder's entry in the reminder list: the appointment's subject and start.</summary>
    public class ReminderView : ListBoxItem
    {
        public ReminderView(Reminder reminder)
        {
            Reminder = reminder;
            Appointment appointment = reminder.Appointment;
            Content = appointment != null ? appointment.Subject + " (" + appointment.StartTime.ToString("g") + ")" : reminder.ReminderTime.ToString("g");
        }

        public Reminder Reminder { get; private set; }
    }

    /// <summary>How long Snooze puts a reminder off.</summary>
    public class SnoozeInterval
    {
        public SnoozeInterval(TimeSpan interval)
        {
            Interval = interval;
        }

        public TimeSpan Interval { get; private set; }
    }
}
