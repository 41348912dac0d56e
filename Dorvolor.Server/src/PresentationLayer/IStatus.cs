/*
 * Exposes, as a WCF contract, a single read of every Status entity.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IStatus : IBasePresentationLayerContract
    {
        [OperationContract]
        List<Status> GetAllStatuses();
    }
}
