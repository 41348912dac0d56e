/*
 * Declares the WCF contract for procedure classes. It carries two operation pairs: one on
 * Entities.Class, marked obsolete, and one on DataModel.ProcedureClass. It also has two text reads
 * for the grid template editor.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.DataModel;


namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IProcedureClass : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// This read and SaveClassEntities work on Entities.Class, while their replacements use
		/// ProcedureClass. Both pairs remain callable operations.
		/// </summary>
		[OperationContract]
		[Obsolete("This is old entity code, use GetProcedureClasses")]
		List<Class> GetProcedureClassEntities();

		[OperationContract]
		[Obsolete("This is old entity code, use SaveClasses")]
		void SaveClassEntities(List<Class> classes);

		[OperationContract]
		List<ProcedureClass> GetProcedureClasses();

		[OperationContract]
		void SaveClasses(List<ProcedureClass> classes);

		/// <summary>
		/// Both grid template reads return strings, not typed lists, so callers must parse them.
		/// </summary>
		[OperationContract]
		string GetClassStructureListForGridTemplateEditor();

		[OperationContract]
		string GetClassListForGridTemplateEditor();
	}
}
