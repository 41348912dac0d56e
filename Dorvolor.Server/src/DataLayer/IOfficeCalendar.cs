/*
 * Declares the WCF contract for the office calendar: workweek setup, appointments and their
 * status, time-off request categories, recurrence rules and skipped recurrence dates. Every read
 * returns a string. Writes take scalar parameters rather than data objects, so each value crosses
 * the service boundary as its own argument. Appointments are keyed by officeCalendarId, which the
 * status, recurrence and skipped-date calls take, and SaveOfficeAppointment returns an int.
 */
using System;
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IOfficeCalendar : IBaseDataLayerContract, IBaseServiceContract
    {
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
        /// Status is passed as a raw int here and in UpdateOfficeAppointmentStatus, so no
        /// enumeration type checks its value at the contract.
        /// </summary>
        [OperationContract]
        int SaveOfficeAppointment(int operatorId,
                                  int officeCalendarId,
                                  int requestCategoryId,
                                  int status,
                                  DateTime startDate,
                                  DateTime endDate,
                                  bool isAllDay,
                                  string message,
                                  string subject,
                                  string timerMarker);

        [OperationContract]
        void UpdateOfficeAppointmentStatus(int officeCalendarId, int status);

        [OperationContract]
        void UpdateOfficeAppointment(int officeCalendarId, DateTime startDate, DateTime endDate);

        [OperationContract]
        int SaveRequestTimeOffCategory(int timeOffCategoryId, string description, string color, bool isInactive);
        
        /// <summary>
        /// The caller passes isInsert alongside the setup values. The seven day flags and the
        /// firstDayOfWeek int are independent arguments, so nothing in the contract ties the first
        /// day to a flagged workday.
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
                                     int firstDayOfWeek, 
                                     DateTime workWeekStartTime, 
                                     DateTime workWeekEndTime);
    
        /// <summary>
        /// Nullable ints let a caller leave out intervals that do not apply to the chosen
        /// recurrence type. The date parameters are plain DateTime values and must always be
        /// supplied.
        /// </summary>
        [OperationContract]
        void SaveAppointmentRecurrence(int officeCalendarId, 
                                       string apptRangeLimitType, 
                                       DateTime apptRangeEndDate, 
                                       DateTime apptRangeStartDate, 
                                       DateTime recurEndDate, 
                                       int? rangeInterval, 
                                       string recurrenceType, 
                                       string dayOfWeekString, 
                                       int? interval, 
                                       int? monthlyDateInterval, 
                                       string monthlySequenceType, 
                                       string relativeDayOfWeek, 
                                       int? yearlyDateInterval, 
                                       int? selectedMonthNumber);
    
        [OperationContract]
        string GetAppointmentRecurrenceSkippedDates(int officeCalendarId);
        
        /// <summary>
        /// Skipped dates are added one per call, each as a DateTime for the given officeCalendarId.
        /// </summary>
        [OperationContract]
        void InsertAppointmentRecurrenceSkippedDate(int officeCalendarId, DateTime skippedDate);
}
}
