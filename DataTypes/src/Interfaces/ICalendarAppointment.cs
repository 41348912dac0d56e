/*
 * Minimal calendar appointment: summary, description, location, start and end times, all-day and
 * recurring flags, and a sequence number.
 */
using System;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface ICalendarAppointment
    {
        string Description { get; set; }
        DateTime EndTime { get; set; }
        bool IsAllDay { get; set; }
        bool IsRecurring { get; set; }
        string Location { get; set; }
        int SequenceNumber { get; set; }
        DateTime StartTime { get; set; }
        string Summary { get; set; }
    }
}
