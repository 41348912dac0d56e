/*
 * Appointment lookup data for the web portal: a chair index, office, orthodontist, assistant and
 * chair group filter ids, a date and a patient id, all serialized as data contract members.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalAppointmentLocation
    {
        [DataMember]
        public int ChairIndex { get; set; }
        [DataMember]
        public int OfficeFilterId { get; set; }
        [DataMember]
        public int OrthodontistFilterId { get; set; }
        [DataMember]
        public int AssistantFilterId { get; set; }
        [DataMember]
        public int ChairGroupFilterId { get; set; }
        /// <summary>
        /// A full DateTime; any time of day is kept along with the date.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int PatientId { get; set; }
    }
}
