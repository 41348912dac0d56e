using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Correspondence sent to a group of recipients at once.
    /// </summary>
    [DataContract]
    public class CorrespondenceGroup
    {
    }
}
