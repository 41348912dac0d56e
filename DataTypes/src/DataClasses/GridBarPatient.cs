using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient who needs an appointment, as a grid bar lists it.
    /// </summary>
    [DataContract]
    public class GridBarPatient
    {
    }
}
