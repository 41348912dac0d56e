// Stand-in for the vendor's schedule settings (absent from this commit), written from the calls in
// DevComponents.WpfSchedule: the height of one time slot and the culture that dates are shown in.
using System.Globalization;

namespace DevComponents.WpfSchedule
{
    public static class ScheduleSettings
    {
        /// <summary>Height in pixels of one time slot of the day and week views.</summary>
        public static double TimeSlotSliceHeight = 23d;

        /// <summary>The culture used for day and month names and the first day of the week.</summary>
        public static CultureInfo GetActiveCulture()
        {
            return CultureInfo.CurrentCulture;
        }
    }
}
