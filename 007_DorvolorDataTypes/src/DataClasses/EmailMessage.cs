using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An email handed to the emailer.
    /// </summary>
    [DataContract]
    public class EmailMessage
    {
    }
}
