using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An office's sign-in for the electronic claims clearing house.
    /// </summary>
    [DataContract]
    public class ClaimConnectCredentials
    {
    }
}
