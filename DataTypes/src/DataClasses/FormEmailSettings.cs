/*
 * Groups practice-wide email settings (return address, logo bytes, website) with nested
 * appointment card and receipt settings. The KnownType attributes let the data contract serializer
 * accept both nested types.
 */
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [KnownType(typeof(FormEmailAppointmentCardSettings))]
    [KnownType(typeof(FormEmailReceiptSettings))]
    public class FormEmailSettings
    {
        [DataMember]
        public string ReturnEmailAddress { get; set; }
        /// <summary>
        /// Raw image bytes, unlike the LogoUrl string kept in the receipt settings.
        /// </summary>
        [DataMember]
        public byte[] Logo { get; set; }
        [DataMember]
        public string Website { get; set; }

        [DataMember]
        public FormEmailAppointmentCardSettings AppointmentCardSettings { get; set; }

        [DataMember]
        public FormEmailReceiptSettings ReceiptSettings { get; set; }
    }
}
