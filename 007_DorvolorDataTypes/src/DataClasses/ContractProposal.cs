using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A contract proposal in an account's proposal history.
    /// </summary>
    [DataContract]
    public class ContractProposal
    {
    }
}
