using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The client's date picker: a WPF DatePicker (SelectedDate, SelectedDateChanged).
    /// </summary>
    public class OurDatePicker : DatePicker
    {
    }
}
