/*
 * Defines the push-message request body. Each property's DataMember Name sets its snake_case wire
 * key, and GcmRequestData nests under the "data" key with its own type, title, message, data and
 * timestamp fields.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class GcmRequest
    {
        [DataMember(Name="collapse_key")]
        public string CollapseKey { get; set; }
        /// <summary>
        /// Serialized as 0 when left unset, because default values are still emitted.
        /// </summary>
        [DataMember(Name="time_to_live")]
        public int TimeToLive { get; set; }
        [DataMember(Name="delay_while_idle")]
        public bool DelayWhileIdle { get; set; }

        [DataMember(Name ="data")]
        public GcmRequestData Data { get; set; }
        [DataMember(Name ="registration_ids")]
        public string[] RegistrationIds { get; set; }
    }

    [DataContract]
    public class GcmRequestData
    {
        [DataMember(Name ="type")]
        public int Type { get; set; }
        [DataMember(Name="title")]
        public string Title { get; set; }
        [DataMember(Name="message")]
        public string Message { get; set; }
        [DataMember(Name="data")]
        public string Data { get; set; }
        [DataMember(Name="timestamp")]
        public string Timestamp { get; set; }
    }
}
