/*
 * Carries criteria for selecting patients. Each nullable id and date may be left null, and
 * IncludeAllContactDetails defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class PatientFilter
    {
        [DataMember]
        public int? OfficeId { get; set; }
        [DataMember]
        public int? OrthodontistId { get; set; }
        [DataMember]
        public DateTime? LastKeptAppointmentThreshold { get; set; }
        [DataMember]
        public int? PatientId { get; set; }
        [DataMember]
        public bool IncludeAllContactDetails { get; set; }

    }
}
