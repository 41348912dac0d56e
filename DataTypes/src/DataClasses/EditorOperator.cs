using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An operator as the operator editor lists and saves it.
    /// </summary>
    [DataContract]
    public class EditorOperator
    {
    }
}
