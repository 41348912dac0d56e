/*
 * Declares WCF operations to read and save the full list of DataModel chair groups, plus a read of
 * the Entities chair group type.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for chair group functionality
    /// </summary>
    [ServiceContract]
    public interface IChairGroup : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Dorvolor.DataTypes.DataModel.ChairGroup> GetChairGroups();

        [ReferencePreservingDataContractFormat]
        [OperationContract]
        void SaveChairGroups(List<Dorvolor.DataTypes.DataModel.ChairGroup> chairGroups);

		/// <summary>
		/// This is the only operation here without the ReferencePreservingDataContractFormat
		/// attribute that the DataModel read and save carry.
		/// </summary>
		[OperationContract]
		List<Dorvolor.DataTypes.Entities.ChairGroup> GetLegacyChairGroupEntities();
        #endregion
    }
}
