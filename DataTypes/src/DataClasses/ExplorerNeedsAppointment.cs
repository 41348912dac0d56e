using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An appointment an explorer patient still needs (on the grid bar).
    /// </summary>
    [DataContract]
    public class ExplorerNeedsAppointment
    {
    }
}
