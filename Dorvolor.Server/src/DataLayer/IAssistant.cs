/*
 * Declares the WCF contract for assistants: an active-abbreviation string, reading and saving
 * AssistantInfo, and two entity lists.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;
using Assistant=Dorvolor.DataTypes.DataModel.Assistant;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IAssistant : IBaseDataLayerContract
    {
        [OperationContract]
        string GetActiveAssistantAbbr();
        [OperationContract]
        List<AssistantInfo> GetAssistantInfo();
        [OperationContract]
        void SaveAssistantInfo(List<AssistantInfo> assistants);
        /// <summary>
        /// Returns the Entities type, not the DataModel Assistant that the alias selects for
        /// GetAssistantEntities.
        /// </summary>
        [OperationContract]
        List<DataTypes.Entities.Assistant> GetAssistantEntitiesOld();
        [OperationContract]
        List<Assistant> GetAssistantEntities();
    }
}
