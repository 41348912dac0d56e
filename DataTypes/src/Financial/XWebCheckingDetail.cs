/*
 * Carries a check payment's entry class, check number and transaction type as serializable
 * strings.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class XWebCheckingDetail
    {
        [DataMember]
        public string EntryClass { get; set; }
        [DataMember]
        public string CheckNumber { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
    }
}
