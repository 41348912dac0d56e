using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.Common;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// This contract declares no operations. Contracts that derive from it gain nothing from it
    /// except the shared base type.
    /// </summary>
    [ServiceContract]
    public interface IBaseDataLayerContract
    {


    }
}
