using System.Runtime.Serialization;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One contact detail (phone number, email address...) of a patient, responsible party or
    /// professional.
    /// </summary>
    [DataContract]
    public class ContactDetail
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ContactCategory Category { get; set; }

        [DataMember]
        public int? PatientId { get; set; }

        [DataMember]
        public int? ResponsiblePartyId { get; set; }

        public ContactDetail Clone()
        {
            return (ContactDetail)MemberwiseClone();
        }
    }
}
