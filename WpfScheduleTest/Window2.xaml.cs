using System;
using System.Windows;
using DevComponents.WpfSchedule.Model;

namespace WpfScheduleTest {
    /// <summary>
    /// Shows a CalendarView over a CalendarModel with a few appointments of this week.
    /// </summary>
    public partial class Window2 : Window {
        public Window2() {
            InitializeComponent();
            CalendarModel model = new CalendarModel();
            DateTime today = DateTime.Today;
            model.Appointments.Add(new Appointment { Subject = "Consultation", StartTime = today.AddHours(9), EndTime = today.AddHours(10) });
            model.Appointments.Add(new Appointment { Subject = "Adjustment", StartTime = today.AddHours(9.5), EndTime = today.AddHours(11) });
            model.Appointments.Add(new Appointment { Subject = "Records", StartTime = today.AddDays(1).AddHours(14), EndTime = today.AddDays(1).AddHours(15) });
            model.Appointments.Add(new Appointment { Subject = "Conference", StartTime = today.AddDays(2), EndTime = today.AddDays(4) });
            calendarView.CalendarModel = model;
        }
    }
}
