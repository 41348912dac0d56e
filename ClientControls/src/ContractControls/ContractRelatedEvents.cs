/*
 * Routed event argument types that carry contract proposals: one proposal to delete, or lists of
 * proposals to delete, add or apply, filled in by whoever raises the event.
 */
using Dorvolor.DataTypes.DataClasses;
using System.Collections.Generic;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    public class DeleteProposalEventArgs : RoutedEventArgs
    {
        public ContractProposal ProposalToDelete { get; set; }
    }

    public class DeleteProposalMemberEventArgs : RoutedEventArgs
    {
        public List<ContractProposal> ProposalsToDelete { get; set; }
    }

    public class AddProposalsEventArgs : RoutedEventArgs
    {
        public List<ContractProposal> ProposalsToAdd {get; set;}
    }

    public class ApplyProposalEventArgs : RoutedEventArgs
    {
        public List<ContractProposal> ProposalsToApply {get; set;}
    }
}
