// Stand-in for the vendor's schedule colour table (absent from this commit), written from the calls
// in DevComponents.WpfSchedule: the resource key names of Themes/Generic.xaml (ComponentResourceKey
// with typeof(ScheduleColors)) and the style shared by all views, whose change is announced through
// a weak event so that views are not kept alive by it.
using System;

namespace DevComponents.WpfSchedule
{
    public static class ScheduleColors
    {
        public const string Appointment = "Appointment";
        public const string SelectionPen = "SelectionPen";
        public const string SelectionBoxBackground = "SelectionBoxBackground";
        public const string SelectionBoxPen = "SelectionBoxPen";
        public const string MonthWeekDayBorder = "MonthWeekDayBorder";

        private static eEffectiveScheduleStyle _EffectiveStyle = eEffectiveScheduleStyle.Office2007;

        public static readonly WeakEvent<EventArgs> VisualStyleChanged = new WeakEvent<EventArgs>();

        public static eEffectiveScheduleStyle EffectiveStyle
        {
            get { return _EffectiveStyle; }
            set
            {
                if (_EffectiveStyle == value)
                    return;
                _EffectiveStyle = value;
                VisualStyleChanged.Raise(null, EventArgs.Empty);
            }
        }
    }
}
