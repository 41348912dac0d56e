/*
 * Stores workflow definitions, runs workflow instances and manages time triggers and lookups.
 * StartWorkflowInstance returns an int, and the update, finish and cancel operations each take an
 * int instance id. Those three are one-way, so the caller learns nothing if the id is unknown or
 * the change fails.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IWorkflow : IBasePresentationLayerContract
	{
		[OperationContract]
		Dictionary<string, WorkflowData> LoadWorkflows();

		/// <summary>
		/// Returns bytes where LoadWorkflows returns a string-keyed dictionary of WorkflowData, and
		/// the two stay distinct operations by name.
		/// </summary>
		[OperationContract]
		byte[] LoadWorkflows_Ex();

		[OperationContract]
		int SaveWorkflow(WorkflowData workflowData);

		[OperationContract]
		void ReloadAllWorkflowsToAllClients();

		[OperationContract]
		int StartWorkflowInstance(string name, string workflow);

		[OperationContract(IsOneWay = true)]
		void UpdateWorkflowInstance(int workflowInstanceId, string workflow);

		[OperationContract(IsOneWay = true)]
		void FinishWorkflowInstance(int workflowInstanceId, string workflow);

		[OperationContract(IsOneWay = true)]
		void CancelWorkflowInstance(int workflowInstanceId);

		[OperationContract]
		string LoadWorkflowInstances();

		[OperationContract]
		Dictionary<string, int> GetPatientLinks(int patientId);

		/// <summary>
		/// Takes the WorkflowLookup enumeration from DataTypes.Enumerations.Workflows. This is a
		/// different type from the DataModel WorkflowLookup class used by the two lookup operations
		/// below.
		/// </summary>
		[OperationContract]
		string GetWorkflow(DataTypes.Enumerations.Workflows.WorkflowLookup type);

		[OperationContract]
		List<WorkflowLookup> GetWorkflowLookups();

		[OperationContract(IsOneWay = true)]
		void SaveWorkflowLookups(List<WorkflowLookup> workflowLookups);

		[OperationContract]
		List<WorkflowTimeTrigger> GetAllWorkflowTimeTriggers();

		[OperationContract]
		List<WorkflowTimeTrigger> GetWorkflowTimeTriggers(int operatorId);

		[OperationContract]
		DateTimeOffset GetWorkflowTimeTriggerLastRunDate(int workflowTimeTriggerId);

		[OperationContract]
		void SaveWorkflowTimeTriggers(List<WorkflowTimeTrigger> workflowTimeTriggers);

		[OperationContract]
		void SaveWorkflowTimeTrigger(WorkflowTimeTrigger workflowTimeTrigger);

		[OperationContract]
		void SetInactiveFlag(string workflow, bool inactive);
	}
}
