/*
 * Groups the data for one queued upload: a queue id plus slots for several kinds of payload
 * object. MelsaFenData carries a code, a file name and the file's bytes in compressed form.
 */
using Dorvolor.DataTypes.ImagingClasses;

namespace Dorvolor.DataTypes {
    public class UploadData {
        public int QueueId { get; set; }
        public OurImage OurImage { get; set; }
        public Correspondence Correspondence { get; set; }
        public CorrespondenceGroup CorrespondenceGroup { get; set; }
        public MessageAttachment MessageAttachment { get; set; }
        public MelsaFenData MelsaFenData { get; set; }
        public MergeQueueAttachment MergeQueueAttachment { get; set; }
    }

    public class MelsaFenData {
        public string PrimaryCode { get; set; }
        public byte[] CompressedBytes { get; set; }
        public string FileName { get; set; }
    }

}
