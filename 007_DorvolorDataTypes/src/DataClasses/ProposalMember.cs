using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A patient or responsible party who can take part in a contract proposal.
    /// </summary>
    [DataContract]
    public class ProposalMember
    {
    }
}
