using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A recurring automatic receipt set up for a responsible party.
    /// </summary>
    [DataContract]
    public class AutoReceipt
    {
    }
}
