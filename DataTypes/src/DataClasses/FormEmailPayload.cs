/*
 * Serializable payload for one form email: body, subject, return address, recipients, appointment
 * details, a receipt detail, a type string and the client time zone string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  /// <summary>
  /// The KnownType attributes register the recipient, appointment and receipt types with the data
  /// contract serializer.
  /// </summary>
  [DataContract]
  [KnownType(typeof(AppointmentDetail))]
  [KnownType(typeof(FormEmailReceiptDetail))]
  [KnownType(typeof(FormEmailContact))]
  public class FormEmailPayload
  {
    [DataMember]
    public string EmailContents { get; set; }

    [DataMember]
    public string Subject { get; set; }

    [DataMember]
    public string ReturnAddress { get; set; }

    [DataMember]
    public List<FormEmailContact> Recipients { get; set; }

    [DataMember]
    public List<AppointmentDetail> AppointmentDetails { get; set; }

    [DataMember]
    public FormEmailReceiptDetail ReceiptDetail { get; set; }

    [DataMember]
    public string Type { get; set; }

    [DataMember]
    public string ClientTimeZoneString { get; set; }
  }
}
