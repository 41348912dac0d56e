/*
 * Receives server events as plain method calls and fans them out inside the client. The abstract
 * base lazily wraps the object itself in a WCF InstanceContext and holds the names identifying a
 * subscription. The generic subclass takes SubscriptionName from T's short type name and
 * implements IGlobalEvents. Each callback except Check passes
 * ClientSubscriptionManager.NotifySubscribers a string equal to its own method name, then its
 * parameters in declared order; OnAssignSettings leaves out its operator id. The string alone
 * tells events apart, so renaming a method does not change the name subscribers see until the
 * string changes too.
 */
using System;
using System.ServiceModel;

using Dorvolor.Server;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Server.PresentationLayer.EventContracts;

namespace Dorvolor.Client {

    // Subscriber type class that supports notifying via a simple C# event model
    public abstract class SubscriptionInstance {
        /// <summary>
        /// Created on the first read of Context and reused afterwards, so every read returns the
        /// same context.
        /// </summary>
        private InstanceContext _instanceContext = null;

        public InstanceContext Context {
            get {
                if (_instanceContext == null) {
                    // Passing this makes the subscriber object the implementation behind the
                    // context, so callbacks arriving on a channel built with it reach the
                    // IGlobalEvents methods below.
                    _instanceContext = new InstanceContext(this);
                }
                return _instanceContext;
            }
        }

        /// <summary>
        /// No default value; nothing in these types sets PublishServerName, while the subclass
        /// constructor fills SubscriptionName.
        /// </summary>
        public string PublishServerName { get; set; }

        public string SubscriptionName { get; set; }
    }


    // Subscriber type class that supports notifying via a simple C# event model
    internal class SubscriptionInstance<T> : SubscriptionInstance, IGlobalEvents where T : ISubscription {
        //
        // CTOR
        //
        internal SubscriptionInstance() {
            // ToString on a type gives its namespace-qualified name.
            string subscriptionName = typeof(T).ToString();
            // Keeps the text after the last dot, e.g. A.B.C becomes C; with no dot LastIndexOf
            // returns -1, so the whole name is kept.
            SubscriptionName = subscriptionName.Substring(subscriptionName.LastIndexOf('.') + 1);
        }


        //
        // EVENT CALLBACKS
        //

        // TIMECLOCKENTRYADDED
        public void OnTimeclockEntryAdded(TimeclockEntry timeclockEntry) {
            // The entry is the single argument and goes on unchanged.
            ClientSubscriptionManager.NotifySubscribers("OnTimeclockEntryAdded", timeclockEntry);
        }

        // APPOINTMENTPROCESSEDKEPT
        public void AppointmentProcessedKept(int patientId, int appointmentId, DateTime appointmentDate, Guid initiatingControlId) {
            // Argument positions here are what NotifySubscribers receives, so reordering the
            // parameters changes what subscribers get.
            ClientSubscriptionManager.NotifySubscribers("AppointmentProcessedKept", patientId, appointmentId, appointmentDate, initiatingControlId);
        }


        // APPOINTMENTPROCESSED
        public void AppointmentProcessed(int appointmentId, Guid initializingControlId) {
            ClientSubscriptionManager.NotifySubscribers("AppointmentProcessed", appointmentId, initializingControlId);
        }

        // TEMPLATECHANGED
        public void TemplateChanged(DateTime dateOfTemplateChange) {
            // The date is the only argument forwarded.
            ClientSubscriptionManager.NotifySubscribers("TemplateChanged", dateOfTemplateChange);
        }

        // APPOINTMENTSCHEDULED
        [Obsolete("Was replaced by OnAppointmentScheduled")]
        public void AppointmentScheduled(DateTime dateTime) {
            // Still raised under its own name, apart from OnAppointmentScheduled; a subscriber
            // handling only one name misses calls to the other.
            ClientSubscriptionManager.NotifySubscribers("AppointmentScheduled", dateTime);
        }

        // APPOINTMENTSCHEDULED
        public void OnAppointmentScheduled(DateTime dateTime, int patientId) {
            // Adds the patient id after the date, unlike the obsolete variant above.
            ClientSubscriptionManager.NotifySubscribers("OnAppointmentScheduled", dateTime, patientId);
        }

        // APPOINTMENTUPDATED
        public void AppointmentUpdated(ScheduleAppointmentHelper updatedAppointment, Guid initiatingControlId) {
            // The appointment object and control id go on in that order.
            ClientSubscriptionManager.NotifySubscribers("AppointmentUpdated", updatedAppointment, initiatingControlId);
        }

