using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A mail-merge document queued for printing or sending.
    /// </summary>
    [DataContract]
    public class MergeDocument
    {
    }
}
