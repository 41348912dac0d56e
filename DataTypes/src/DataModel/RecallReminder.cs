using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// A reminder to recall a patient for an appointment.
    /// </summary>
    [DataContract]
    public class RecallReminder
    {
    }
}
