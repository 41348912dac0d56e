using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The audit trail of one appointment.
    /// </summary>
    [DataContract]
    public class AppointmentAudit
    {
    }
}
