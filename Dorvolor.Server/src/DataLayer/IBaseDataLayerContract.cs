/*
 * Base WCF contract that every data-layer contract in these files extends, adding CountBytes to
 * IBaseServiceContract.
 */
using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IBaseDataLayerContract : IBaseServiceContract
    {
        [OperationContract]
        int CountBytes(byte[] bytes);
    }
}
