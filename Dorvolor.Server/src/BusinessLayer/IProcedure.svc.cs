/*
 * Declares the WCF contract for procedures and procedure groups. It provides typed reads and list
 * saves for the editor, recall procedures, single lookups by id, and three reads that return text
 * rather than typed lists.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IProcedure : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		ExplorerProcedure GetExplorerProcedureById(int procedureId);

		/// <summary>
		/// Takes a group id and returns one Procedure, the first in that group as the contract
		/// names it, rather than the whole group.
		/// </summary>
		[OperationContract]
		Procedure GetFirstProcedureInGroup(int procedureGroupId);

		[OperationContract]
		List<EditorProcedureGroup> GetProcedureGroupsForEditor();

		/// <summary>
		/// This read, GetProcedures and GetProcedureTypes return strings, so callers must parse
		/// them. The contract fixes no format for the text.
		/// </summary>
		[OperationContract]
		string GetProcedureListForGridTemplateEditor();

		[OperationContract]
		string GetProcedures();
        
		[OperationContract]
		List<EditorProcedure> GetProceduresForEditor();

		[OperationContract]
		string GetProcedureTypes();

		[OperationContract]
		List<RecallProcedure> GetRecallProcedures();

		/// <summary>
		/// Groups and procedures are saved through separate operations, each taking the editor type
		/// that the matching read returns.
		/// </summary>
		[OperationContract]
		void SaveProcedureGroups(List<EditorProcedureGroup> procedureGroups);

		[OperationContract]
		void SaveProcedures(List<EditorProcedure> procedures);
	}
}
