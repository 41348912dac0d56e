/*
 * One-way event contract that gathers the server's event operations in one interface. It repeats,
 * with the same names and parameters, each operation of the generic, grid bar, messaging,
 * operatory, SMS, stacks, tasks, timeclock, treatment, workflow and patient reward event
 * contracts. It also adds transaction, contract, appointment, template, grid note, reminder and
 * settings events found only here. Being one-way, no operation here can return a value or take out
 * parameters, and the sender gets no reply or fault from the receiver. Keeping a shared operation
 * alike means changing it both here and in its topic contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IGlobalEvents : IBaseEventContract
    {
        #region Generic Events

        [OperationContract(IsOneWay = true)]
        void FireGenericEventAllSubscribers(int custId, string eventName, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventRoleBased(int custId, string eventName, int[] roles, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventOperatorBased(int custId, string eventName, int[] operators, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventComputerBased(int custId, string eventName, String[] computers, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void InvalidateCache(string cacheName);

        [OperationContract(IsOneWay = true)]
        void MailMergeQueueChanged(Guid client);

        [OperationContract(IsOneWay = true)]
        void MailMergeQueueDeletedItem(System.Collections.Generic.List<int> deletedIds);

        [OperationContract(IsOneWay = true)]
        void EndSession();

        [OperationContract(IsOneWay = true)]
        void InvalidateSystemData(string name);

        [OperationContract(IsOneWay = true)]
        void RefreshPatient(int patientId);

        #endregion

        [OperationContract(IsOneWay = true)]
        void TransactionPosted(int patientId, int contractId, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void ContractUpdated(int patientId, int contractId);

        [OperationContract(IsOneWay = true)]
        void AppointmentProcessedKept(int patientId, int appointmentId, DateTime appointmentDate, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void TemplateChanged(DateTime dateOfTemplateChange);

        /// <summary>
        /// Obsolete only raises compiler warnings where this member is called. The operation stays
        /// in the service contract, so every implementer still has to provide it alongside
        /// OnAppointmentScheduled, and a sender that still calls it delivers no patient id.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [Obsolete("Was replaced by OnAppointmentScheduled")]
        void AppointmentScheduled(DateTime dateTime);

        [OperationContract(IsOneWay = true)]
        void OnAppointmentScheduled(DateTime dateTime, int patientId);

        /// <summary>
        /// ScheduleAppointmentHelper is the same type the web portal grid contract takes in
        /// ScheduleAppointment, so an update travels as that whole object rather than as ids.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AppointmentUpdated(ScheduleAppointmentHelper updatedAppointment, Guid initiatingControlId);

        /// <summary>
        /// Like AppointmentScheduled, this stays part of the contract. Only OnAppointmentProcessed
        /// carries the patient id, so receivers that need it depend on senders using the newer
        /// call.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [Obsolete("Was replaced by OnAppointmentProcessed")]
        void AppointmentProcessed(int appointmentId, Guid initializingControlId);

        [OperationContract(IsOneWay = true)]
        void OnAppointmentProcessed(int appointmentId, int patientId, Guid initializingControlId);

        [OperationContract(IsOneWay = true)]
        void GridNotesChanged(int templateId, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void ReminderStatusChanged(int appointmentId, AppointmentReminderStatus reminderStatus, Guid controlId);

        [OperationContract(IsOneWay = true)]
        void NeedsAppointmentAdded(Dorvolor.DataTypes.DataClasses.GridBarAppointment appointment);

        [OperationContract(IsOneWay = true)]
        void NeedsAppointmentRemoved(int appointmentId);

        [OperationContract(IsOneWay = true)]
        void PatientScheduled(int patientId);

        [OperationContract(IsOneWay = true)]
        void PatientNeedsAppointment(GridBarPatient patientWithoutAppointment);

        [OperationContract(IsOneWay = true)]
        void RefreshNeedsAppointment();

        /// <summary>
        /// GridBarCreated is the only operation in this contract with
        /// ReferencePreservingDataContractFormat. The grid bar event contract puts the same
        /// attribute on its own GridBarCreated, so the two declarations are kept matching,
        /// attribute included.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [ReferencePreservingDataContractFormat]
        void GridBarCreated(GridBar gridBar, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void GridBarDeleted(int gridBarId, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void GridBarAppointmentRemoved(int gridBarId, int appointmentId);

        [OperationContract(IsOneWay = true)]
        void GridBarAppointmentAdded(GridBarAppointment appointment, int gridBarId);

        [OperationContract(IsOneWay = true)]
        void RefreshGridBar();

        [OperationContract(IsOneWay = true)]
        void SoonerIfPossibleRemoved(int appointmentId, Guid controlId);

        [OperationContract(IsOneWay = true)]
        void SoonerIfPossibleAdded(Dorvolor.DataTypes.DataClasses.GridBarAppointment appointment);

        /// <summary>
        /// settingsData is a plain string whose format is left to sender and receiver, and
        /// AssignSettingsType tells which kind of assignment it belongs to.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnAssignSettings(int operatorId, String settingsData, AssignSettingsType assignType);

        [OperationContract(IsOneWay = true)]
        void OnMessageReceived(int customerId, Dorvolor.DataTypes.InstantMessage message);

        [OperationContract(IsOneWay = true)]
        void OnMessageDeleted(int customerId, int operatorId, int messageId);

        [OperationContract(IsOneWay = true)]
        void PatientSignedIn(int appointmentId);

        [OperationContract(IsOneWay = true)]
        void OperatoryEvent(int patientId, int appointmentId, OperatoryAction operatoryAction, Guid operatoryControlIdentifier);

        [OperationContract(IsOneWay = true)]
        void LightBarEvent(int patientId, int appointmentId, LightBarAction lightBarAction, Guid operatoryControlIdentifier);

        [OperationContract(IsOneWay = true)]
        void RefreshOperatoryControl(Guid operatoryControlIdentifier);

        [OperationContract(IsOneWay = true)]
        void OnSmsReceived(int smsId, String foreignNumber);

        [OperationContract(IsOneWay = true)]
        void OnSmsSent(int smsId, String foreignNumber);

        [OperationContract(IsOneWay = true)]
        void OnStackEntryAdded(Dorvolor.DataTypes.StackEntry stackEntry);

        [OperationContract(IsOneWay = true)]
        void OnStackEntriesAdded(List<Dorvolor.DataTypes.StackEntry> stackEntries);

        [OperationContract(IsOneWay = true)]
        void OnStackEntryMoved(int stackEntryId, int newStackCategoryId);

        [OperationContract(IsOneWay = true)]
        void OnStackEntryRemoved(int stackEntryId);

        /// <summary>
        /// operatorId is an int?, unlike the plain int ids elsewhere, so this event can be sent
        /// with no operator.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnStackCategoryAdded(int? operatorId, string operatorName, int stackCategoryId, string categoryName);

        [OperationContract(IsOneWay = true)]
        void OnStackCategoryRemoved(int stackCategoryId);

        [OperationContract(IsOneWay = true)]
        void OnStackCategoryRenamed(int stackCategoryId, string categoryName);

        [OperationContract(IsOneWay = true)]
        void OnTaskUpdated(Dorvolor.DataTypes.DataClasses.Task task);

        [OperationContract(IsOneWay = true)]
        void OnTaskDeleted(int taskId);

        [OperationContract(IsOneWay = true)]
        void OnTimeclockEntryAdded(TimeclockEntry timeclockEntry);

        [OperationContract(IsOneWay = true)]
        void TreatmentSequenceProcedureKept(int patientId, int treatmentSequenceId);

        /// <summary>
        /// The variables dictionary holds values typed as object, so, as with the generic event
        /// parameters, each runtime type must be known to the serializer.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnStartWorkflowInstance(String workflowName, Dictionary<String, Object> variables);

        [OperationContract(IsOneWay = true)]
        void OnWorkflowTimeTriggersChanged();

        [OperationContract(IsOneWay = true)]
        void OnWorkflowsChanged();

        /// <summary>
        /// Here the control Guid comes first, while most other operations in this contract put
        /// their control Guid last.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PatientRewardPointsUpdated(Guid controlId, int patientId);

        [OperationContract(IsOneWay = true)]
        void RewardPrizeRequested();

        [OperationContract(IsOneWay = true)]
        void PrizeAssigned();
    }
}
