using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Validation;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataModel.Permissions;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Exceptions;
using Dorvolor.DataTypes.Extensions;
using Dorvolor.DataTypes.DorvolorService;
using Dorvolor.ProfessionalServicesLibrary;
using Dorvolor.Server.ServiceAccess;
using Dorvolor.Service.Security.Actions.Forms;
using Dorvolor.Service.Smart;
using Dorvolor.Service.Subgroups;
using Dorvolor.PersistenceLayer;
using DataProgram = Dorvolor.DataTypes.Enumerations.Program;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Role lookups are exposed only through operators, one role ID per operator.
    /// </summary>
    [ServiceContract]
    public interface IRole : IBaseDataLayerContract
    {
        [OperationContract]
        int GetRoleIdByOperatorId(int operatorId);
    }
}
