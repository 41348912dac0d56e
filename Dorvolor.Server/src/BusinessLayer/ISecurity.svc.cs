/*
 * Declares the WCF contract for reading and saving security models in the EditorSecurity form.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface ISecurity : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<EditorSecurity> GetSecurityModelsForEditor();

		/// <summary>
		/// The _Ex variant returns the same EditorSecurity list type as GetSecurityModelsForEditor.
		/// </summary>
		[OperationContract]
		List<EditorSecurity> GetSecurityModelsForEditor_Ex();

		[OperationContract]
		void SaveSecurityModels(List<EditorSecurity> securityModels);
	}
}
