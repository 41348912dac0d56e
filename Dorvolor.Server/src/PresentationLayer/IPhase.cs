/*
 * Exposes, as a WCF contract, reading the full list of phases and saving a changed list back in
 * one call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IPhase : IBasePresentationLayerContract
    {
        [OperationContract]
        List<Phase> GetPhases();

        [OperationContract]
        void SavePhases(List<Phase> phases);
    }
}
