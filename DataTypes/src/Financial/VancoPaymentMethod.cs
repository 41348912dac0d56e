/*
 * Groups ten DataMember properties into one data contract; all values pass through serialization
 * unchanged, and no member is computed or checked.
 */
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class VancoPaymentMethod
    {
        #region Instance Properties

        [DataMember]
        public VancoAccountType AccountType { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public string CardType { get; set; }

        [DataMember]
        public string CustomerReference { get; set; }

        /// <summary>
        /// Nullable, so a missing expiration stays null, while CreationDate is not and reads as
        /// DateTime.MinValue when never set.
        /// </summary>
        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public string RoutingNumber { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public string OriginalXml { get; set; }

        #endregion
    }
}
