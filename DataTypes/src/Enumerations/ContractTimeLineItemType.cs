/*
 * Contract timeline item kinds whose values are powers of two, so each member sets its own single
 * bit.
 */
namespace Dorvolor.DataTypes.Enumerations {
	public enum ContractTimeLineItemType {
		ContractCreated = 1,
		ContractLastFeeDate = 2,
		ContractFirstFeeDate = 4,
		ContractStructureChanged = 8,
		ContractCreatedFromProposal = 16,
		ProposalCreated = 32
	}
}
