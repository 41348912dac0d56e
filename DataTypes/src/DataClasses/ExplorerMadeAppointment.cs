using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An appointment made for an explorer patient.
    /// </summary>
    [DataContract]
    public class ExplorerMadeAppointment
    {
    }
}
