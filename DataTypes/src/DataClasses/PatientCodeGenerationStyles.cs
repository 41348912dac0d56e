using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// How new patient codes are generated.
    /// </summary>
    [DataContract]
    public class PatientCodeGenerationStyles
    {
    }
}
