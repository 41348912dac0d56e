using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An employer of a responsible party or insurance subscriber.
    /// </summary>
    [DataContract]
    public class Employer
    {
    }
}
