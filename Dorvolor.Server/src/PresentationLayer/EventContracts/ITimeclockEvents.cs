/*
 * One-way event carrying each newly added timeclock entry; the global event contract declares the
 * same operation.
 */
using System.ServiceModel;

using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface ITimeclockEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnTimeclockEntryAdded(TimeclockEntry timeclockEntry);
    }
}
