/*
 * Web portal scheduling service that reads appointments, chair columns, template data and grid
 * cells for a date or date range. It also supplies office, assistant, orthodontist and chair group
 * lists and writes appointment changes. All its write operations except ProcessAppointment take
 * the acting operatorId.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;

using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface IGrid
    {
        [OperationContract]
        List<WebPortalAppointment> GetAppointments(DateTime startDate, DateTime endDate, bool retrieveKeptAppointments);

        [OperationContract]
        List<WebPortalGridChair> GetGridChairs(DateTime startDate, DateTime endDate, WebPortalSchedulerFilter filterInfo);

        [OperationContract]
        WebPortalTemplateInfo GetTemplateInfo(DateTime startDate, DateTime endDate);

        [OperationContract]
        void UpdateWebPortalAppointment(WebPortalAppointment appointment, int operatorId);

        [OperationContract]
        NextAppointmentData GetNextAppointmentData(int patientId);

        [OperationContract]
        String GetRespartyAppointmentData(int respartyId, int statusToRetrieve);

        /// <summary>
        /// GetAppointmentData and GetRespartyAppointmentData return a String rather than typed
        /// objects like GetAppointments, so callers must parse whatever format the service writes.
        /// </summary>
        [OperationContract]
        String GetAppointmentData(DateTime date, bool retrieveKeptAppointments);

        [OperationContract]
        void ProcessAppointment(int appointmentId, AppointmentStatusValue status);

        [OperationContract]
        List<ExplorerProcedure> GetProceduresForExplorer();

        [OperationContract]
        Appointment GetAppointment(int appointmentId);

        [OperationContract]
        int GetMaximumAppointmentLength(int appointmentId);

        [OperationContract]
        void UpdateScheduledAppointment(Appointment appointment, bool recordChange, int operatorId);

        [OperationContract]
        List<WebPortalGridCell> GetWebPortalGridCells(DateTime date);

        [OperationContract]
        List<ExplorerProcedure> GetWebPortalProcedures();

        [OperationContract]
        List<Reminder> GetAppointmentReminders();

        [OperationContract]
        WebPortalAppointmentLocationDetail GetWebPortalAppointmentLocationDetail(WebPortalAppointmentLocation targetLocation);

        /// <summary>
        /// Office is fully qualified so the DataModel type is used whatever the other imported
        /// namespaces define.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Office> GetFilterOffices();

        [OperationContract]
        List<AssistantInfo> GetFilterAssistants();

        [OperationContract]
        List<Orthodontist> GetFilterOrthodontists();

        [OperationContract]
        List<ChairGroup> GetFilterChairGroups();

        [OperationContract]
        void ScheduleAppointment(ScheduleAppointmentHelper appointment, int operatorId);

        /// <summary>
        /// Unlike the other writes, this reports its outcome as a bool. The move is given by the
        /// current and new date-times plus a web portal chair index, along with the same
        /// WebPortalSchedulerFilter type that GetGridChairs takes.
        /// </summary>
        [OperationContract]
        bool UpdateAppointmentLocation(int appointmentId, int patientId, DateTime currentDateTime, DateTime newDateTime, int webPortalChairIndex, WebPortalSchedulerFilter filterInfo, int operatorId);
    }
}
