namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;

    /// <summary>
    /// Helper class for passing options for getting appointments
    /// </summary>
    [DataContract]
    public class AppointmentFilter
    {
        /// <summary>
        /// Gets or sets the office id.
        /// </summary>
        [DataMember]
        public int? OfficeId { get; set; }

        /// <summary>
        /// Gets or sets the orthodontist id.
        /// </summary>
        [DataMember]
        public int? OrthodontistId { get; set; }

        /// <summary>
        /// Gets or sets the procedure id.
        /// </summary>
        [DataMember]
        public int? ProcedureId { get; set; }

        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        [DataMember]
        public int? PatientId { get; set; }

        /// <summary>
        /// Gets or sets the responsible party id.
        /// </summary>
        [DataMember]
        public int? ResPartyId { get; set; }

        /// <summary>
        /// Gets or sets the appointment to after this date (exclusive).
        /// </summary>
        [DataMember]
        public DateTime? ApppointmentsBeforeDate { get; set; }

        /// <summary>
        /// Gets or sets the appointment from after this date (exclusive).
        /// </summary>
        [DataMember]
        public DateTime? ApppointmentsAfterDate { get; set; }

        /// <summary>
        /// Gets or sets the appointment Status.
        /// </summary>
        [DataMember]
        public AppointmentStatusValue? Status { get; set; }

        /// <summary>
        /// Gets or sets the appointment reminder Status.
        /// </summary>
        [DataMember]
        public AppointmentReminderStatus? ReminderStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether we want to lookup only Start or Monthly Recall Appointments
        /// </summary>
        [DataMember]
        public bool? IsRecall { get; set; }
    }
}
