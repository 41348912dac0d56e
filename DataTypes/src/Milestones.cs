using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A patient's treatment milestones.
    /// </summary>
    [DataContract]
    public class Milestones
    {
    }
}
