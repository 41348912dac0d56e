/*
 * Declares the WCF contract for offices and ClaimConnect credentials. Offices are exposed in
 * several shapes: a DataModel office by id, string results, and lists of both the Entities and
 * DataModel Office types. Those two types share a name, so they are written fully qualified.
 */
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer {
    [ServiceContract]
    public interface IOffice : IBaseDataLayerContract, IBaseServiceContract {
        [OperationContract]
        Dorvolor.DataTypes.DataModel.Office GetOffice(int officeId);

        [OperationContract]
        string GetOffices();

        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Office> GetOfficeEntitiesOld();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Office> GetOfficeEntities();

        [OperationContract]
        void SaveOffices(List<Dorvolor.DataTypes.DataModel.Office> offices);

        [OperationContract]
        List<ClaimConnectCredentials> LoadClaimConnectCredentials();

        [OperationContract]
        void SaveClaimConnectCredentials(List<ClaimConnectCredentials> credentials);
    
        [OperationContract]
        string GetOfficesXml();
    }
}
