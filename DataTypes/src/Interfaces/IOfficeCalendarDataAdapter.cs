/*
 * Data boundary for the office calendar: it loads, saves and deletes appointments and their
 * members, and lists calendars, offices, orthodontists, operators and locations. SaveAppointment
 * returns an appointment rather than void. GetLastAppointmentChange returns a timestamp of the
 * same type that GetChangedAppointments accepts, so the two can be paired to fetch only
 * appointments changed since a point in time.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOfficeCalendarDataAdapter
    {
        List<IOfficeCalendarAppointmentMember> Members { get; set; }
        void CreateDefaultCalendar();
        void DeleteAppointment(int appointmentId);
        List<string> GetAppointmentLocations();
        List<IOfficeCalendarAppointmentMember> GetAppointmentMembers(int appointmentId);
        /// <summary>
        /// The timestamp is a DateTimeOffset, matching the value GetLastAppointmentChange returns.
        /// </summary>
        List<IOfficeCalendarAppointment> GetChangedAppointments(DateTimeOffset timestamp);
        IOfficeCalendarAppointment GetDefaultNewAppointmentObject();
        /// <summary>
        /// Both range bounds are nullable, so a caller may pass null for either end.
        /// </summary>
        List<IOfficeCalendarAppointment> GetHrManagerAppointments(DateTime? startDate, DateTime? endDate);
        DateTimeOffset GetLastAppointmentChange();
        List<IOfficeCalendarAppointment> GetOfficeCalendarAppointments(DateTime? startDate, DateTime? endDate);
        List<IOfficeCalendarAppointment> GetOfficeCalendarAppointmentsforCalendar(int calendarId);
        List<IOfficeCalendar> GetOfficeCalendars();
        List<OfficeCalendarOperator> GetOperators();
        List<IOfficeCalendarAppointment> GetRecurringHrManagerAppointments();
        IOfficeCalendarAppointment LoadAppointment(int appointmentId);
        void LogError(Exception exception);
        IOfficeCalendarAppointment SaveAppointment(IOfficeCalendarAppointment appointment);
        /// <summary>
        /// Members are saved by appointment id, separately from SaveAppointment.
        /// </summary>
        void SaveAppointmentMembers(int appointmentId, List<IOfficeCalendarAppointmentMember> members);

        List<IOfficeCalendarOffice> GetOffices();
        List<IOfficeCalendarOrthodontist> GetOrthodontist();

        /// <summary>
        /// Takes the whole calendar list in one call instead of one calendar at a time.
        /// </summary>
        void UpdateCalendarChanges(List<IOfficeCalendar> Calendars);
        IOfficeCalendar GetNewOfficeCalendar();
        void DeleteAllCalendarAppointments(int calendarId);
        /// <summary>
        /// Lets callers check whether calendar editing is allowed before offering edit actions.
        /// </summary>
        bool IsOfficeCalendarEditable();
    }
}
