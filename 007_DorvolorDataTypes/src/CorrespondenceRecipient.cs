using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One recipient of a correspondence group.
    /// </summary>
    [DataContract]
    public class CorrespondenceRecipient
    {
        [DataMember]
        public int RecordId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public int OutputTableId { get; set; }

        [DataMember]
        public int PatientId { get; set; }
    }
}
