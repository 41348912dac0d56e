using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A procedure group as the procedure editor lists and saves it.
    /// </summary>
    [DataContract]
    public class EditorProcedureGroup
    {
    }
}
