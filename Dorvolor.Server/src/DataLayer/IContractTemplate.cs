/*
 * Declares the WCF contract for contract templates. It lists templates with or without inactive
 * ones, returns a legacy entity list, and creates and updates a template. Template details are
 * deleted, saved and read by template id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IContractTemplate : IBaseDataLayerContract
    {
        [OperationContract]
        List<DataTypes.Entities.ContractTemplate> GetContractTemplateEntities();
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ContractTemplate> GetContractTemplates(bool includeInactive);
        [OperationContract]
        int CreateContractTemplate(ContractTemplate template);
        /// <summary>
        /// Deleting and saving details are separate operations keyed by the same
        /// contractTemplateId. CreateContractTemplate returns an int of that kind.
        /// </summary>
        [OperationContract]
        void DeleteContractTemplateDetails(int contractTemplateId);
        [OperationContract]
        void SaveContractTemplateDetails(int contractTemplateId, List<ContractTemplateDetail> details);
        [OperationContract]
        void UpdateContractTemplate(ContractTemplate template);
        [OperationContract]
        List<ContractTemplateDetail> GetContractTemplateDetails(int contractTemplateId);
    }
}
