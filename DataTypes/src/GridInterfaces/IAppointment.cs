using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.GridInterfaces
{
    /// <summary>
    /// One appointment block on the scheduling grid. It carries its slot (date, time, length,
    /// chair), the staff, procedure and patient, the display colors, and the arrival, seating and
    /// exit timestamps.
    /// </summary>
    public interface IAppointment
    {
        #region property AppointmentLength
        /// <summary>
        /// Property AppointmentLength
        /// </summary>
        int AppointmentLength { get; set; }
        #endregion

        #region property AppointmentTime
        /// <summary>
        /// Property AppointmentTime
        /// </summary>
        DateTime AppointmentTime { get; set; }
        #endregion

        #region property AppointmentDate
        /// <summary>
        /// Property AppointmentDate
        /// </summary>
        DateTime AppointmentDate { get ; set; }
        #endregion

        #region property AppointmentId
        /// <summary>
        /// Property AppointmentId
        /// </summary>
        int AppointmentId { get; set; }
        #endregion

        #region property AppointmentChair
        /// <summary>
        /// Property AppointmentChair
        /// </summary>
        ushort AppointmentChair { get; set; }
        #endregion

        #region property AppointmentArrival
        /// <summary>
        /// Property AppointmentArrival
        /// </summary>
        DateTime? AppointmentArrival { get; set; }
        #endregion

        #region property AppointmentSeated
        /// <summary>
        /// Property AppointmentSeated
        /// </summary>
        DateTime? AppointmentSeated { get; set; }
        #endregion

        #region property AppointmentExited
        /// <summary>
        /// Property AppointmentExited
        /// </summary>
        DateTime? AppointmentExited { get; set; }
        #endregion

        #region property OfficeId
        /// <summary>
        /// Property OfficeId
        /// </summary>
        int OfficeId { get; set; }
        #endregion

        #region property DoctorId
        /// <summary>
        /// Property DoctorId
        /// </summary>
        int DoctorId { get; set; }
        #endregion

        #region property AssistantId
        /// <summary>
        /// Property AssistantId
        /// </summary>
        int AssistantId { get; set; }
        #endregion

        #region property ProcedureId
        /// <summary>
        /// Property ProcedureId
        /// </summary>
        int ProcedureId { get; set; }
        #endregion

        #region property Patient
        /// <summary>
        /// Property Patient
        /// </summary>
        AppointmentPatient Patient { get; set; }
        #endregion

        #region property ProcedureCode
        /// <summary>
        /// Property ProcedureCode
        /// </summary>
        string ProcedureCode { get; set; }
        #endregion

        #region property TemplateId
        /// <summary>
        /// Property TemplateId
        /// </summary>
        int TemplateId { get; set; }
        #endregion

        #region property CanDrag
        /// <summary>
        /// Property CanDrag
        /// </summary>
        bool CanDrag { get; set; }
        #endregion

        #region property IsSelected
        /// <summary>
        /// Property IsSelected
        /// </summary>
        bool IsSelected { get; set; }
        #endregion

        #region property ClassIds
        /// <summary>
        /// Property ClassIds
        /// </summary>
        List<int> ClassIds { get; set; }
        #endregion

        #region property IsKeptAppointment
        /// <summary>
        /// Property IsKeptAppointment
        /// </summary>
        bool IsKeptAppointment { get; set; }
        #endregion

        #region property DoctorTimeMinutes
        /// <summary>
        /// Minutes within the appointment that need the doctor. An empty list means no doctor time
        /// is marked.
        /// </summary>
        List<int> DoctorTimeMinutes { get; set; }
        #endregion

        #region property BackgroundColorNumber
        /// <summary>
        /// Property BackgroundColorNumber
        /// </summary>
        int BackgroundColorNumber { get; set; }
        #endregion

        #region property ForegroundColorNumber
        /// <summary>
        /// Property ForegroundColorNumber
        /// </summary>
        int ForegroundColorNumber { get; set; }
        #endregion

        #region property Status
        /// <summary>
        /// Property Status
        /// </summary>
        AppointmentStatusValue Status { get; set; }
        #endregion

        #region property GroupingId
        /// <summary>
        /// Property GroupingId
        /// </summary>
        Guid? GroupingId { get; set; }
        #endregion

        /// <summary>
        /// Event DragStarted
        /// </summary>
        event EventHandler<MouseButtonEventArgs> DragStarted; 
    }
}
