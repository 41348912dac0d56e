/*
 * Declares the WCF contract for procedure classes. It has an older entity-based get/save pair and
 * the current ProcedureClass get/save. It also has string lists for the grid template editor,
 * explorer classes, and a lookup of a procedure's class.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
	public interface IProcedureClass : IBaseDataLayerContract, IBaseServiceContract
	{
		[OperationContract]
		string GetProcedureClassByProcedure(int procedureId);

		/// <summary>
		/// Obsolete without the error flag, so callers still compile and only get a warning.
		/// </summary>
		[Obsolete("This is old entity code, use GetProcedureClasses")]
		[OperationContract]
		List<Class> GetProcedureClassEntities();

		[Obsolete("This is old entity code, use SaveClasses")]
		[OperationContract]
		void SaveClassEntities(List<Class> classes);

		[OperationContract]
		List<ProcedureClass> GetProcedureClasses();

		[OperationContract]
		void SaveClasses(List<ProcedureClass> classes);

		[OperationContract]
		string GetClassStructureListForGridTemplateEditor();

		[OperationContract]
		string GetClassListForGridTemplateEditor();

		[OperationContract]
		List<ExplorerClass> GetClassesForExplorer();
	}
}
