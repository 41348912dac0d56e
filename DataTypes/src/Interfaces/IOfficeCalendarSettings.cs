/*
 * Calendar display preferences: selected calendar ids, the default view as an integer, holiday
 * display and navigation pane state.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOfficeCalendarSettings
    {
        List<int> SelectedCalendarIds { get; set; }
        int DefaultCalendarView { get; set; }
        bool DisplayHolidays { get; set; }
        bool IsNavigationPaneExpanded { get; set; }
    }
}
