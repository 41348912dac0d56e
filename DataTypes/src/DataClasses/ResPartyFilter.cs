/*
 * Serializable filter carrying an optional patient id, an optional responsible-party id and a flag
 * for including all contact details.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ResPartyFilter
    {
        [DataMember]
        public Nullable<Int32> PatientId { get; set; }

        [DataMember]
        public Nullable<Int32> ResPartyId { get; set; }

        [DataMember]
        public bool IncludeAllContactDetails { get; set; }
    }
}
