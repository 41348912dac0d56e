using System.Collections.Generic;
using Dorvolor.Server.BusinessLayer.Wrappers;
using System.ServiceModel;
using Dorvolor.Server.BusinessLayer.Wrappers.CachableTypes;
using Dorvolor.Server.Contracts;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials;
using Dorvolor.Server.BusinessLayer.Contracts;
using Dorvolor.Stubs.BusinessLayer;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.Utilities.ExceptionHandling.CustomExceptions;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// WCF service contract for the security models edited in the editor.
	/// </summary>
	[ServiceContract]
	public interface ISecurity : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<EditorSecurity> GetSecurityModelsForEditor();

		/// <summary>
		/// Same return type as GetSecurityModelsForEditor but a separate operation, because WCF
		/// needs distinct operation names.
		/// </summary>
		[OperationContract]
		List<EditorSecurity> GetSecurityModelsForEditor_Ex();

		/// <summary>
		/// Saves the editor list shape that both Get operations return.
		/// </summary>
		[OperationContract]
		void SaveSecurityModels(List<EditorSecurity> securityModels);
	}
}
