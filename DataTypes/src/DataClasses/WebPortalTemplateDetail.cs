/*
 * Describes one template: its id, name, appointment count, time interval and chair columns. Chairs
 * has no initializer, so it stays null until it is assigned or deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class WebPortalTemplateDetail
    {
        [DataMember]
        public int AppointmentCount { get; set; }

        [DataMember]
        public int TimeInterval { get; set; }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public List<WebPortalTemplateChair> Chairs { get; set; }

        [DataMember]
        public int TemplateId { get; set; }
    }
}
