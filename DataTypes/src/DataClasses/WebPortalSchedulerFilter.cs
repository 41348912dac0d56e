/*
 * Groups orthodontist, office, assistant and chair group ids into one data contract. Each is a
 * plain int that stays zero until set.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalSchedulerFilter
    {
        [DataMember]
        public int OrthodontistId { get; set; }

        [DataMember]
        public int OfficeId { get; set; }

        [DataMember]
        public int AssistantId { get; set; }

        [DataMember]
        public int ChairGroupId { get; set; }
    }
}
