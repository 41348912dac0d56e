using System;

namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// Flattened appointment sent to the web portal. Colors and status are plain ints, not WPF or
    /// enum types, so it stays easy to serialize.
    /// </summary>
    public interface IWebPortalAppointment
    {
        #region property AppliedChairId
        /// <summary>
        /// Property AppliedChairId
        /// </summary>
        int AppliedChairId { get; set; }
        #endregion

        #region property AppointmentId
        /// <summary>
        /// Property AppointmentId
        /// </summary>
        int AppointmentId { get; set; }
        #endregion

        #region property AppointmentReminder
        /// <summary>
        /// Property AppointmentReminder
        /// </summary>
        string AppointmentReminder { get; set; }
        #endregion

        #region property AppointmentStatus
        /// <summary>
        /// Property AppointmentStatus
        /// </summary>
        int AppointmentStatus { get; set; }
        #endregion

        #region property Background
        /// <summary>
        /// Property Background
        /// </summary>
        int Background { get; set; }
        #endregion

        #region property ChairNumber
        /// <summary>
        /// Property ChairNumber
        /// </summary>
        int ChairNumber { get; set; }
        #endregion

        #region property Content
        /// <summary>
        /// Property Content
        /// </summary>
        string Content { get; set; }
        #endregion

        #region property EndTime
        /// <summary>
        /// Property EndTime
        /// </summary>
        DateTime EndTime { get; set; }
        #endregion

        #region property FirstName
        /// <summary>
        /// Property FirstName
        /// </summary>
        string FirstName { get; set; }
        #endregion

        #region property Foreground
        /// <summary>
        /// Property Foreground
        /// </summary>
        int Foreground { get; set; }
        #endregion

        #region property FullName
        /// <summary>
        /// Property FullName
        /// </summary>
        string FullName { get; set; }
        #endregion

        #region property IsExited
        /// <summary>
        /// Property IsExited
        /// </summary>
        bool IsExited { get; set; }
        #endregion

        #region property IsInCheckOut
        /// <summary>
        /// Property IsInCheckOut
        /// </summary>
        bool IsInCheckOut { get; set; }
        #endregion

        #region property IsSeated
        /// <summary>
        /// Property IsSeated
        /// </summary>
        bool IsSeated { get; set; }
        #endregion

        #region property IsWaiting
        /// <summary>
        /// Property IsWaiting
        /// </summary>
        bool IsWaiting { get; set; }
        #endregion

        #region property LastName
        /// <summary>
        /// Property LastName
        /// </summary>
        string LastName { get; set; }
        #endregion

        #region property Length
        /// <summary>
        /// Property Length
        /// </summary>
        int Length { get; set; }
        #endregion

        #region property PatientId
        /// <summary>
        /// Property PatientId
        /// </summary>
        int PatientId { get; set; }
        #endregion

        #region property PrimaryCode
        /// <summary>
        /// Property PrimaryCode
        /// </summary>
        string PrimaryCode { get; set; }
        #endregion

        #region property ProcedureCode
        /// <summary>
        /// Property ProcedureCode
        /// </summary>
        string ProcedureCode { get; set; }
        #endregion

        #region property ProcedureId
        /// <summary>
        /// Property ProcedureId
        /// </summary>
        int ProcedureId { get; set; }
        #endregion

        #region property SecondaryCode
        /// <summary>
        /// Property SecondaryCode
        /// </summary>
        string SecondaryCode { get; set; }
        #endregion

        #region property StartTime
        /// <summary>
        /// Property StartTime
        /// </summary>
        DateTime StartTime { get; set; }
        #endregion

        #region property TemplateId
        /// <summary>
        /// Property TemplateId
        /// </summary>
        int TemplateId { get; set; }
        #endregion
    }
}
