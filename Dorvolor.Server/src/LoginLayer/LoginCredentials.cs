using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.LoginLayer
{
    /// <summary>
    /// What a client sends to sign an operator in to one database.
    /// </summary>
    [DataContract]
    public class LoginCredentials
    {
        [DataMember]
        public Guid ClientIdentifier { get; set; }

        [DataMember]
        public string ClientPublishVersion { get; set; }

        [DataMember]
        public int CustomerId { get; set; }

        [DataMember]
        public int DatabaseId { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        /// <summary>
        /// The encrypted password; empty for a fingerprint-only sign-in.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public byte[] BiometricData { get; set; }

        [DataMember]
        public string TimeZoneInfoSerialized { get; set; }

        [DataMember]
        public int LocationOfficeId { get; set; }

        [DataMember]
        public ProgramType ProgramType { get; set; }

        [DataMember]
        public bool IsReliable { get; set; }
    }
}
