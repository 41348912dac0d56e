using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A file that belongs to a patient-education animation.
    /// </summary>
    [DataContract]
    public class EdgeAnimationAsset
    {
    }
}
