using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Shows contract proposals, one read-only group editor for each proposed contract.
    /// </summary>
    public partial class ProposedContractEditor : OurBaseUserControl
    {
        public ProposedContractEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Groups the proposals by their contract (GroupId). A group takes the description of its
        /// proposals, and the allocations of its members (each counted once) as its amount.
        /// </summary>
        public void SetProposals(List<ContractProposal> proposals)
        {
            lstProposedContractGroups.ItemsSource = proposals == null ? null : proposals.GroupBy(proposal => proposal.GroupId)
                .Select(group => new ProposedContractGroup
                {
                    Description = group.First().Description,
                    ContractAmount = group.GroupBy(proposal => proposal.ResPartyInsuranceHash).Sum(member => member.First().AllocatedAmount.Amount),
                    Proposals = group.ToList()
                }).ToList();
        }
    }
}
