/*
 * Defines a WCF service contract for the office calendar. Clients read its setup, appointments,
 * appointment statuses, request info and time-off categories as strings, and write back
 * appointments, status changes, time-off categories, the work-week setup, recurrence rules and
 * skipped recurrence dates. Most writes after the first save name an existing entry by its
 * officeCalendarId.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer
{
  /// <summary>
  /// Only members marked with OperationContract are exposed as service operations.
  /// </summary>
  [ServiceContract]
  public interface IOfficeCalendar : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>
    /// Takes no arguments, so the client has no way to narrow what this returns.
    /// </summary>
    [OperationContract]
    string GetOfficeCalendarSetup();

    [OperationContract]
    string GetOfficeCalendarAppointments();

    [OperationContract]
    string GetOfficeAppointmentStatus();

    [OperationContract]
    string GetOfficeCalendarRequestInfo();

    [OperationContract]
    string GetRequestTimeOffCategories();


    /// <summary>Gets info about a specific appointment request</summary>
    /// <param name="officeCalendarId">the appt</param>
    /// <returns>XML of the request that we can build controls with</returns>
    [OperationContract]
    string GetAppointmentRequestInfo(int officeCalendarId);

    /// <summary>
    /// Saves the office appointment.
    /// </summary>
    /// <param name="operatorId">The operator id.</param>
    /// <param name="officeCalendarId">The office calendar id.</param>
    /// <param name="requestCategoryId">The request category id.</param>
    /// <param name="status">The status.</param>
    /// <param name="startDate">The start date.</param>
    /// <param name="endDate">The end date.</param>
    /// <param name="message">The message.</param>
    /// <param name="subject">The subject.</param>
    /// <param name="timerMarker">The timer.</param>
    /// <returns>Int</returns>
    [OperationContract]
    int SaveOfficeAppointment(Int32 operatorId,
                              Int32 officeCalendarId,
                              Int32 requestCategoryId,
                              Int32 status,
                              DateTime startDate,
                              DateTime endDate,
                              bool isAllDay,
                              String message,
                              String subject,
                              String timerMarker);

    /// <summary>
    /// Changes only the status of one calendar entry. The status is passed as the same raw Int32
    /// that SaveOfficeAppointment takes, not as a typed value.
    /// </summary>
    [OperationContract]
    void UpdateOfficeAppointmentStatus(Int32 officeCalendarId, Int32 status);

    /// <summary>
    /// Moves or resizes an entry by its start and end only; the all-day flag and text fields are
    /// not part of this call.
    /// </summary>
    [OperationContract]
    void UpdateOfficeAppointment(Int32 officeCalendarId, DateTime startDate, DateTime endDate);

    /// <summary>
    /// The colour travels as a string. The int result is passed back to the caller.
    /// </summary>
    [OperationContract]
    int SaveRequestTimeOffCategory(Int32 timeOffCategoryId, String description, String color, Boolean isInactive);
    
    /// <summary>
    /// Saves the office calendar setup.
    /// </summary>
    [OperationContract]
    void SaveOfficeCalendarSetup(bool isInsert,
                                bool isWorkWeekSunday,
                                bool isWorkWeekMonday,
                                bool isWorkWeekTuesday,
                                bool isWorkWeekWednesday,
                                bool isWorkWeekThursday,
                                bool isWorkWeekFriday,
                                bool isWorkWeekSaturday,
                                Int32 firstDayOfWeek,
                                DateTime workWeekStartTime,
                                DateTime workWeekEndTime);

    /// <summary>
    /// The interval and month fields are nullable, so a caller can send null for any of them.
    /// </summary>
    [OperationContract]
    void SaveAppointmentRecurrence(Int32 officeCalendarId, String apptRangeLimitType,
                                   DateTime apptRangeEndDate,
                                   DateTime apptRangeStartDate,
                                   DateTime recurEndDate,
                                   int? rangeInterval,
                                   String recurrenceType, String dayOfWeekString, int? interval, int? monthlyDateInterval,
                                   String monthlySequenceType, String relativeDayOfWeek, int? yearlyDateInterval,
                                   int? selectedMonthNumber
      );

    /// <summary>
    /// Returns the skipped dates for a single calendar entry as a string;
    /// InsertAppointmentRecurrenceSkippedDate adds to them.
    /// </summary>
    [OperationContract]
    string GetAppointmentRecurrenceSkippedDates(Int32 officeCalendarId);

    /// <summary>
    /// Adds one skipped date per call, so several dates need several calls.
    /// </summary>
    [OperationContract]
    void InsertAppointmentRecurrenceSkippedDate(Int32 officeCalendarId, DateTime skippedDate);
  }
}
