/*
 * Describes an appointment recurrence rule: a range limit, a pattern type and start date, plus one
 * settings object for each of daily, weekly, monthly and yearly patterns. RangeLimitType names the
 * kind of limit, while both an end date and an occurrence count are kept side by side. The
 * DefaultValue attributes below only describe defaults to designers and serializers; they do not
 * initialize anything.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public class HrAppointmentRecurrence
    {
        public HrRecurrenceRangeLimitType RangeLimitType { get; set; }
        
        public DateTime RangeEndDate { get; set; }
        
        public int RangeNumberOfOccurrences { get; set; }
        
        public HrRecurrencePatternType RecurrenceType { get; set; }
        
        public DateTime RecurrenceStartDate { get; set; }

        /// <summary>
        /// These four settings objects are null until assigned; none is created by this class.
        /// </summary>
        public HrDailyRecurrenceSettings Daily { get; set; }

        public HrWeeklyRecurrenceSettings Weekly { get; set; }

        public HrMonthlyRecurrenceSettings Monthly { get; set; }

        public HrYearlyRecurrenceSettings Yearly { get; set; }
    }

    public class HrDailyRecurrenceSettings
    {
        /// <summary>
        /// DefaultValue does not set the property, so a new instance has RepeatInterval 0, not 1,
        /// unless a caller assigns it.
        /// </summary>
        [DefaultValue(1)]
        public int RepeatInterval { get; set; }

        [DefaultValue(HrDailyRecurrenceRepeat.All)]
        public HrDailyRecurrenceRepeat RepeatOnDaysOfWeek { get; set; }
    }

    public class HrMonthlyRecurrenceSettings
    {
        [DefaultValue(1)]
        public int RepeatInterval { get; set; }

        [DefaultValue(1)]
        public int RepeatOnDayOfMonth { get; set; }

        /// <summary>
        /// Paired with RepeatOnRelativeDayInMonth; RepeatOnDayOfMonth covers the plain day-of-month
        /// case.
        /// </summary>
        [DefaultValue(DayOfWeek.Monday)]
        public DayOfWeek RelativeDayOfWeek { get; set; }

        /// <summary>
        /// None is day-of-month behavior.
        /// </summary>
        [DefaultValue(HrRelativeDayInMonth.None)]
        public HrRelativeDayInMonth RepeatOnRelativeDayInMonth { get; set; }
    }

    public class HrWeeklyRecurrenceSettings
    {
        [DefaultValue(1)]
        public int RepeatInterval { get; set; }
        /// <summary>
        /// Days are held in one HrDayOfWeekRecurrence value, with All as the described default.
        /// </summary>
        [DefaultValue(HrDayOfWeekRecurrence.All)]
        public HrDayOfWeekRecurrence RepeatOnDaysOfWeek { get; set; }
    }

    /// <summary>
    /// Unlike the daily, weekly and monthly settings, this class has no RepeatInterval.
    /// </summary>
    public class HrYearlyRecurrenceSettings
    {
        /// <summary>
        /// The DayOfWeek of the RepeatOnRelativeDayInMonth field.
        /// </summary>
        [DefaultValue(DayOfWeek.Monday)]
        public DayOfWeek RelativeDayOfWeek { get; set; }

        [DefaultValue(1)]
        public int RepeatOnDayOfMonth { get; set; }

        /// <summary>
        /// The described default of 1 matches RepeatOnDayOfMonth's default of 1.
        /// </summary>
        [DefaultValue(1)]
        public int RepeatOnMonth { get; set; }

        /// <summary>
        /// None is day-of-month behavior.  
        /// </summary>
        [DefaultValue(HrRelativeDayInMonth.None)]
        public HrRelativeDayInMonth RepeatOnRelativeDayInMonth { get; set; }
    }
}