        // REFRESH GRID NOTES
        public void GridNotesChanged(int templateId, Guid initiatingControlId) {
            ClientSubscriptionManager.NotifySubscribers("GridNotesChanged", templateId, initiatingControlId);
        }

        // APPOINTMENT PROCESSED
        public void OnAppointmentProcessed(int appointmentId, int patientId, Guid initializingControlId) {
            // A separate name from AppointmentProcessed, with the patient id placed between the
            // appointment id and the control id.
            ClientSubscriptionManager.NotifySubscribers("OnAppointmentProcessed", appointmentId, patientId, initializingControlId);
        }

        // REMINDER STATUS CHANGED
        public void ReminderStatusChanged(int appointmentId, AppointmentReminderStatus reminderStatus, Guid controlId) {
            // The reminder status enum sits between the appointment id and the control id.
            ClientSubscriptionManager.NotifySubscribers("ReminderStatusChanged", appointmentId, reminderStatus, controlId);
        }

        // PATIENT SIGNED IN
        public void PatientSignedIn(int appointmentId) {
            ClientSubscriptionManager.NotifySubscribers("PatientSignedIn", appointmentId);
        }


        // OperatoryChecking Events
        public void OperatoryEvent(int patientId, int appointmentId, OperatoryAction operatoryAction, Guid operatoryControlIdentifier) {
            // The operatory and light bar callbacks share one four-argument shape and differ only
            // in the action enum and the event name.
            ClientSubscriptionManager.NotifySubscribers("OperatoryEvent", patientId, appointmentId, operatoryAction, operatoryControlIdentifier);
        }


        // OperatoryChecking Events
        public void LightBarEvent(int patientId, int appointmentId, LightBarAction lightBarAction, Guid operatoryControlIdentifier) {
            ClientSubscriptionManager.NotifySubscribers("LightBarEvent", patientId, appointmentId, lightBarAction, operatoryControlIdentifier);
        }

        public void RefreshOperatoryControl(Guid operatoryControlIdentifier) {
            ClientSubscriptionManager.NotifySubscribers("RefreshOperatoryControl", operatoryControlIdentifier);
        }

        /// <summary>
        /// The parameters array goes on as one argument after the customer id and event name, not
        /// spread into separate arguments.
        /// </summary>
        public void FireGenericEventAllSubscribers(int custId, string eventName, object[] parameters) {
            ClientSubscriptionManager.NotifySubscribers("FireGenericEventAllSubscribers", custId, eventName, parameters);
        }


        /// <summary>
        /// Same shape as the all-subscribers variant, with the role ids inserted before the
        /// parameters array.
        /// </summary>
        public void FireGenericEventRoleBased(int custId, string eventName, int[] roles, object[] parameters) {
            ClientSubscriptionManager.NotifySubscribers("FireGenericEventRoleBased", custId, eventName, roles, parameters);
        }


        /// <summary>
        /// The operator ids take the slot the role ids fill in the role-based variant.
        /// </summary>
        public void FireGenericEventOperatorBased(int custId, string eventName, int[] operators, object[] parameters) {
            ClientSubscriptionManager.NotifySubscribers("FireGenericEventOperatorBased", custId, eventName, operators, parameters);
        }


        /// <summary>
        /// Computer names take the same slot as a string array.
        /// </summary>
        public void FireGenericEventComputerBased(int custId, string eventName, string[] computers, object[] parameters) {
            ClientSubscriptionManager.NotifySubscribers("FireGenericEventComputerBased", custId, eventName, computers, parameters);
        }

        /// <summary>
        /// The cache name is the only argument.
        /// </summary>
        public void InvalidateCache(string cacheName) {
            ClientSubscriptionManager.NotifySubscribers("InvalidateCache", cacheName);
        }

        //Mail Merge
        public void MailMergeQueueChanged(Guid client) {
            // The Guid goes on unchanged as the only argument.
            ClientSubscriptionManager.NotifySubscribers("MailMergeQueueChanged", client);
        }


        // Mail merge
        public void MailMergeQueueDeletedItem(System.Collections.Generic.List<int> deletedIds) {
            // The whole id list is passed as a single argument.
            ClientSubscriptionManager.NotifySubscribers("MailMergeQueueDeletedItem", deletedIds);
        }

        // End active sessions
        public void EndSession() {
            // Only the event name is passed, with no arguments.
            ClientSubscriptionManager.NotifySubscribers("EndSession");
        }

