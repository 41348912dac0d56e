/*
 * One-way reward events: points updated for a patient, with the Guid of the raising control, and
 * two parameterless prize signals, all repeated in the global contract.
 */
using System;
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IPatientRewardEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void PatientRewardPointsUpdated(Guid controlId, int patientId);

        [OperationContract(IsOneWay = true)]
        void RewardPrizeRequested();

        [OperationContract(IsOneWay = true)]
        void PrizeAssigned();
    }
}
