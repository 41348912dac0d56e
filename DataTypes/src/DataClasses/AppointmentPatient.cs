using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The patient of an appointment on the grid scheduler.
    /// </summary>
    [DataContract]
    public class AppointmentPatient
    {
    }
}
