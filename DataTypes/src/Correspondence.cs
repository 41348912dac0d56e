using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One piece of correspondence saved to a patient's history.
    /// </summary>
    [DataContract]
    public class Correspondence
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int? PatientId { get; set; }

        /// <summary>
        /// The merged record (of the output table) the correspondence was made for.
        /// </summary>
        [DataMember]
        public int RecordId { get; set; }

        [DataMember]
        public int OutputTableId { get; set; }

        [DataMember]
        public int DocumentId { get; set; }

        [DataMember]
        public int QueueId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string FileType { get; set; }

        [DataMember]
        public byte[] DocumentBytes { get; set; }

        [DataMember]
        public HistoryCategory HistoryCategory { get; set; }

        [DataMember]
        public MergeType MergeType { get; set; }

        [DataMember]
        public MergeIncludeType MergeIncludeType { get; set; }

        /// <summary>
        /// A shallow copy: the document bytes and history category are shared.
        /// </summary>
        public Correspondence Clone()
        {
            return (Correspondence)MemberwiseClone();
        }

        /// <summary>
        /// The same correspondence as a group with this patient as its one recipient.
        /// </summary>
        public CorrespondenceGroup ToCorrespondenceGroup()
        {
            var group = new CorrespondenceGroup
            {
                FileName = FileName,
                FileType = FileType,
                DocumentBytes = DocumentBytes,
                HistoryCategory = HistoryCategory,
                MergeType = MergeType
            };
            group.Recipients.Add(new CorrespondenceRecipient { PatientId = PatientId, CorrespondenceId = Id });
            return group;
        }
    }
}