        public void InvalidateSystemData(string name) {
            ClientSubscriptionManager.NotifySubscribers("InvalidateSystemData", name);
        }

        // RaiseRefreshPatient
        public void RefreshPatient(int patientId) {
            ClientSubscriptionManager.NotifySubscribers("RefreshPatient", patientId);
        }

        /// <summary>
        /// The customer id comes before the message object.
        /// </summary>
        public void OnMessageReceived(int customerId, InstantMessage message) {
            ClientSubscriptionManager.NotifySubscribers("OnMessageReceived", customerId, message);
        }
        /// <summary>
        /// Three ids go on in declared order: customer, operator, message.
        /// </summary>
        public void OnMessageDeleted(int customerId, int operatorId, int messageId) {
            ClientSubscriptionManager.NotifySubscribers("OnMessageDeleted", customerId, operatorId, messageId);
        }

        //stack
        public void OnStackEntryAdded(StackEntry stackEntry) {
            // The single-entry and list variants use different names, so a subscriber must handle
            // both to see every added entry.
            ClientSubscriptionManager.NotifySubscribers("OnStackEntryAdded", stackEntry);
        }
        //stack
        public void OnStackEntriesAdded(System.Collections.Generic.List<StackEntry> stackEntries) {
            ClientSubscriptionManager.NotifySubscribers("OnStackEntriesAdded", stackEntries);
        }
        //stack
        public void OnStackEntryMoved(int stackEntryId, int newStackCategoryId) {
            // Entry id first, then the target category id.
            ClientSubscriptionManager.NotifySubscribers("OnStackEntryMoved", stackEntryId, newStackCategoryId);
        }
        //stack
        public void OnStackEntryRemoved(int stackEntryId) {
            ClientSubscriptionManager.NotifySubscribers("OnStackEntryRemoved", stackEntryId);
        }
        //stack
        public void OnStackCategoryAdded(int? operatorId, string operatorName, int stackCategoryId, string categoryName) {
            // The operator id is nullable and goes on as is, null included.
            ClientSubscriptionManager.NotifySubscribers("OnStackCategoryAdded", operatorId, operatorName, stackCategoryId, categoryName);
        }
        //stack
        public void OnStackCategoryRemoved(int stackCategoryId) {
            ClientSubscriptionManager.NotifySubscribers("OnStackCategoryRemoved", stackCategoryId);
        }
        //stack
        public void OnStackCategoryRenamed(int stackCategoryId, string categoryName) {
            ClientSubscriptionManager.NotifySubscribers("OnStackCategoryRenamed", stackCategoryId, categoryName);
        }

        //workflow
        public void OnStartWorkflowInstance(string workflowName,
                           System.Collections.Generic.Dictionary<string, object> variables) {
            // The variables dictionary is passed as one argument, the same reference received
            // here.
            ClientSubscriptionManager.NotifySubscribers("OnStartWorkflowInstance", workflowName, variables);
        }

        //workflow time triggers
        public void OnWorkflowTimeTriggersChanged() {
            // Neither workflow change callback carries data.
            ClientSubscriptionManager.NotifySubscribers("OnWorkflowTimeTriggersChanged");
        }

        //workflow
        public void OnWorkflowsChanged() {
            ClientSubscriptionManager.NotifySubscribers("OnWorkflowsChanged");
        }

        // GridBars, appointments needs, etc
        public void NeedsAppointmentAdded(GridBarAppointment appointment) {
            // The appointment object is the only argument.
            ClientSubscriptionManager.NotifySubscribers("NeedsAppointmentAdded", appointment);
        }

        public void NeedsAppointmentRemoved(int appointmentId) {
            ClientSubscriptionManager.NotifySubscribers("NeedsAppointmentRemoved", appointmentId);
        }

        public void PatientScheduled(int patientId) {
            ClientSubscriptionManager.NotifySubscribers("PatientScheduled", patientId);
        }

        /// <summary>
        /// The patient object is the only argument.
        /// </summary>
        public void PatientNeedsAppointment(GridBarPatient patientWithoutAppointment) {
            ClientSubscriptionManager.NotifySubscribers("PatientNeedsAppointment", patientWithoutAppointment);
        }

        public void RefreshNeedsAppointment() {
            ClientSubscriptionManager.NotifySubscribers("RefreshNeedsAppointment");
        }

