/*
 * Holds a grid chair's number, id, title and template id, along with its office, orthodontist,
 * assistant and chair group ids. Every property is a data member, so all of them go out when the
 * object is serialized.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalGridChair
    {
        [DataMember]
        public int ChairNumber { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int TemplateId { get; set; }

        [DataMember]
        public string Title { get; set; }
        
        [DataMember]
        public int OfficeId { get; set; }

        [DataMember]
        public int OrthodontistId { get; set; }

        [DataMember]
        public int AssistantId { get; set; }

        [DataMember]
        public int ChairGroupId { get; set; }
    }
}
