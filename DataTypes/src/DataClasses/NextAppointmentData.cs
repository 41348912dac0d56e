using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient's next appointment.
    /// </summary>
    [DataContract]
    public class NextAppointmentData
    {
    }
}
