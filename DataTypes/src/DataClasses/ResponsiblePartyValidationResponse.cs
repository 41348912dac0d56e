using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The responsible party found for a set of credentials; RpId is 0 when none matched.
    /// </summary>
    [DataContract]
    public class ResponsiblePartyValidationResponse
    {
        [DataMember]
        public int RpId { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string Phone { get; set; }
    }
}
