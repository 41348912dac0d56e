/*
 * Declares the WCF service contract that clients call to work with the scheduling grid: applied
 * grid templates and their classifications, chairs, day notes, appointments, grid bars, and
 * explorer data about patients, classes, procedures and treatment sequences. Read operations
 * return either typed data-contract lists or a single string or byte array payload whose format is
 * set by the implementation. Write operations mostly return void, and a few return an int for what
 * they created. Several operations exist in both an older form and a newer _Ex or plural form; the
 * older one stays in the contract marked obsolete, so new code should call the replacement.
 * Implementations must also satisfy both inherited base contracts.
 */
namespace Dorvolor.Server.PresentationLayer {
    using System;
    using System.Collections.Generic;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;
    
    
    /// <summary>
    /// Marks the interface as a WCF service contract, and only members carrying
    /// OperationContractAttribute are exposed. WCF derives the message action from the operation
    /// name and the body element names from the parameter names, so renaming a method or a
    /// parameter here breaks clients built against the current contract.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IGrid : IBasePresentationLayerContract, IBaseServiceContract {
        
        /// <summary>
        /// Takes only the appointment id, so the server looks the appointment up itself; the entry
        /// is taken off the list again through RemoveSoonerIfPossibleAppointment.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddAppointmentToSoonerIfPossibleList(int appointmentId);
        
        /// <summary>
        /// DeleteGridDayNote takes this same templateId together with a noteId, so a day note is
        /// addressed by the pair of template and note.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int AddGridDayNote(int templateId, Dorvolor.DataTypes.DataClasses.GridNote noteToAdd, System.Guid initiatingControlId);
        
        /// <summary>
        /// recordChange lets the caller choose per call whether the change is recorded;
        /// MoveAppointmentToGridBar takes the same flag.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AppointmentUpdated(Dorvolor.DataTypes.DataClasses.ScheduleAppointmentHelper updatedAppointment, bool recordChange, System.Guid controlId);
        
        /// <summary>
        /// Still callable by remote clients, because ObsoleteAttribute only raises a compile-time
        /// warning for code calling through this interface; removing the operation would break
        /// clients that still send it.
        /// </summary>
        [System.ObsoleteAttribute("This was replaced by AutoProcessAppointments_Ex")]
        [System.ServiceModel.OperationContractAttribute()]
        void AutoProcessAppointments(System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerMadeAppointment> madeAppointments, System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerNeedsAppointment> gridBarAppointments);
        
        /// <summary>
        /// Unlike the obsolete form, splits grid bar appointments into two lists, those to process
        /// as deleted and those to delete permanently, so the caller picks the handling for each
        /// appointment. A WCF contract cannot expose two operations with the same name, which is
        /// why replacements in this contract carry an _Ex suffix or a new name instead of being
        /// overloads.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AutoProcessAppointments_Ex(System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerMadeAppointment> madeAppointmentsToProcess, System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerNeedsAppointment> gridBarAppointmentsToProcessDeleted, System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerNeedsAppointment> gridBarAppointmentsToPermanatelyDelete);
        
        /// <summary>
        /// Returns an int for the created bar. It carries the same
        /// ReferencePreservingDataContractFormatAttribute as GetGridBars and GetGridBars_Ex, so
        /// GridBar objects sent in are formatted the same way as the bars handed back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [ReferencePreservingDataContractFormatAttribute()]
        int CreateGridBar(Dorvolor.DataTypes.DataClasses.GridBar gridBar, System.Guid initiatingControlId);
        
        /// <summary>
        /// Sends full DataModel Appointment entities and an applied template object instead of ids,
        /// so the whole objects cross the wire.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void CreateGridBarForAppointments(System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Appointment> appointments, Dorvolor.DataTypes.DataModel.GridTemplateApplied gridTemplate);
        
