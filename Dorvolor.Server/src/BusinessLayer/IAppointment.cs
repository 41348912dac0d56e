/*
 * Declares the WCF contract for appointments on top of the shared base contract. Its reads are
 * keyed by an appointment id or a patient id, or they take dates, an AppointmentFilter, a group
 * Guid or a row id. Its writes change an appointment's status, its reminder status, the stored
 * record, or delete it. Several reads return a single string instead of entities, so callers
 * receive text rather than typed objects.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for appointment functionality
    /// </summary>
    [ServiceContract]
    public interface IAppointment : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        void AppointmentReminderUpdate(int appointmentId, AppointmentReminderStatus reminderStatus);

        [OperationContract]
        AppointmentAudit AuditAppointment(int appointmentId);

        [OperationContract]
        String GetAllAppointments(int patientId);

        [OperationContract]
        Appointment GetAppointment(int appointmentId);

        [OperationContract]
        AppointmentWrapper GetAppointmentData(int appointmentId);

        [OperationContract]
        String GetAppointmentHistory(int patientId);

        /// <summary>
        /// Takes the same patient id as GetAppointmentHistory but returns Appointment objects
        /// instead of one string.
        /// </summary>
        [OperationContract]
        List<Appointment> GetAppointmentHistoryEntities(int patientId);

        [OperationContract]
        AppointmentOperatoryTimes GetAppointmentOperatoryTimes(int appointmentId);

        [OperationContract]
        string GetFamilyAppointmentHistory(int patientId);

        
        /// <summary>
        /// Takes only a start date, unlike GetGridAppointmentCount, which takes both ends of a
        /// range.
        /// </summary>
        [OperationContract]
        String GetFutureAppointmentInfo(DateTime firstDate);

        [OperationContract]
        Int32 GetGridAppointmentCount(DateTime firstDate, DateTime endDate);

        [OperationContract]
        List<AppointmentWrapper> GetGroupedAppointments(Guid groupId);

        [OperationContract]
        string GetIntegratorAppointmentInfo(AppointmentFilter filter);

        [OperationContract]
        string GetMadeFamilyAppointments(int patientId);

        [OperationContract]
        Int32 GetMostRecentlyScheduledAppointmentId(int patientId);

        [OperationContract]
        NextAppointmentData GetNextAppointmentDataAfterThisAppointment(int appointmentId);

        [OperationContract]
        string GetNextAppointmentDataForKeptAppointment(int appointmentId);

        [OperationContract]
        List<AppointmentWrapper> GetPendingTxChartAppointmentGroup(int rowId);

        /// <summary>
        /// Returns both ids for one appointment id as a Tuple of two ints.
        /// </summary>
        [OperationContract]
        Tuple<int, int> GetProcedureIdAndPatientId(int appointmentId);

        /// <summary>
        /// statusToRetrieve is a plain int here, while ProcessAppointment takes the typed
        /// AppointmentStatusValue.
        /// </summary>
        [OperationContract]
        string GetRespartyAppointmentData(int respartyId, int statusToRetrieve);

        [OperationContract]
        String GetTodaysAppointments(int patientId);

        [OperationContract]
        void PermanentelyDeleteAppointment(int appointmentId);

        [OperationContract]
        void ProcessAppointment(Int32 appointmentId, AppointmentStatusValue status);

        /// <summary>
        /// ProcessAppointmentKept and SetKeptAppointmentAutoEvents take only an appointment id; no
        /// status value is passed.
        /// </summary>
        [OperationContract]
        void ProcessAppointmentKept(Int32 appointmentId);

        [OperationContract]
        void SetKeptAppointmentAutoEvents(Int32 appointmentId);

        [OperationContract]
        void UpdateAppointment(Appointment appointment);

        #endregion
    }
}
