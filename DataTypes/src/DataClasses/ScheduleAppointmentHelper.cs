/*
 * Data contract describing one appointment to schedule: patient, office, chair, staff, procedure,
 * template, date, time and length, plus reminder and status fields. Instances can nest through
 * SequentialAppointments, forming a tree of appointments of this same type.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;

    [DataContract]
    public class ScheduleAppointmentHelper
    {
        public ScheduleAppointmentHelper()
        {
            // This only runs for instances built with new; DataContractSerializer does not call
            // constructors, so a deserialized Status comes from the payload or the enum's default.
            Status = AppointmentStatusValue.Made;
        }

        private List<ScheduleAppointmentHelper> _sequentialAppointments = null;

        [DataMember]
        public List<ScheduleAppointmentHelper> SequentialAppointments
        {
            // The list is created lazily, so the getter never returns null, even after null was
            // assigned or a payload omitted the member.
            get { if (_sequentialAppointments == null) { _sequentialAppointments = new List<ScheduleAppointmentHelper>(); } return _sequentialAppointments; }
            set { _sequentialAppointments = value; }
        }

        [DataMember]
        public string AppointmentReminder { get; set; }

        [DataMember]
        public bool IsSoonerIfPossible { get; set; }
        [DataMember]
        public bool IsRecall { get; set; }
        [DataMember]
        public bool IsTemplateApplied { get; set; }

        [DataMember]
        public int AppointmentReminderId { get; set; }

        [DataMember]
        public int GridBarId { get; set; }

        [DataMember]
        public int AppointmentLength { get; set; }

        [DataMember]
        public int PatientId { get; set; }

        [DataMember]
        public int? TreatmentChartRowId { get; set; }

        [DataMember]
        public int ProcedureId { get; set; }

        [DataMember]
        public int OfficeId { get; set; }

        [DataMember]
        public int OrthodontistId { get; set; }

        [DataMember]
        public int AssistantId { get; set; }

        [DataMember]
        public int TemplateId { get; set; }

        [DataMember]
        public int ChairNumber { get; set; }

        [DataMember]
        public int AppointmentId { get; set; }

        [DataMember]
        public AppointmentStatusValue Status { get; set; }

        /// <summary>
        /// The date and the time of day travel as separate members.
        /// </summary>
        [DataMember]
        public DateTime AppointmentDate { get; set; }
        
        [DataMember]
        public Guid? GroupingId { get; set; }

        [DataMember]
        public TimeSpan AppointmentTime { get; set; }

    }
}
