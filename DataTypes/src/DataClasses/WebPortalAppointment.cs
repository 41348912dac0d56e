/*
 * Carries one appointment's display and status data to the web portal through
 * IWebPortalAppointment and data contract serialization. Every member is a settable property with
 * no logic, so callers must keep related fields consistent: the status flags, AppointmentStatus
 * and chair fields are stored independently, and Length is not computed from StartTime and
 * EndTime.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalAppointment : IWebPortalAppointment
    {
        [DataMember]
        public string AppointmentReminder { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string ProcedureCode { get; set; }
        [DataMember]
        public string PrimaryCode { get; set; }
        [DataMember]
        public string SecondaryCode { get; set; }
        [DataMember]
        public string FullName { get; set; }
        /// <summary>
        /// These four flags are separate booleans; nothing here stops several being true at once or
        /// keeps them in step with AppointmentStatus.
        /// </summary>
        [DataMember]
        public bool IsExited { get; set; }
        [DataMember]
        public bool IsInCheckOut { get; set; }
        [DataMember]
        public bool IsSeated { get; set; }
        [DataMember]
        public bool IsWaiting { get; set; }
        /// <summary>
        /// AppliedChairId and ChairNumber are stored independently; neither is derived from the
        /// other.
        /// </summary>
        [DataMember]
        public int AppliedChairId { get; set; }
        [DataMember]
        public int AppointmentId { get; set; }
        /// <summary>
        /// Background and Foreground are plain ints with no conversion in this class.
        /// </summary>
        [DataMember]
        public int Background { get; set; }
        [DataMember]
        public int ChairNumber { get; set; }
        [DataMember]
        public int Foreground { get; set; }
        /// <summary>
        /// Stored as given; setting StartTime or EndTime does not update it.
        /// </summary>
        [DataMember]
        public int Length { get; set; }
        [DataMember]
        public int PatientId { get; set; }
        [DataMember]
        public int ProcedureId { get; set; }
        [DataMember]
        public int TemplateId { get; set; }
        [DataMember]
        public int AppointmentStatus { get; set; }
        [DataMember]
        public DateTime EndTime { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
    }
}
