/*
 * Describes one template column as a data contract: its column number and the office, chair group,
 * assistant and orthodontist ids tied to it. WebPortalTemplateDetail lists these in Chairs.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalTemplateChair
    {
        [DataMember]
        public int ColumnNumber { get; set; }

        [DataMember]
        public int OfficeId { get; set; }

        [DataMember]
        public int ChairGroupId { get; set; }

        [DataMember]
        public int AssistantId { get; set; }

        [DataMember]
        public int OrthodontistId { get; set; }
    }
}
