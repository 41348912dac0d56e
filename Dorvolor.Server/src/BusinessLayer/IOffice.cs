/*
 * Defines WCF operations for office records and ClaimConnect credentials. Offices come back as
 * DataModel Office lists, as an older Entities Office list and in two string forms, while
 * SaveOffices takes only DataModel offices.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOffice : IBaseBusinessLayerContract {
        /// <summary>
        /// Office is written with its full namespace because both imported namespaces hold an
        /// Office type, and a bare name would be ambiguous.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.Office GetOffice(int officeId);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.Office> GetOfficeEntities();

        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Office> GetOfficeEntitiesOld();

        [OperationContract]
        string GetOffices();

        [OperationContract]
        string GetOfficesXml();

        /// <summary>
        /// Credentials are read and saved as the same List of ClaimConnectCredentials, so a loaded
        /// list can be edited and passed straight back.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataClasses.ClaimConnectCredentials> LoadClaimConnectCredentials();

        [OperationContract]
        void SaveClaimConnectCredentials(List<Dorvolor.DataTypes.DataClasses.ClaimConnectCredentials> credentials);

        [OperationContract]
        void SaveOffices(List<Dorvolor.DataTypes.DataModel.Office> offices);
    }
}
