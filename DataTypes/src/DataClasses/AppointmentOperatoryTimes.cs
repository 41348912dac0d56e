using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The times an appointment's patient spent in the operatory.
    /// </summary>
    [DataContract]
    public class AppointmentOperatoryTimes
    {
    }
}
