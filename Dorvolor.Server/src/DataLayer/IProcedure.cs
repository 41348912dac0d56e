/*
 * Declares the WCF contract behind procedure editing and browsing. Procedures and procedure groups
 * are created, updated, deleted and listed in editor and explorer shapes. Several lists return as
 * strings for the grid template editor and the treatment chart. Recall procedures and the first
 * procedure of a group are also read here.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.BusinessLayer;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
    public interface IProcedure : IBaseDataLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Both create calls return an int, while every update returns nothing and takes the edited
        /// object.
        /// </summary>
        [OperationContract]
        int CreateNewProcedureGroup(EditorProcedureGroup group);

        [OperationContract]
        int CreateProcedure(EditorProcedure procedure);

        /// <summary>
        /// Deletion takes the whole group object, not just its id.
        /// </summary>
        [OperationContract]
        void DeleteProcedureGroup(EditorProcedureGroup group);

        [OperationContract]
        ExplorerProcedure GetExplorerProcedureById(int procedureId);

        [OperationContract]
        Dorvolor.DataTypes.DataModel.Procedure GetFirstProcedureInGroup(int procedureGroupId);

        [OperationContract]
        List<EditorProcedureGroup> GetProcedureGroupsForEditor();

        [OperationContract]
        String GetProcedureListForGridTemplateEditor();

        [OperationContract]
        String GetProcedures();

        [OperationContract]
        List<EditorProcedure> GetProceduresForEditor();

        [OperationContract]
        List<ExplorerProcedure> GetProceduresForExplorer();

        [OperationContract]
        String GetProceduresForTxChart();

        [OperationContract]
        String GetProcedureTypes();
		
		[OperationContract]
		List<RecallProcedure> GetRecallProcedures();

        /// <summary>
        /// The procedure length and the list of doctor-time ordinals are sent together in one call
        /// for a single procedure.
        /// </summary>
        [OperationContract]
        void UpdateDoctorTime(int procedureId, int procedureLength, List<int> doctorTimeOrdinals);

        [OperationContract]
        void UpdateProcedure(EditorProcedure procedure);

        /// <summary>
        /// Takes the full list of class ids for one procedure in a single call.
        /// </summary>
        [OperationContract]
        void UpdateProcedureClassLinks(int procedureId, List<int> classIds);

        [OperationContract]
        void UpdateProcedureGroup(EditorProcedureGroup group);

        /// <summary>
        /// A separate call from UpdateProcedureGroup, though both take the same
        /// EditorProcedureGroup type.
        /// </summary>
        [OperationContract]
        void UpdateProceduresInProcedureGroup(EditorProcedureGroup group);
    }
}
