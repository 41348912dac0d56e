using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One recipient of a correspondence group.
    /// </summary>
    [DataContract]
    public class CorrespondenceRecipient
    {
    }
}
