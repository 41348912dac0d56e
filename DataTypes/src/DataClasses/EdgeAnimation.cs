using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient-education animation shown to a patient.
    /// </summary>
    [DataContract]
    public class EdgeAnimation
    {
    }
}
