/*
 * One-way event naming the patient and treatment sequence of a kept sequence procedure; the global
 * contract repeats it.
 */
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface ITreatmentEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void TreatmentSequenceProcedureKept(int patientId, int treatmentSequenceId);
    }
}
