using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A contract template as the contract editors list and save it.
    /// </summary>
    [DataContract]
    public class ContractTemplate
    {
    }
}
