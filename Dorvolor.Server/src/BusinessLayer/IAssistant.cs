/*
 * Declares WCF operations for assistants: an XML string form, an AssistantInfo list that can be
 * read and saved back, and two entity lists.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IAssistant : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        string GetAssistantXmlString();
        
        [OperationContract]
        List<AssistantInfo> GetAssistantInfo();

        [OperationContract]
        void SaveAssistantInfo(List<AssistantInfo> assistants);

		/// <summary>
		/// Returns the Entities type, while GetAssistantEntities returns the DataModel type.
		/// </summary>
		[OperationContract]
		List<Dorvolor.DataTypes.Entities.Assistant> GetAssistantEntitiesOld();

		[OperationContract]
		List<Dorvolor.DataTypes.DataModel.Assistant> GetAssistantEntities();

        #endregion
    }
}
