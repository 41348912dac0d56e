using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A professional (referring doctor, dentist...) with contact details.
    /// </summary>
    [DataContract]
    public class Professional
    {
    }
}
