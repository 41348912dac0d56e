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
        public int? PatientId { get; set; }

        /// <summary>
        /// The history entry saved for this recipient; 0 until the group is saved.
        /// </summary>
        [DataMember]
        public int CorrespondenceId { get; set; }
    }
}
