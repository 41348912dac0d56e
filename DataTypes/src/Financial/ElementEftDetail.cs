/*
 * Holds six string members, each marked DataMember, so all of them take part in data contract
 * serialization as plain text without conversion.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class ElementEftDetail
    {
        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public string ResponseCode { get; set; }

        [DataMember]
        public string ResponseMessage { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string CheckType { get; set; }

        [DataMember]
        public string AccountType { get; set; }
    }
}
