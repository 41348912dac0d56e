using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One scheduled payment of an automatic receipt.
    /// </summary>
    [DataContract]
    public class AutoReceiptDetail
    {
    }
}
