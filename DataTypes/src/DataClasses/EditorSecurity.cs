using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A security model as the security editor lists and saves it.
    /// </summary>
    [DataContract]
    public class EditorSecurity
    {
    }
}
