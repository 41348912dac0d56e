namespace Dorvolor.DataTypes.DataClasses
{
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;

    /// <summary>
    /// Class to store small version of appointment data + ability to moderate status
    /// </summary>
    [DataContract]
    public class AppointmentSmall
    {
        /// <summary>
        /// Gets or sets the appointment id.
        /// </summary>
        /// <value>The appointment id.</value>
        [DataMember]
        public int AppointmentId { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        [DataMember]
        public AppointmentStatusValue Status { get; set; }

        /// <summary>
        /// Gets or sets the procedure id.
        /// </summary>
        /// <value>The procedure id.</value>
        [DataMember]
        public int ProcedureId { get; set; }

        /// <summary>
        /// Gets or sets the office id.
        /// </summary>
        /// <value>The office id.</value>
        [DataMember]
        public int OfficeId { get; set; }

        /// <summary>
        /// Gets or sets the orthodontist id.
        /// </summary>
        /// <value>The orthodontist id.</value>
        [DataMember]
        public int OrthodontistId { get; set; }

        /// <summary>
        /// Gets or sets the assistant id.
        /// </summary>
        /// <value>The assistant id.</value>
        [DataMember]
        public int AssistantId { get; set; }

        /// <summary>
        /// Gets or sets the chair group id.
        /// </summary>
        /// <value>The chair group id.</value>
        [DataMember]
        public int ChairGroupId { get; set; }
    }
}
