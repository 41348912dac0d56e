using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Correspondence sent to a group of recipients at once.
    /// </summary>
    [DataContract]
    public class CorrespondenceGroup
    {
        private List<CorrespondenceRecipient> _recipients;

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

        /// <summary>
        /// Never null, also after deserialization.
        /// </summary>
        [DataMember]
        public List<CorrespondenceRecipient> Recipients
        {
            get { return _recipients ?? (_recipients = new List<CorrespondenceRecipient>()); }
            set { _recipients = value; }
        }
    }
}
