/*
 * Declares two one-way WCF notifications keyed by patient and contract ids. Only TransactionPosted
 * also carries the Guid of the initiating control.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
	[ServiceContract]
	public interface IFinancialEvents : IBaseEventContract
	{
		[OperationContract(IsOneWay = true)]
		void TransactionPosted(int patientId, int contractId, Guid initiatingControlId);

		[OperationContract(IsOneWay = true)]
		void ContractUpdated(int patientId, int contractId);

	}
}
