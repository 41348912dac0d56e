using System.Runtime.Serialization;

namespace Dorvolor.Server.LoginLayer
{
    /// <summary>
    /// What a client sends when it asks the login layer for presentation layer addresses.
    /// </summary>
    [DataContract]
    public class LoginParameters
    {
        [DataMember]
        public bool RequestReliable { get; set; }

        [DataMember]
        public int SessionId { get; set; }
    }
}
