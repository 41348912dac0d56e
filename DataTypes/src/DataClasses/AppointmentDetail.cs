using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One appointment listed in a form email.
    /// </summary>
    [DataContract]
    public class AppointmentDetail
    {
    }
}
