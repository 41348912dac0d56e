/*
 * Carries the identity of a client session as a data contract: operator, customer, session and
 * role numbers, token, database and client-instance GUIDs, a compression type and an office id. It
 * also exposes two static strings giving the name and namespace under which the token is
 * identified. ConnectionString and FilePath are not marked as data members, so they stay out of
 * the serialized form.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class ClientToken
    {
        private static string _tokenName = "ClientToken";
        private static string _tokenNamespace = "Edge.vendor.example";
        public static string TokenName
        {
            get { return _tokenName; }
        }

        public static string TokenNamespace
        {
            get { return _tokenNamespace; }
        }

        [DataMember]
        public string OperatorName { get; set; }

        [DataMember]
        public string OperatorAbbr { get; set; }

        [DataMember]
        public int CustomerId { get; set; }

        [DataMember]
        public Guid CustomerIdentifier { get; set; }

        [DataMember]
        public int OperatorId { get; set; }

        [DataMember]
        public int SessionId { get; set; }

        [DataMember]
        public int RoleId { get; set; }

        [DataMember]
        public Guid Token { get; set; }

        [DataMember]
        public Guid DatabaseId { get; set; }

        [DataMember]
        public Guid ClientInstanceId { get; set; }

        [DataMember]
        public byte CompressionType { get; set; }

        [DataMember]
        public int LocationOfficeId { get; set; }

        /// <summary>
        /// Without DataMember this value is not serialized, so after deserialization it is null
        /// until it is set locally.
        /// </summary>
        public string ConnectionString { get; set; }

        public string FilePath { get; set; }
    }
}
