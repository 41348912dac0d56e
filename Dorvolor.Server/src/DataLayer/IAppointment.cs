/*
 * Declares the WCF service contract for appointments. It fetches one appointment in several shapes
 * and lists history, future, family, responsible-party and same-day views. It also reads operatory
 * and doctor-time data and changes reminder and processing status, updates and deletes. Many
 * queries return a single string rather than typed objects, while others return DataModel types or
 * wrapper classes. One member is left out of the service operations, as noted where it is
 * declared.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Appointment=Dorvolor.DataTypes.DataModel.Appointment;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IAppointment : IBaseDataLayerContract
    {
        /// <summary>
        /// IAppointmentReminder has an operation of the same name that takes a string of ids and a
        /// message URL and returns a bool. This one takes a single appointment id and returns
        /// nothing.
        /// </summary>
        [OperationContract]
        void AppointmentReminderUpdate(int appointmentId, AppointmentReminderStatus reminderStatus);
        [OperationContract]
        AppointmentAudit AuditAppointment(int appointmentId);
        [OperationContract]
        Appointment GetAppointment(int appointmentId);
        [OperationContract]
        AppointmentWrapper GetAppointmentData(int appointmentId);
        /// <summary>
        /// statusToRetrieve is a plain int, unlike ProcessAppointment, which takes
        /// AppointmentStatusValue. GetFamilyAppointmentData and GetRespartyAppointmentData take the
        /// same int filter.
        /// </summary>
        [OperationContract]
        string GetAppointmentHistory(int patientId, int statusToRetrieve);
        [OperationContract]
        List<Appointment> GetAppointmentHistoryEntities(int patientId);
        [OperationContract]
        AppointmentOperatoryTimes GetAppointmentOperatoryTimes(int appointmentId);
        [OperationContract]
        string GetAppointmentsOnRegion(TimeSpan startTime, int searchLength, int templateId, int chairNumber);
        [OperationContract]
        string GetFamilyAppointmentData(int patientId, int statusToRetrieve);
        [OperationContract]
        string GetFutureAppointmentInfo(DateTime firstDate);
        [OperationContract]
        int GetGridAppointmentCount(DateTime firstDate, DateTime endDate);
        [OperationContract]
        List<AppointmentWrapper> GetGroupedAppointments(Guid groupId);
        [OperationContract]
        string GetIntegratorAppointmentInfo(AppointmentFilter filter);
        [OperationContract]
        int GetMostRecentlyScheduledAppointmentId(int patientId);
        [OperationContract]
        NextAppointmentData GetNextAppointmentData(int patientId);
        [OperationContract]
        NextAppointmentData GetNextAppointmentDataAfterThisAppointment(int appointmentId);
        [OperationContract]
        string GetNextAppointmentDataForKeptAppointment(int appointmentId);
        /// <summary>
        /// resultsToRetrieve is an OperatorySectionType that selects which set of patients comes
        /// back for the given office, orthodontist and assistant.
        /// </summary>
        [OperationContract]
        List<OperatoryPatient> GetOperatoryData(int officeId, int orthodontistId, int assistantId, DateTime arrivalTargetTime, OperatorySectionType resultsToRetrieve);
        [OperationContract]
        OperatoryPatient GetOperatoryPatient(int appointmentId);
        [OperationContract]
        List<AppointmentWrapper> GetPendingTxChartAppointmentGroup(int rowId);
        /// <summary>
        /// Returns two ints in one Tuple, so a caller gets both ids from a single service call.
        /// </summary>
        [OperationContract]
        Tuple<int, int> GetProcedureIdAndPatientId(int appointmentId);
        [OperationContract]
        string GetRespartyAppointmentData(int respartyId, int statusToRetrieve);
        /// <summary>
        /// Has no OperationContract attribute, so WCF does not expose it to remote clients. Only
        /// code holding the implementing object directly can call it.
        /// </summary>
        List<ScheduledAppointmentModel> GetScheduledFamilyAppointments(int patientId);
        [OperationContract]
        string GetTodaysAppointments(int patientId);
        /// <summary>
        /// Returns a short array rather than a string or typed list. Its length is decided by the
        /// implementation, given the length argument.
        /// </summary>
        [OperationContract]
        short[] GetUsedDoctorTime(int orthodontistId, DateTime searchDate, int length);
        [OperationContract]
        void PermanentelyDeleteAppointment(int appointmentId);
        [OperationContract]
        void ProcessAppointment(int appointmentId, AppointmentStatusValue status);
        [OperationContract]
        void SetKeptAppointmentAutoEvents(int appointmentId);
        [OperationContract]
        void UpdateAppointment(Appointment appointment);
    }
}
