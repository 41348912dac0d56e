/*
 * An appointment on an office calendar, linked to it by OfficeCalendarId. Start and end are
 * DateTimeOffset, so each time keeps its UTC offset. It also carries a type, notes, location, a
 * settable member list and an HrAppointmentRecurrence pattern.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOfficeCalendarAppointment
    {
        OfficeCalendarAppointmentType AppointmentType { get; set; }
        DateTimeOffset EndDate { get; set; }
        bool IsAllDay { get; set; }
        string Location { get; set; }
        List<IOfficeCalendarAppointmentMember> Members { get; set; }
        string Notes { get; set; }
        int OfficeCalendarId { get; set; }
        DateTimeOffset StartDate { get; set; }
        string Subject { get; set; }
        HrAppointmentRecurrence AppointmentRecurrence { get; set; }
        int Id { get; set; }
    }
}
