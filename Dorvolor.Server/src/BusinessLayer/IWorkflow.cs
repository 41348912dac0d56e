/*
 * Declares the WCF service contract for workflows: definitions, running instances, lookups and
 * time triggers. Definitions are loaded all at once as a name-keyed dictionary or one at a time by
 * name, and saved back. StartWorkflowInstance returns an int, and UpdateWorkflowInstance,
 * FinishWorkflowInstance and CancelWorkflowInstance each take an int instance id. Other operations
 * return the workflow text linked to a status, procedure, appliance, lookup value or history
 * category.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IWorkflow : IBaseBusinessLayerContract
	{
		#region Methods

		[OperationContract]
		Dictionary<string, WorkflowData> LoadWorkflows();

		[OperationContract]
		WorkflowData GetWorkflowData(string name);

		[OperationContract]
		int SaveWorkflow(WorkflowData workflowData);

		/// <summary>
		/// Takes the workflow name and its text and returns an int. The update and finish calls
		/// below then resend the text.
		/// </summary>
		[OperationContract]
		int StartWorkflowInstance(string name, string workflow);

		[OperationContract]
		void UpdateWorkflowInstance(int workflowInstanceId, string workflow);

		[OperationContract]
		void FinishWorkflowInstance(int workflowInstanceId, string workflow);

		[OperationContract]
		void CancelWorkflowInstance(int workflowInstanceId);

		[OperationContract]
		string LoadWorkflowInstances();

		[OperationContract]
		Dictionary<string, int> GetPatientLinks(int patientId);

		[OperationContract]
		string GetStatusWorkflow(int statusId);

		/// <summary>
		/// The same procedure can map to different workflows depending on the
		/// AppointmentStatusValue passed.
		/// </summary>
		[OperationContract]
		string GetProcedureWorkflow(int procedureId, AppointmentStatusValue type);

		[OperationContract]
		string GetApplianceSentWorkflow(int applianceId);

		[OperationContract]
		string GetApplianceCompletedWorkflow(int applianceId);

        /// <summary>
        /// The fully qualified enum keeps this parameter apart from the WorkflowLookup type used by
        /// GetWorkflowLookups, which resolves through the using directives.
        /// </summary>
        [OperationContract]
        string GetWorkflow(DataTypes.Enumerations.Workflows.WorkflowLookup type);

		[OperationContract]
		string GetWorkflowById(int workflowId);

		[OperationContract]
		string GetWorkflowByHistoryCategoryId(int historyCategoryId);

	    [OperationContract]
	    List<WorkflowLookup> GetWorkflowLookups();

	    [OperationContract]
	    void SaveWorkflowLookups(List<WorkflowLookup> workflowLookups);


        #region EF Methods

	    /// <summary>
	    /// The only operation here that returns Entities types; the fully qualified name keeps it
	    /// apart from other Workflow types.
	    /// </summary>
	    [OperationContract]
	    List<DataTypes.Entities.Workflow> GetAllWorkflows();

		#endregion

	    #region Data Model Methods

	    [OperationContract]
	    List<WorkflowTimeTrigger> GetAllWorkflowTimeTriggers();

		/// <summary>
		/// Filters by operatorId, whereas GetAllWorkflowTimeTriggers takes no filter.
		/// </summary>
		[OperationContract]
		List<WorkflowTimeTrigger> GetWorkflowTimeTriggers(int operatorId);

		[OperationContract]
		DateTimeOffset GetWorkflowTimeTriggerLastRunDate(int workflowTimeTriggerId);

		[OperationContract]
		void SaveWorkflowTimeTriggers(List<WorkflowTimeTrigger> workflowTimeTriggers);

		/// <summary>
		/// Single-item form of SaveWorkflowTimeTriggers.
		/// </summary>
		[OperationContract]
		void SaveWorkflowTimeTrigger(WorkflowTimeTrigger workflowTimeTrigger);
        
        #endregion

	    [OperationContract]
		void SetInactiveFlag(string workflow, bool inactive);
		#endregion
	}
}
