/*
 * Declares the WCF contract for workflows, grouped into regions: stored definitions, running
 * instances, patient links, lookups of the workflow tied to a status, procedure, appliance or
 * history category, entity reads and time triggers. StartWorkflowInstance returns an int, and the
 * update, finish and cancel operations each take an int workflowInstanceId. Seven of the lookup
 * operations return the workflow as a string. The contract also inherits every operation of the
 * shared data-layer contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.Server.FaultExceptions;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IWorkflow : IBaseDataLayerContract
    {
        #region Save / Load

        /// <summary>
        /// The result is a dictionary with string keys, so each key appears only once and a caller
        /// can find a WorkflowData directly by its key.
        /// </summary>
        [OperationContract]
        Dictionary<string, WorkflowData> LoadWorkflows();

        [OperationContract]
        WorkflowData GetWorkflowData(string name);

        [OperationContract]
        int SaveWorkflow(WorkflowData workflowData);

        #endregion

        #region Instances

        /// <summary>
        /// Takes the workflow as a string together with a name. UpdateWorkflowInstance and
        /// FinishWorkflowInstance send a workflow string again with the instance id, while
        /// CancelWorkflowInstance takes only the id.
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

        #endregion

        #region Links

        [OperationContract]
        Dictionary<string, int> GetPatientLinks(int patientId);

        #endregion

        #region EdgeSteps

        [OperationContract]
        string GetStatusWorkflow(int statusId);

        /// <summary>
        /// Unlike the other lookups, which take a single id, this one is keyed by both the
        /// procedure id and an AppointmentStatusValue.
        /// </summary>
        [OperationContract]
        string GetProcedureWorkflow(int procedureId, AppointmentStatusValue type);

        [OperationContract]
        string GetApplianceSentWorkflow(int applianceId);

        [OperationContract]
        string GetApplianceCompletedWorkflow(int applianceId);

        /// <summary>
        /// The full name keeps this WorkflowLookup apart from
        /// Dorvolor.DataTypes.DataModel.WorkflowLookup, which is the type GetWorkflowLookups
        /// returns.
        /// </summary>
        [OperationContract]
        string GetWorkflow(Dorvolor.DataTypes.Enumerations.Workflows.WorkflowLookup type);

        [OperationContract]
        string GetWorkflowById(int workflowId);

        [OperationContract]
        string GetWorkflowByHistoryCategoryId(int historyCategoryId);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.WorkflowLookup> GetWorkflowLookups();

        [OperationContract]
        void SaveWorkflowLookups(List<Dorvolor.DataTypes.DataModel.WorkflowLookup> workflowLookups);

        #endregion

        #region Entities

        [OperationContract]
        List<Dorvolor.DataTypes.Entities.Workflow> GetAllWorkflows();

        #endregion

        #region Time Triggers

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.WorkflowTimeTrigger> GetAllWorkflowTimeTriggers();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.WorkflowTimeTrigger> GetWorkflowTimeTriggers(int operatorId);

        /// <summary>
        /// Returns a DateTimeOffset, so the last run date carries its offset from UTC.
        /// </summary>
        [OperationContract]
        DateTimeOffset GetWorkflowTimeTriggerLastRunDate(int workflowTimeTriggerId);

        /// <summary>
        /// Saves a whole list of triggers in one call, while SaveWorkflowTimeTrigger below saves a
        /// single trigger.
        /// </summary>
        [OperationContract]
        void SaveWorkflowTimeTriggers(List<Dorvolor.DataTypes.DataModel.WorkflowTimeTrigger> workflowTimeTriggers);

        [OperationContract]
        void SaveWorkflowTimeTrigger(Dorvolor.DataTypes.DataModel.WorkflowTimeTrigger workflowTimeTrigger);

        #endregion

        /// <summary>
        /// Takes the workflow as a string along with a flag, so this one operation both sets and
        /// clears the inactive state.
        /// </summary>
        [OperationContract]
        void SetInactiveFlag(string workflow, bool inactive);
    }
}
