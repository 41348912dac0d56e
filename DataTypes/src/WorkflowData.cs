using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One saved workflow, loaded and saved by name.
    /// </summary>
    [DataContract]
    public class WorkflowData
    {
    }
}