        /// <summary>
        /// The grid bar object comes first, then the control id.
        /// </summary>
        public void GridBarCreated(GridBar gridBar, Guid initiatingControlId) {
            ClientSubscriptionManager.NotifySubscribers("GridBarCreated", gridBar, initiatingControlId);
        }

        public void GridBarDeleted(int gridBarId, Guid initiatingControlId) {
            ClientSubscriptionManager.NotifySubscribers("GridBarDeleted", gridBarId, initiatingControlId);
        }

        /// <summary>
        /// Grid bar id first, then appointment id.
        /// </summary>
        public void GridBarAppointmentRemoved(int gridBarId, int appointmentId) {
            ClientSubscriptionManager.NotifySubscribers("GridBarAppointmentRemoved", gridBarId, appointmentId);
        }

        /// <summary>
        /// Here the appointment object comes before the grid bar id, the reverse of the removal
        /// callback above.
        /// </summary>
        public void GridBarAppointmentAdded(GridBarAppointment appointment, int gridBarId) {
            ClientSubscriptionManager.NotifySubscribers("GridBarAppointmentAdded", appointment, gridBarId);
        }

        public void RefreshGridBar() {
            ClientSubscriptionManager.NotifySubscribers("RefreshGridBar");
        }

        /// <summary>
        /// The appointment id comes first, then the control id.
        /// </summary>
        public void SoonerIfPossibleRemoved(int appointmentId, Guid controlId) {
            ClientSubscriptionManager.NotifySubscribers("SoonerIfPossibleRemoved", appointmentId, controlId);
        }

        public void SoonerIfPossibleAdded(GridBarAppointment appointment) {
            ClientSubscriptionManager.NotifySubscribers("SoonerIfPossibleAdded", appointment);
        }

        public void TreatmentSequenceProcedureKept(int patientId, int treatmentSequenceId) {
            ClientSubscriptionManager.NotifySubscribers("TreatmentSequenceProcedureKept", patientId, treatmentSequenceId);
        }

        /// <summary>
        /// Patient id, contract id, then control id, in declared order.
        /// </summary>
        public void TransactionPosted(int patientId, int contractId, Guid initiatingControlId) {
            ClientSubscriptionManager.NotifySubscribers("TransactionPosted", patientId, contractId, initiatingControlId);
        }

        /// <summary>
        /// Same first two arguments as TransactionPosted, without a control id.
        /// </summary>
        public void ContractUpdated(int patientId, int contractId) {
            ClientSubscriptionManager.NotifySubscribers("ContractUpdated", patientId, contractId);
        }

        /// <summary>
        /// The task object is the only argument.
        /// </summary>
        public void OnTaskUpdated(Task task) {
            ClientSubscriptionManager.NotifySubscribers("OnTaskUpdated", task);
        }

        public void OnTaskDeleted(int taskId) {
            ClientSubscriptionManager.NotifySubscribers("OnTaskDeleted", taskId);
        }

        /// <summary>
        /// Received and sent messages use the same id-then-number order under different names.
        /// </summary>
        public void OnSmsReceived(int smsId, string foreignNumber) {
            ClientSubscriptionManager.NotifySubscribers("OnSmsReceived", smsId, foreignNumber);
        }

        public void OnSmsSent(int smsId, string foreignNumber) {
            ClientSubscriptionManager.NotifySubscribers("OnSmsSent", smsId, foreignNumber);
        }

        public void OnAssignSettings(int operatorId, string settingsData, AssignSettingsType assignType) {
            // Only the settings data and assign type go on; the operator id is received but not
            // passed to NotifySubscribers.
            ClientSubscriptionManager.NotifySubscribers("OnAssignSettings", settingsData, assignType);
        }

        /// <summary>
        /// Empty body, so nothing is forwarded when it is called.
        /// </summary>
        public void Check() { }

        // Reward Points 
        public void PatientRewardPointsUpdated(Guid controlId, int patientId) {
            // The control id comes first, unlike most callbacks here where it is last, and that
            // order is kept when forwarded.
            ClientSubscriptionManager.NotifySubscribers("PatientRewardPointsUpdated", controlId, patientId);
        }
        // Reward Prizes
        public void RewardPrizeRequested() {
            // Neither prize callback carries data; subscribers learn only that the event happened.
            ClientSubscriptionManager.NotifySubscribers("RewardPrizeRequested");
        }
        public void PrizeAssigned() {
            ClientSubscriptionManager.NotifySubscribers("PrizeAssigned");
        }
    }

}
