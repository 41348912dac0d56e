using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Which applied grid template replaces which, from which date.
    /// </summary>
    [DataContract]
    public class ReplaceTemplateHelper
    {
    }
}
