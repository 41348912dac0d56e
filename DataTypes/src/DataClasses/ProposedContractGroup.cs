using System.Collections.Generic;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The proposals of one contract being proposed: its description and amount, and for each
    /// member (responsible party or insurance) the proposals to choose from.
    /// </summary>
    public class ProposedContractGroup
    {
        private List<ContractProposal> _proposals;

        public string Description { get; set; }

        public Money ContractAmount { get; set; }

        public List<ContractProposal> Proposals
        {
            get { return _proposals ?? (_proposals = new List<ContractProposal>()); }
            set { _proposals = value; }
        }
    }
}
