/*
 * Declares WCF operations for contract templates: reads of all templates or only the active ones,
 * a read of the Entities list, and a save of a template list.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IContractTemplate : IBaseBusinessLayerContract
    {
        #region Methods

        [ReferencePreservingDataContractFormat]
        [OperationContract]
        List<ContractTemplate> GetActiveContractTemplates();

		[OperationContract]
		List<Dorvolor.DataTypes.Entities.ContractTemplate> GetContractTemplateEntities();

        [ReferencePreservingDataContractFormat]
        [OperationContract]
        List<ContractTemplate> GetContractTemplates();

        /// <summary>
        /// Unlike both ContractTemplate reads, the save operation does not carry the
        /// ReferencePreservingDataContractFormat attribute.
        /// </summary>
        [OperationContract]
        void SaveContractTemplates(List<ContractTemplate> templates);

        #endregion
    }
}
