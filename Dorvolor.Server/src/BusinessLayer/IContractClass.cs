/*
 * Declares WCF operations for contract classes: active classes as one string, an Entities list,
 * and a DataModel list that is read and saved whole.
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
    public interface IContractClass : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        string GetActiveContractClasses();

		[OperationContract]
		List<Dorvolor.DataTypes.Entities.ContractClass> GetContractClassEntities();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.ContractClass> GetContractClasses();

        /// <summary>
        /// Saves the same DataModel type that GetContractClasses returns, so a read, edit and save
        /// round trip uses one type.
        /// </summary>
        [OperationContract]
        void SaveContractClasses(List<Dorvolor.DataTypes.DataModel.ContractClass> contractClasses);

        #endregion
    }
}
