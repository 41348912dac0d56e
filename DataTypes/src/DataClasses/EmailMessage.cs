using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An email handed to the emailer.
    /// </summary>
    [DataContract]
    public class EmailMessage
    {
        [DataMember]
        public string RecipientAddress { get; set; }

        [DataMember]
        public string CarbonCopyAddress { get; set; }

        [DataMember]
        public string BlindCarbonCopyAddress { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public List<string> AttachmentPaths { get; set; }

        /// <summary>
        /// The history entry to save once the message is sent; null saves none.
        /// </summary>
        [DataMember]
        public CorrespondenceGroup UploadDetails { get; set; }
    }
}
