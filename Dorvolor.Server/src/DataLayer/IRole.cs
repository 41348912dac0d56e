/*
 * Declares a WCF service contract that extends IBaseDataLayerContract with one operation, which
 * maps an operator id to a role id, both plain ints.
 */
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Validation;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IRole : IBaseDataLayerContract
    {
        [OperationContract]
        int GetRoleIdByOperatorId(int operatorId);
    }
}
