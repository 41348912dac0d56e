// Stand-ins for the vendor's calendar colour dictionaries and theme seed (absent from this commit),
// written from the calls in DevComponents.WpfSchedule and Dorvolor.Client. Each colour dictionary
// recolours the brushes that the stand-in templates (Themes/Generic.xaml) take from ScheduleColors
// keys.
using System.Windows;
using System.Windows.Media;

namespace DevComponents.WpfSchedule.Themes
{
    /// <summary>The Office 2013 colour seed of the schedule controls' theme.</summary>
    public enum Office2013DockThemeSeed
    {
        Default
    }

    /// <summary>A calendar colour scheme made from one base colour.</summary>
    public abstract class CalendarColorDictionary : ResourceDictionary
    {
        protected CalendarColorDictionary(Color color)
        {
            Set(ScheduleColors.MonthWeekDayBorder, color, 1);
            Set("CalendarBorder", color, 1);
            Set("WorkHoursBackground", color, 0.12);
            Set("NonWorkHoursBackground", color, 0.3);
            Set("HeaderBackground", color, 0.45);
        }

        private void Set(string key, Color color, double opacity)
        {
            SolidColorBrush brush = new SolidColorBrush(color) { Opacity = opacity };
            brush.Freeze();
            this[new ComponentResourceKey(typeof(ScheduleColors), key)] = brush;
        }
    }

    public class GreenCalendar : CalendarColorDictionary { public GreenCalendar() : base(Color.FromRgb(0x4E, 0x9A, 0x3E)) { } }
    public class MaroonCalendar : CalendarColorDictionary { public MaroonCalendar() : base(Color.FromRgb(0x9A, 0x3E, 0x4E)) { } }
    public class SteelCalendar : CalendarColorDictionary { public SteelCalendar() : base(Color.FromRgb(0x6A, 0x86, 0xA4)) { } }
    public class TealCalendar : CalendarColorDictionary { public TealCalendar() : base(Color.FromRgb(0x2E, 0x8B, 0x8B)) { } }
    public class PurpleCalendar : CalendarColorDictionary { public PurpleCalendar() : base(Color.FromRgb(0x7E, 0x57, 0xA6)) { } }
    public class OliveCalendar : CalendarColorDictionary { public OliveCalendar() : base(Color.FromRgb(0x8A, 0x8A, 0x3C)) { } }
    public class RedCalendar : CalendarColorDictionary { public RedCalendar() : base(Color.FromRgb(0xC8, 0x3C, 0x3C)) { } }
    public class DarkPeachCalendar : CalendarColorDictionary { public DarkPeachCalendar() : base(Color.FromRgb(0xC8, 0x7A, 0x50)) { } }
    public class DarkSteelCalendar : CalendarColorDictionary { public DarkSteelCalendar() : base(Color.FromRgb(0x4A, 0x5A, 0x6E)) { } }
    public class DarkGreenCalendar : CalendarColorDictionary { public DarkGreenCalendar() : base(Color.FromRgb(0x2E, 0x6A, 0x2E)) { } }
    public class YellowCalendar : CalendarColorDictionary { public YellowCalendar() : base(Color.FromRgb(0xD8, 0xB8, 0x30)) { } }
}
