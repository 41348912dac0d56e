/*
 * Declares the WCF contract for contract proposals. It lists members and proposals for a patient
 * and creates, updates and deletes proposals. It also returns proposal dates and history by
 * contract id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IContractProposal : IBaseDataLayerContract
    {
        [OperationContract]
        List<ProposalMember> GetProposalMembers(int patientId);
        [OperationContract]
        int CreateContractProposal(ContractProposal proposal);
        [OperationContract]
        void UpdateContractProposal(ContractProposal proposal);
        /// <summary>
        /// Removes details by proposal id alone, while AddProposalDetails takes the whole
        /// ContractProposal. The two are separate operations.
        /// </summary>
        [OperationContract]
        void DeleteProposalDetails(int proposalId);
        [OperationContract]
        void AddProposalDetails(ContractProposal proposal);
        [OperationContract]
        List<ContractProposal> GetContractProposals(int patientId);
        [OperationContract]
        void DeleteContractProposals(List<ContractProposal> proposalsToDelete);
        [OperationContract]
        List<ContractTimeLineItem> GetProposalDates(int contractId);
        [OperationContract]
        List<ContractProposal> GetProposalHistory(int contractId);
    }
}
