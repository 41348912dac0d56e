using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A notification server linked to this one for publishing events.
    /// </summary>
    [DataContract]
    public class LinkedPublishServer
    {
    }
}
