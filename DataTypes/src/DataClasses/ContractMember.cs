using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient or responsible party who takes part in a contract.
    /// </summary>
    [DataContract]
    public class ContractMember
    {
    }
}
