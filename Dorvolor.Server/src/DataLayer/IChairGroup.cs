/*
 * Declares the WCF contract for chair groups: an active-groups string, the DataModel list and its
 * save, and a legacy entity list.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;
using ChairGroup=Dorvolor.DataTypes.DataModel.ChairGroup;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IChairGroup : IBaseDataLayerContract
    {
        [OperationContract]
        string GetActiveChairGroups();
        /// <summary>
        /// The same format attribute sits on both GetChairGroups and SaveChairGroups, so the list
        /// uses one serialization format going out and coming back.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ChairGroup> GetChairGroups();
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveChairGroups(List<ChairGroup> chairGroups);
        [OperationContract]
        List<DataTypes.Entities.ChairGroup> GetLegacyChairGroupEntities();
    }
}