        [System.ServiceModel.OperationContractAttribute()]
        void DeleteGridBar(int gridBarId, System.Guid initiatingControlId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void DeleteGridDayNote(int templateId, int noteId, System.Guid initiatingControlId);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool DoesPatientRequireAnAppointment(int patientId);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.ChairGroup> GetActiveChairGroups();
        
        /// <summary>
        /// Returns the active template names as one string rather than a list, so the caller has to
        /// parse whatever format the implementation writes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        string GetActiveTemplateNames();
        
        /// <summary>
        /// Returns raw bytes whose layout is decided by the implementation;
        /// ReclassifyAppliedGridTemplate is the operation that changes a classification.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        byte[] GetAppliedTemplateClassifications();
        
        /// <summary>
        /// Takes a list of dates, so one call can cover several days instead of one round trip per
        /// date.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.AppliedTemplateData> GetAppliedTemplateData(System.Collections.Generic.List<System.DateTime> datesToLoad);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridTemplateApplied> GetAppliedTemplatesById(int templateId, System.DateTime startDate);
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.TemplateAppointmentBreakdown GetAppointmentBreakdown(int appliedTemplateId);
        
        /// <summary>
        /// Accepts IList&lt;DateTime&gt; where GetAppliedTemplateData takes List&lt;DateTime&gt;;
        /// WCF gives both the same collection data contract on the wire. retrieveKeptAppointments
        /// decides whether kept appointments are included.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        string GetAppointmentData(System.Collections.Generic.IList<System.DateTime> dates, bool retrieveKeptAppointments);
        
        /// <summary>
        /// Packs an int and a string into a System.Tuple that the client reads through Item1 and
        /// Item2; what each holds is set by the implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Tuple<int, string> GetAppointmentHistory(int patientId);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Reminder> GetAppointmentReminders();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Appointment> GetAppointments(int appliedTemplateId);
        
        [System.ObsoleteAttribute("Replaced by GetAppointmentsForGridListView_Ex on 7/2/14 to support filtering")]
        [System.ServiceModel.OperationContractAttribute()]
        System.Tuple<System.Collections.Generic.List<System.DateTime>, System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Appointment>> GetAppointmentsForGridListView(System.Collections.Generic.List<System.DateTime> dates);
        
        /// <summary>
        /// Returns the same tuple of a date list and an appointment list as the obsolete form, with
        /// the extra GridFilter narrowing what comes back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Tuple<System.Collections.Generic.List<System.DateTime>, System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Appointment>> GetAppointmentsForGridListView_Ex(System.Collections.Generic.List<System.DateTime> dates, Dorvolor.DataTypes.DataClasses.GridFilter filter);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetAssistantXmlString();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerClass> GetClassesForExplorer();
        
        /// <summary>
        /// deepGraph selects how much of the related entity graph is loaded and sent;
        /// GetCompleteTemplateEntityById and GetTemplateForEdit take the same flag.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataModel.GridTemplateApplied GetCompleteAppliedTemplateEntityById(int templateAppliedId, bool deepGraph);
        
        /// <summary>
        /// Takes the same arguments as GetAppointmentData but returns the complete grid payload as
        /// one string.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        string GetCompleteGridData(System.Collections.Generic.IList<System.DateTime> dates, bool retrieveKeptAppointments);
        
        /// <summary>
        /// Returns the Entities GridTemplate type, not the DataModel GridTemplate that
        /// GetTemplateForEdit and GetGridTemplates return, so clients need both types.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.Entities.GridTemplate GetCompleteTemplateEntityById(int templateId, bool deepGraph);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetDropDownData();
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.ExplorerProcedure GetExplorerProcedureById(int procedureId);
        
        /// <summary>
        /// Scoped by officeId, as are GetPatientsWithoutAppointments_Ex and
        /// GetPendingGridBarAppointments_Ex; the parameterless forms remain only for older clients.
        /// </summary>
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBar> GetGridBars(int officeId);
        
        /// <summary>
        /// The naming is reversed here: the parameterless _Ex operation is the obsolete one, and
        /// GetGridBars with an officeId is its replacement.
        /// </summary>
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        [System.ObsoleteAttribute("This was replaced by GetGridBars on 3/10/14")]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBar> GetGridBars_Ex();
        
        /// <summary>
        /// Returns the chair columns applied on one date, whereas GetActiveChairGroups takes no
        /// date.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridColumnApplied> GetGridChairs(System.DateTime date);
        
        /// <summary>
        /// Keeps template dates apart from appointment dates, so a caller can ask for appointments
        /// on days whose templates it does not request again; GetIntegratorGridData takes the same
        /// three arguments.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        string GetGridData(System.Collections.Generic.List<System.DateTime> templateDatesToRetrieve, System.Collections.Generic.List<System.DateTime> appointmentDatesToRetrieve, bool includeKeptAppointments);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridTemplate> GetGridTemplates();
        
        /// <summary>
        /// The replacement returns typed GridTemplateSchedule objects instead of a single string,
        /// and SaveTemplateSchedules accepts that same type back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ObsoleteAttribute("Replaced by GetGridTemplateSchedules")]
        string GetGridTemplateSchedule();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridTemplateSchedule> GetGridTemplateSchedules();
        
        /// <summary>
        /// Looks a group up by Guid, while GetPendingTxChartAppointmentGroup looks one up by an int
        /// row id; both return AppointmentWrapper lists.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.AppointmentWrapper> GetGroupedAppointments(System.Guid groupId);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetIntegratorGridData(System.Collections.Generic.List<System.DateTime> templateDatesToRetrieve, System.Collections.Generic.List<System.DateTime> appointmentDatesToRetrieve, bool includeKeptAppointments);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMadeFamilyAppointments(int patientId);
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.NextAppointmentData GetNextAppointmentData(int patientId);
        
        /// <summary>
        /// Keyed by appointment rather than by patient, yet returns the same NextAppointmentData
        /// type as GetNextAppointmentData.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.NextAppointmentData GetNextAppointmentDataAfterThisAppointment(int appointmentId);
        
        /// <summary>
        /// This and the next two patient lookups all take a patient id but each returns its own
        /// type, so changing the data shape for the scheduler, the explorer or the tooltip leaves
        /// the other two untouched.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.AppointmentPatient GetPatientForGridScheduler(int patientId);
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.ExplorerPatient GetPatientInfoForExplorer(int patientId);
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.PatientInfo GetPatientInfoForGridToolTip(int patientId);
        
        [System.ObsoleteAttribute("This was replaced by GetPatientsWithoutAppointments_Ex on 3/10/14")]
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBarPatient> GetPatientsWithoutAppointments();
        
        /// <summary>
        /// officeId limits results to one office, which the obsolete parameterless form cannot do.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBarPatient> GetPatientsWithoutAppointments_Ex(int officeId);
        
        [System.ObsoleteAttribute("This was replaced by GetPendingGridBarAppointments_Ex on 3/10/14")]
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBarPendingAppointment> GetPendingGridBarAppointments();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridBarPendingAppointment> GetPendingGridBarAppointments_Ex(int officeId);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.AppointmentWrapper> GetPendingTxChartAppointmentGroup(int rowId);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerProcedure> GetProceduresForExplorer();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.RecallReminder> GetRecallReminders();
        
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataModel.GridTemplate GetTemplateForEdit(int templateId, bool deepGraph);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.ExplorerTreatmentSequenceDetail> GetTreatmentSequenceForExplorer(int patientId);
        
        /// <summary>
        /// Takes a full ScheduleAppointmentHelper plus the source grid bar id, whereas the opposite
        /// move, MoveAppointmentToGridBar, sends only ids and a flag.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void MoveAppointmentFromGridBar(Dorvolor.DataTypes.DataClasses.ScheduleAppointmentHelper scheduleHelper, int gridbarId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void MoveAppointmentToGridBar(int appointmentId, int patientId, int gridBarId, bool recordChange, System.Guid initiatingControlId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void MoveEntireGridBarToAppliedTemplate(int gridbarId, int templateId, System.DateTime templateDate);
        
        /// <summary>
        /// Takes the GridBarAppointment object itself rather than its id, together with the id of
        /// the target bar.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void MoveGridBarAppointment(Dorvolor.DataTypes.DataClasses.GridBarAppointment appointmentToMove, int newGridBarId);
        
        [System.ObsoleteAttribute("Replaced by PlaceGridTemplates")]
        [System.ServiceModel.OperationContractAttribute()]
        void PlaceGridTemplate(System.DateTime date, int templateId);

        /// <summary>
        /// Places a list of templates on one date in a single call, where the obsolete
        /// PlaceGridTemplate placed one template id at a time.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void PlaceGridTemplates(System.DateTime dateTime, System.Collections.Generic.List<int> templateIds);

        /// <summary>
        /// Takes a single GridTemplateClassificationItem enum value to assign to the applied
        /// template.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void ReclassifyAppliedGridTemplate(int tempateId, Dorvolor.DataTypes.Enumerations.GridTemplateClassificationItem itemToClassify);

        /// <summary>
        /// Needs the grid bar id as well as the appointment id, while
        /// RemovePendingGridBarAppointment takes the appointment id alone.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveGridBarAppointment(int appointmentId, int gridBarId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemovePendingGridBarAppointment(int appointmentId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveSoonerIfPossibleAppointment(int appointmentId, System.Guid controlId);
        
        [System.ServiceModel.OperationContractAttribute()]
        void ReplaceGridTemplate(Dorvolor.DataTypes.DataClasses.ReplaceTemplateHelper helper);
        
        /// <summary>
        /// Returns nothing, so the caller gets no refreshed data from this call itself.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RequestRefresh(System.DateTime date);
        
        /// <summary>
        /// SaveAppointments, SaveGridNotes, SaveGridTemplates and SaveTemplateSchedules each
        /// persist a whole list in one call and return void, so ids of newly created items are not
        /// reported back by these calls.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SaveAppointments(System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.Appointment> appointments);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SaveGridNotes(System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.GridNote> notes);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SaveGridTemplates(System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridTemplate> templatesToSave);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SaveTemplateSchedules(System.Collections.Generic.List<Dorvolor.DataTypes.DataModel.GridTemplateSchedule> schedules);
        
        /// <summary>
        /// Takes the same ScheduleAppointmentHelper type that AppointmentUpdated and
        /// MoveAppointmentFromGridBar use.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void ScheduleAppointment(Dorvolor.DataTypes.DataClasses.ScheduleAppointmentHelper appointment);
        
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ObsoleteAttribute("Use SearchForAvailableAppointments_Ex instead.")]
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.AppointmentSearchResult> SearchForAvailableAppointments(Dorvolor.DataTypes.DataClasses.AppointmentSearchCriteria criteria, System.DateTime searchDate);
        
        /// <summary>
        /// Returns one AppointmentSearchResults object instead of the obsolete form's list of
        /// AppointmentSearchResult, so callers read results from that wrapper.
        /// </summary>
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        Dorvolor.DataTypes.DataClasses.AppointmentSearchResults SearchForAvailableAppointments_Ex(Dorvolor.DataTypes.DataClasses.AppointmentSearchCriteria criteria, System.DateTime searchDate);
        
        /// <summary>
        /// Returns a tuple of a string and the matching notes; what the string carries is set by
        /// the implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Tuple<string, System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.AppliedGridTemplateNote>> SearchGridNotes(string searchText);
        
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateGridNote(Dorvolor.DataTypes.DataClasses.GridNote updatedNote, System.Guid initiatingControlId);
        
        /// <summary>
        /// Unlike the other move operations it returns a bool, and it sends both the current and
        /// the new date-time together with a web portal chair index and filter.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool UpdateWebPortalAppointmentLocation(int appointmentId, int patientId, System.DateTime currentDateTime, System.DateTime newDateTime, int webPortalChairIndex, Dorvolor.DataTypes.DataClasses.WebPortalSchedulerFilter filterInfo);
    }
}
