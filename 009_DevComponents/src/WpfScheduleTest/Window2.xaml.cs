using System.Windows;
using DevComponents.WpfSchedule.Model;

namespace WpfScheduleTest {
    /// <summary>
    /// Shows a CalendarView over an empty CalendarModel.
    /// </summary>
    public partial class Window2 : Window {
        public Window2() {
            InitializeComponent();
            calendarView.CalendarModel = new CalendarModel();
        }
    }
}
