/*
 * Serializable contact for one form email, holding recipient and patient names separately with
 * both ids. Full names are stored fields, not built from first and last names here.
 * IsRecipientSameAsPatient marks when both name sets refer to one person.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class FormEmailContact
  {
    [DataMember]
    public string RecipientEmail { get; set; }

    [DataMember]
    public string RecipientFirstName { get; set; }

    [DataMember]
    public string RecipientLastName { get; set; }

    [DataMember]
    public string RecipientNickName { get; set; }

    [DataMember]
    public string RecipientFullName { get; set; }

    [DataMember]
    public string PatientFirstName { get; set; }

    [DataMember]
    public string PatientLastName { get; set; }

    [DataMember]
    public string PatientNickName { get; set; }

    [DataMember]
    public string PatientFullName { get; set; }

    [DataMember]
    public int PatientId { get; set; }

    [DataMember]
    public int ResponsiblePartyId { get; set; }

    [DataMember]
    public bool IsRecipientSameAsPatient { get; set; }
  }
}
