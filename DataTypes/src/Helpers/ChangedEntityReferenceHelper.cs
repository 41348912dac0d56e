/*
 * A data-contract record naming a relationship, the target role in it and the key value of the
 * referenced entity, so it can be serialized.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Helpers
{
    [DataContract]
    public class ChangedEntityReferenceHelper
    {
        [DataMember]
        public string TargetRoleName { get; set; }

        [DataMember]
        public string RelationshipName { get; set; }

        [DataMember]
        public object ReferenceEntityKeyValue { get; set; }
    }
}
