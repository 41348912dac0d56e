using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One appointment with the data the schedule shows beside it.
    /// </summary>
    [DataContract]
    public class AppointmentWrapper
    {
    }
}
