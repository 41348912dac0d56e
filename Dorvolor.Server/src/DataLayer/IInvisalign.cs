/*
 * Declares the WCF contract for reading and saving lists of Invisalign patients. It also inherits
 * the shared data-layer and base service contracts.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IInvisalign : IBaseDataLayerContract, IBaseServiceContract
    {
        [OperationContract]
        List<InvisalignPatient> GetPatients();

        [OperationContract]
        void SavePatients(List<InvisalignPatient> patients);
    }
}
