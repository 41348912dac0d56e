using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One piece of correspondence saved to a patient's history.
    /// </summary>
    [DataContract]
    public class Correspondence
    {
    }
}
