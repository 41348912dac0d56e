/*
 * Holds fourteen string members, each marked DataMember, so DataContractSerializer writes and
 * reads all of them as plain text without any type conversion.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class ElementCreditCardDetail
    {
        [DataMember]
        public string TerminalId { get; set; }

        [DataMember]
        public string HostBatchId { get; set; }

        [DataMember]
        public string HostItemId { get; set; }

        [DataMember]
        public string HostResponseMessage { get; set; }

        [DataMember]
        public string HostResponseCode { get; set; }

        [DataMember]
        public string TrackingId { get; set; }

        [DataMember]
        public string TerminalType { get; set; }

        [DataMember]
        public string TransactionStatus { get; set; }

        [DataMember]
        public string TransactionStatusCode { get; set; }

        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public string CardType { get; set; }

        [DataMember]
        public string TransactionSetupId { get; set; }

        /// <summary>
        /// Kept as a string, so the value is stored as received, with no date parsing or format
        /// check.
        /// </summary>
        [DataMember]
        public string TimeStamp { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }
    }
}
