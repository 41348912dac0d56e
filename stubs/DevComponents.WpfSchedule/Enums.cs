// Stand-ins for the vendor's schedule enumerations (absent from this commit), with the members the
// code of DevComponents.WpfSchedule names.
namespace DevComponents.WpfSchedule
{
    public enum eCalendarView
    {
        None,
        Day,
        Week,
        Month,
        Timeline
    }

    /// <summary>The part of a calendar view that a hit test found.</summary>
    public enum eCalendarPart
    {
        None,
        AppointmentsPanel,
        AllDayPanel,
        DayHeader,
        TimeRuler,
        MonthViewHeader,
        MonthViewDayHeader,
        MonthViewWeekRuler,
        TimelineHeader,
        OwnerHeader
    }

    /// <summary>Colour schemes of a calendar; values match Model.eOwnerColor.</summary>
    public enum eCalendarColor
    {
        Automatic,
        Blue,
        Green,
        Maroon,
        Steel,
        Teal,
        Purple,
        Olive,
        Red,
        DarkPeach,
        DarkSteel,
        DarkGreen,
        Yellow
    }

    public enum eScheduleVisualStyle
    {
        Office2007Blue,
        Office2010Silver,
        Office2010Blue,
        Office2010Black
    }

    public enum eEffectiveScheduleStyle
    {
        Office2007,
        Office2010,
        Office2013
    }

    public enum eDateNavigationType
    {
        Day,
        Week,
        Month
    }

    public enum eAppointmentChangeType
    {
        AppointmentMoved,
        AppointmentResized,
        OwnerChanged
    }
}
