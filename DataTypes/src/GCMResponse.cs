/*
 * Receives the push-message reply. DataMember names map snake_case keys to counts of successes,
 * failures and canonical ids, plus an array of per-message results.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class GcmResponse
    {
        [DataMember(Name = "multicast_id")]
        public string MulticastId { get; set; }

        [DataMember(Name = "success")]
        public int SuccessCount { get; set; }

        [DataMember(Name = "failure")]
        public int FailureCount { get; set; }

        [DataMember(Name = "canonical_ids")]
        public int CanonicalIdCount { get; set; }

        [DataMember(Name = "results")]
        public GcmResult[] Results { get; set; }
    }

    [DataContract]
    public class GcmResult
    {
        [DataMember(Name = "message_id")]
        public string MessageId { get; set; }
        [DataMember(Name = "error")]
        public string Error { get; set; }
        /// <summary>
        /// Filled from the "registration_id" key, not from a key named canonical_id.
        /// </summary>
        [DataMember(Name = "registration_id")]
        public string CanonicalId { get; set; }
    }
}
