using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A mail-merge document queued for printing or sending.
    /// </summary>
    [DataContract]
    public class MergeDocument
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public byte[] DocumentBytes { get; set; }

        /// <summary>
        /// The table whose records are merged.
        /// </summary>
        [DataMember]
        public ReportTable OutputTable { get; set; }

        /// <summary>
        /// The table the email addresses of a merge by email come from.
        /// </summary>
        [DataMember]
        public ReportTable EmailTable { get; set; }

        [DataMember]
        public HistoryCategory HistoryCategory { get; set; }

        [DataMember]
        public PrinterType PrinterType { get; set; }
    }
}
