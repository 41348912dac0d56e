/*
 * Defines WCF operations for the office calendar: the work-week setup, appointments and their
 * status, recurrence rules and skipped dates, and time-off request categories. Every read returns
 * a string, while every write takes plain scalar arguments instead of objects, so each field is
 * its own positional parameter.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOfficeCalendar : IBaseBusinessLayerContract {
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

        [OperationContract]
        string GetAppointmentRequestInfo(int officeCalendarId);

        /// <summary>
        /// Ten positional arguments: operatorId, officeCalendarId, requestCategoryId and status,
        /// then startDate and endDate, isAllDay, and finally message, subject and timerMarker.
        /// message and subject are both strings, so a call that swaps them still compiles.
        /// </summary>
        [OperationContract]
        int SaveOfficeAppointment(int operatorId, int officeCalendarId, int requestCategoryId, int status, DateTime startDate, DateTime endDate, bool isAllDay, string message,
                                  string subject, string timerMarker);

        [OperationContract]
        void UpdateOfficeAppointmentStatus(int officeCalendarId, int status);

        [OperationContract]
        void UpdateOfficeAppointment(int officeCalendarId, DateTime startDate, DateTime endDate);

        [OperationContract]
        int SaveRequestTimeOffCategory(int timeOffCategoryId, string description, string color, bool isInactive);

        /// <summary>
        /// The seven weekday flags run Sunday through Saturday in that order, and firstDayOfWeek is
        /// passed as a plain int rather than a DayOfWeek.
        /// </summary>
        [OperationContract]
        void SaveOfficeCalendarSetup(bool isInsert, bool isWorkWeekSunday, bool isWorkWeekMonday, bool isWorkWeekTuesday, bool isWorkWeekWednesday, bool isWorkWeekThursday,
                                     bool isWorkWeekFriday, bool isWorkWeekSaturday, int firstDayOfWeek, DateTime workWeekStartTime, DateTime workWeekEndTime);

        /// <summary>
        /// The int? parameters let a caller leave the intervals and the month number without a
        /// value, which the message carries as null. The recurrence type, weekday list and relative
        /// weekday all arrive as strings.
        /// </summary>
        [OperationContract]
        void SaveAppointmentRecurrence(int officeCalendarId, string apptRangeLimitType, DateTime apptRangeEndDate, DateTime apptRangeStartDate, DateTime recurEndDate,
                                       int? rangeInterval, string recurrenceType, string dayOfWeekString, int? interval, int? monthlyDateInterval, string monthlySequenceType,
                                       string relativeDayOfWeek, int? yearlyDateInterval, int? selectedMonthNumber  );

        [OperationContract]
        string GetAppointmentRecurrenceSkippedDates(int officeCalendarId);

        /// <summary>
        /// Skipped dates are added one DateTime per call but read back together as one string by
        /// GetAppointmentRecurrenceSkippedDates.
        /// </summary>
        [OperationContract]
        void InsertAppointmentRecurrenceSkippedDate(int officeCalendarId, DateTime skippedDate);
    }
}
