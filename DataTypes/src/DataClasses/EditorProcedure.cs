using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A procedure as the procedure editor lists and saves it.
    /// </summary>
    [DataContract]
    public class EditorProcedure
    {
    }
}
