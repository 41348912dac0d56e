/*
 * Carries one subscription record for reporting by data contract serialization: customer, database
 * identifier, server, subscription type, computer and operator, with when it subscribed and was
 * last notified.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class SubscriptionReportingData
    {
        [DataMember]
        public int CustomerId { get; set; }

        [DataMember]
        public Guid DatabaseIdentifier { get; set; }

        [DataMember]
        public string ServerName { get; set; }

        [DataMember]
        public string SubscriptionType { get; set; }

        [DataMember]
        public string ComputerName { get; set; }

        [DataMember]
        public int OperatorId { get; set; }

        /// <summary>
        /// DateTimeOffset keeps each time's offset alongside it.
        /// </summary>
        [DataMember]
        public DateTimeOffset SubscriptionTime { get; set; }

        [DataMember]
        public DateTimeOffset LastNotificationTime { get; set; }
    }
}
