using System.Runtime.Serialization;

namespace Dorvolor.Server.LoginLayer
{
    /// <summary>
    /// What the login layer tells about the server it runs on.
    /// </summary>
    [DataContract]
    public class ServerInfo
    {
    }
}
