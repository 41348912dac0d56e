/*
 * Carries the subscription server name as a single data contract member.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class SubscriptionDetails
    {
        [DataMember]
        public string SubscriptionServer { get; set; }
    }
}
