using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A bar of the schedule grid that holds patients waiting to be scheduled.
    /// </summary>
    [DataContract]
    public class GridBar
    {
    }
}
