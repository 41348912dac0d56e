/*
 * Carries the outcome of a login as a data contract: a client token or an error message, plus
 * operator security data, the ids of visible offices, product-key and forced-password-change
 * flags, and two customer identifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class LoginResult
    {
        [DataMember]
        public ClientToken Token { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Operator security arrives as raw bytes, and this class does not interpret them.
        /// </summary>
        [DataMember]
        public byte[] OperatorSecurity { get; set; }

        [DataMember]
        public List<int> VisibleOffices { get; set; }
        [DataMember]
        public bool NeedsProductKey { get; set; }
        [DataMember]
        public Guid CustomerIdentifier { get; set; }
        [DataMember]
        public Guid CustomerIdentifierReal { get;set; }
        [DataMember]
        public bool IsPasswordChangeForced { get; set; }
    }
}
