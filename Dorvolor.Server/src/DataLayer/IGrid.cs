using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on Grid objects.
    /// </summary>
    [ServiceContract]
    public interface IGrid:IBaseDataLayerContract
    {
        /// <summary>
        /// Adds the specified note to the grid.  The templateId is used to update its last updated time.
        /// </summary>
        /// <param name="noteToAdd">Note to Add</param>
        /// <param name="templateId">The templateId associated with this note</param>
        /// <param name="columnId">The columnId associated with this note</param>
        /// <returns>The id of the newly-added note</returns>
        [OperationContract]
        int AddNote(GridNote noteToAdd, int templateId, int columnId);

        /// <summary>
        /// Notifies the server that one of the told to be placed appointments has changed their position and that our notification
        /// list should be updated.
        /// </summary>
        [OperationContract]
        void AppointmentUpdated(ScheduleAppointmentHelper updatedAppointment);

        /// <summary>
        /// Checks if the patient requires an appointment by looking for a record on the needsAppointmentLog and
        /// returns a helper class. The helper class result is null if no record was found.
        /// </summary>
        [OperationContract]
        GridBarPatient CheckIfPatientIsInNeedsAppointment(int patientId);

        /// <summary>
        /// Same check as CheckIfPatientIsInNeedsAppointment, starting from an appointment id
        /// instead of a patient id.
        /// </summary>
        [OperationContract]
        GridBarPatient CheckIfPatientIsInNeedsAppointmentByAppointmentId(int appointmentId);

        /// <summary>
        /// Creates and saves the passed in gridBar. Returned is the id of the newly created entity
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        int CreateGridBar(GridBar gridBar);

        /// <summary>
        /// Creates a needs appointment record for a patient that has no scheduled appointments for a given procedure. Returns the
        /// new needs appointment record Id if successful.
        /// </summary>
        [OperationContract]
        int CreateNeedsAppointment(int patientId, int procedureId, int daysAway, int treatmentChartRowId, bool isChainedToPreviousAppointment);

        /// <summary>
        /// Deletes the regions of one applied template; UpdateAppliedTemplateRegions takes the same
        /// id.
        /// </summary>
        [OperationContract]
        void DeleteAppliedTemplateRegions(int gridTemplateAppliedId);

        /// <summary>
        /// Searches the needs appointment table for records that are deleted and are over a day old. It then cleans up the GridBarAppointment table
        /// and the needs appointment table. Returns true if there were any records that were deleted, otherwise returns false.
        /// </summary>
        [OperationContract]
        bool DeleteEmptyAutoCreatedGridBars();

        /// <summary>
        /// Set the IsDeleted flag on the meat bin to true.
        /// </summary>
        [OperationContract]
        void DeleteGridBar(int gridBarId);

        /// <summary>
        /// Deletes grid template structure identified by the given id
        /// </summary>
        [OperationContract]
        void DeleteGridTemplateStructureEntity(int structureId);

        /// <summary>
        /// Deletes all needs appointment that were created from the following treatment chart row. It returns all of the
        /// needs appointment Ids that were deleted.
        /// </summary>
        [OperationContract]
        List<int> DeleteNeedsAppointmentByTxChartRow(int txChartRowId);

        /// <summary>
        /// Takes a note id such as the one AddNote returns.
        /// </summary>
        [OperationContract]
        void DeleteNote(int noteId);

        /// <summary>
        /// Determines if the patient requires an appointment.
        /// </summary>
        [OperationContract]
        bool DoesPatientRequireAnAppointment(int patientId);

        /// <summary>
        /// Get a comma delimited string of the active template names.
        /// </summary>
        [OperationContract]
        string GetActiveTemplateNames();

        /// <summary>
        /// Gets a GridColumnApplied for the given ChairId
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.GridColumnApplied GetAppliedGridColumn(int chairId);

        /// <summary>
        /// Returns classifications for applied templates and takes no date or template filter.
        /// </summary>
        [OperationContract]
        List<AppliedTemplateClassification> GetAppliedTemplateClassifications();

        /// <summary>
        /// Gets the statistics for a list of applied templates.
        /// </summary>
        [OperationContract]
        List<AppliedTemplateData> GetAppliedTemplateData(List<System.DateTime> datesToLoad);

        /// <summary>
        /// Takes a template id plus a start date, and can return several applied instances of that
        /// template.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridTemplateApplied> GetAppliedTemplatesById(int templateId, System.DateTime startDate);

        /// <summary>
        /// Reference-preserving format is kept so shared objects in the statistics graph are not
        /// duplicated on the wire.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        ExplorerDayStatistics GetAppliedTemplateStats(AppointmentSearchCriteria criteria, int appliedTemplateId);

        /// <summary>
        /// Returns the structure for a single applied template, unlike
        /// GetCompleteAppliedTemplateEntityById, which has a deepGraph option.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.GridTemplateApplied GetAppliedTemplateStructure(int appliedTemplateId);

        /// <summary>
        /// Returns classification breakdown of appointments on a given template that simulates ExplorerDayStatistics, so this method is meant to provide a single result 
        /// representing the entire template.
        /// </summary>
        [OperationContract]
        TemplateAppointmentBreakdown GetAppointmentBreakdown(int appliedTemplateId);

        /// <summary>
        /// Returns the appointments on one applied template.
        /// </summary>
        [OperationContract]
        List<Appointment> GetAppointments(int appliedTemplateId);

        /// <summary>
        /// Gets the appointments placed on the template within the passed in List of dates
        /// </summary>
        [OperationContract]
        List<Appointment> GetAppointmentsForGridListView(List<System.DateTime> dates, GridFilter filter);

        /// <summary>
        /// Returns the appointments currently held on a grid bar rather than placed on the grid.
        /// </summary>
        [OperationContract]
        List<Appointment> GetAppointmentsOnGridBar(int gridBarId);

        /// <summary>
        /// Applied columns belong to an applied template; GetColumnsInGridTemplate returns the
        /// columns of the template definition.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridColumnApplied> GetColumnsInAppliedGridTemplate(int appliedTemplateId);

        /// <summary>
        /// Takes a template id, not an applied template id.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridColumn> GetColumnsInGridTemplate(int templateId);

        /// <summary>
        /// Loads the specified AppliedTemplate.  Optionally loads the entire graph
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.GridTemplateApplied GetCompleteAppliedTemplateEntityById(int templateAppliedId, bool deepGraph);

        /// <summary>
        /// Returns the Entities form of the template; GetTemplateForEdit returns the DataModel
        /// form.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.Entities.GridTemplate GetCompleteTemplateEntityById(int templateId, bool deepGraph);

        /// <summary>
        /// The Get method is responsible for retrieving data from the DataSource (Database). The resulting
        /// data string should be valid XML. For grids, it is important to first build a list of Rows and then build the list of GridCells.
        /// </summary>
        [OperationContract]
        string GetGridAppointment(System.DateTime date, int gridTemplateAppliedId);

        /// <summary>
        /// Same XML as GetGridAppointment, with a flag that says whether kept appointments are
        /// included.
        /// </summary>
        [OperationContract]
        string GetGridAppointment_Ex(System.DateTime date, int gridTemplateAppliedId, bool retrieveKeptAppointments);

        /// <summary>
        /// Covers every applied template on the date, so no template id is passed.
        /// </summary>
        [OperationContract]
        string GetGridAppointmentsByDay(System.DateTime date, bool retrieveKeptAppointments);

        /// <summary>
        /// Looks up the grid bar appointment by its needs-appointment id.
        /// </summary>
        [OperationContract]
        GridBarAppointment GetGridBarAppointment(int needsAppointmentId);

        /// <summary>
        /// Returns the number of appointments located on the grid bar.
        /// </summary>
        [OperationContract]
        int GetGridBarAppointmentCount(int gridBarId);

        /// <summary>
        /// Reference-preserving format keeps shared objects in the returned grid bars as single
        /// instances.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<GridBar> GetGridBars(int officeId);

        /// <summary>
        /// The Get method is responsible for retrieving data from the DataSource (Database). The resulting
        /// data string should be valid XML. For grids, it is important to first build a list of Rows and then build the list of GridCells.
        /// </summary>
        [OperationContract]
        string GetGridCell(int gridTemplateAppliedId);

        /// <summary>
        /// Retrieves all the grid cells in a chair up until the endTime if it has a value
        /// </summary>
		[OperationContract]
		List<Dorvolor.DataTypes.DataModel.GridCell> GetGridCellsByChairId(int appliedChairId, System.TimeSpan startTime, System.TimeSpan? endTime);

        /// <summary>
        /// Returns a list of Columns (Chairs) applied on this grid
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridColumnApplied> GetGridChairs(System.DateTime date);

        /// <summary>
        /// Returns kept appointments only, as an XML string like the other grid getters.
        /// </summary>
        [OperationContract]
        string GetGridKeptAppointment(System.DateTime date, int gridTemplateAppliedId);

        /// <summary>
        /// Returns note ids only; GetGridNotes returns the full notes for the same template.
        /// </summary>
        [OperationContract]
        List<int> GetGridNoteIdsOnTemplate(int appliedTemplateId);

        /// <summary>
        /// Returns the notes placed on one applied template.
        /// </summary>
        [OperationContract]
        List<GridNote> GetGridNotes(int appliedTemplateId);

        /// <summary>
        /// The Get method is responsible for retrieving data from the DataSource (Database). The resulting
        /// data string should be valid XML. For grids, it is important to first build a list of Rows and then build the list of GridCells.
        /// </summary>
        [OperationContract]
        string GetGridTemplate(System.DateTime date);

        /// <summary>
        /// The Get method is responsible for retrieving data from the DataSource (Database). The resulting
        /// data string should be valid XML. For grids, it is important to first build a list of Rows and then build the list of GridCells.
        /// </summary>
        [OperationContract]
        string GetGridTemplateColumn(int gridTemplateAppliedId);

        /// <summary>
        /// Returns the Entities form of all templates; GetGridTemplates returns the DataModel form.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.GridTemplate> GetGridTemplateEntities();

        /// <summary>
        /// The Get method is responsible for retrieving data from the DataSource (Database). The resulting
        /// data string should be valid XML. For grids, it is important to first build a list of Rows and then build the list of GridCells.
        /// </summary>
        [OperationContract]
        string GetGridTemplateRow(int gridTemplateAppliedId);

        /// <summary>
        /// Get all grid templates
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridTemplate> GetGridTemplates();

        /// <summary>
        /// Obsolete; the replacement returns typed schedules instead of a string.
        /// </summary>
        [System.Obsolete("Replaced by GetGridTemplateSchedules")]
        [OperationContract]
        string GetGridTemplateSchedule();

        /// <summary>
        /// Returns typed schedule objects; they are saved back through SaveTemplateSchedules.
        /// </summary>
        [OperationContract]
        List<GridTemplateSchedule> GetGridTemplateSchedules();

        /// <summary>
        /// Returns all structure entities; single ones are saved or deleted by id.
        /// </summary>
        [OperationContract]
        List<GridTemplateStructure> GetGridTemplateStructureEntities();

        /// <summary>
        /// Returns kept appointments for the given date that GetOrphanedKeptAppointments treats as
        /// orphaned.
        /// </summary>
        [OperationContract]
        List<Appointment> GetOrphanedKeptAppointments(System.DateTime dateTime);

        /// <summary>
        /// Combines the GetPatient method with loading of other needed patient information (location, demographic, and preferences) to create a
        /// patient for the req/poc grid scheduler.
        /// </summary>
        [OperationContract]
        AppointmentPatient GetPatientForGridScheduler(int patientId);

        /// <summary>
        /// Returns a patient shaped for the explorer view instead of the grid scheduler.
        /// </summary>
        [OperationContract]
        ExplorerPatient GetPatientInfoForExplorer(int patientId);

        /// <summary>
        /// Scoped to one office; the returned patients fill the grid bar.
        /// </summary>
        [OperationContract]
        List<GridBarPatient> GetPatientsWithoutAppointments(int officeId);

        /// <summary>
        /// Scoped to one office; single entries are removed with RemovePendingGridBarAppointment.
        /// </summary>
        [OperationContract]
        List<GridBarPendingAppointment> GetPendingGridBarAppointments(int officeId);

        /// <summary>
        /// Builds a list of regions that have available openings by comparing the passed in parameter with the matching
        /// template region for that day.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Dorvolor.DataTypes.DataModel.GridTemplateRegion> GetProjectedTemplateRegions(AppointmentSearchCriteria criteria, System.DateTime searchDate);

        /// <summary>
        /// chairNumbder stays spelled this way in the contract, so renaming it changes the
        /// parameter name clients see.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.GridTemplateRegionApplied> GetRegionsByChair(int templateId, int chairNumbder);

        /// <summary>
        /// Returns the DataModel form of the template for editing; deepGraph controls how much of
        /// it is loaded.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.DataModel.GridTemplate GetTemplateForEdit(int templateId, bool deepGraph);

        /// <summary>
        /// Retrieves all the template regions that meet the passed in criteria
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Dorvolor.DataTypes.Entities.GridTemplateRegionApplied> GetTemplateRegionsMeetingCriteria(AppointmentSearchCriteria criteria, System.DateTime searchDate);

        /// <summary>
        /// Returns a single appointment for the web portal by its id.
        /// </summary>
        [OperationContract]
        WebPortalAppointment GetWebPortalAppointment(int appointmentId);

        /// <summary>
        /// The date range can include kept appointments when the flag is set.
        /// </summary>
        [OperationContract]
        List<WebPortalAppointment> GetWebPortalAppointments(System.DateTime startDate, System.DateTime endDate, bool retrieveKeptAppointments);

        /// <summary>
        /// Covers a single day.
        /// </summary>
        [OperationContract]
        List<WebPortalGridCell> GetWebPortalGridCells(System.DateTime date);

        /// <summary>
        /// Results are narrowed by the date range and by filterInfo.
        /// </summary>
        [OperationContract]
        List<WebPortalGridChair> GetWebPortalGridChairs(System.DateTime startDate, System.DateTime endDate, WebPortalSchedulerFilter filterInfo);

        /// <summary>
        /// Summarizes template information across the date range.
        /// </summary>
        [OperationContract]
        WebPortalTemplateInfo GetWebPortalTemplateInfo(System.DateTime startDate, System.DateTime endDate);

        /// <summary>
        /// Determines if there are scheduled appointments linked to the following tx row.
        /// </summary>
        [OperationContract]
        bool IsAppointmentScheduledFromTxRow(int txChartRowId);

        /// <summary>
        /// Reports whether any template is applied on the date, so callers can check before placing
        /// one.
        /// </summary>
        [OperationContract]
        bool IsTemplateAppliedOnDate(System.DateTime searchDate);

        /// <summary>
        /// Moves every appointment on the applied template to the given grid bar.
        /// </summary>
        [OperationContract]
        void MoveAppointmentsToGridBar(int appliedTemplateId, int gridBarId);

        /// <summary>
        /// Moves the appointment off the grid and back to the grid bar.
        /// </summary>
        [OperationContract]
        void MoveAppointmentToGridBar(int appointmentId, int gridBarId);

        /// <summary>
        /// Moves an appointment that is already on a grid bar to another grid bar.
        /// </summary>
        [OperationContract]
        void MoveGridBarAppointment(int appointmentId, int newGridBarId);

        /// <summary>
        /// Places the given set of notes onto the appliedTemplate and deletes the previous mapping
        /// </summary>
        [OperationContract]
        void PlaceNotesOnTemplate(int appliedTemplateId, List<int> gridNoteIds);

        /// <summary>
        /// Places templates on the day from the saved schedules; the returned dictionary pairs ids
        /// with ints.
        /// </summary>
        [OperationContract]
        Dictionary<int, int> PlaceScheduledTemplatesOnDay(System.DateTime dateTime);

        /// <summary>
        /// Returns an int id from placing a single template on the given date.
        /// </summary>
        [OperationContract]
        int PlaceTemplateOnDay(int templateId, System.DateTime dateToPlace);

        /// <summary>
        /// Queues a RemoteType.Req_Change for this appointment
        /// </summary>
        [OperationContract]
        void RecordAppointmentChange(int appointmentId);

        /// <summary>
        /// Takes an applied template id, so it removes the template from one day and leaves the
        /// template definition alone.
        /// </summary>
        [OperationContract]
        void RemoveGridTemplate(int appliedTemplateId);

        /// <summary>
        /// Removes a single pending entry, identified by its appointment id.
        /// </summary>
        [OperationContract]
        void RemovePendingGridBarAppointment(int appointmentId);

        /// <summary>
        /// Saves the changes to a GridColumnApplied collection
        /// @Param changedColumns List that will contain only GridColumnApplied that are Dirty
        /// </summary>
        [OperationContract]
        void SaveAppliedGridTemplateColumns(List<Dorvolor.DataTypes.DataModel.GridColumnApplied> changedColumns);

        /// <summary>
        /// Saves a batch of appointments and returns no ids.
        /// </summary>
        [OperationContract]
        void SaveAppointments(List<Appointment> appointments);

        /// <summary>
        /// Obsolete; it takes the Entities type, while the replacement takes the DataModel type.
        /// </summary>
        [System.Obsolete("This is old entity code, use SaveGridTemplateAppliedEntity_Ex")]
        [OperationContract]
        void SaveGridTemplateAppliedEntity(Dorvolor.DataTypes.Entities.GridTemplateApplied gridTemplateApplied);

        /// <summary>
        /// Replacement for SaveGridTemplateAppliedEntity; it uses the DataModel type.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateAppliedEntity_Ex(Dorvolor.DataTypes.DataModel.GridTemplateApplied gridTemplateApplied);

        /// <summary>
        /// Batch save that takes the Entities form of the templates.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateEntities(List<Dorvolor.DataTypes.Entities.GridTemplate> templates);

        /// <summary>
        /// Obsolete; use SaveGridTemplateEntity_Ex with the DataModel type.
        /// </summary>
        [System.Obsolete("This is old entity code, use SaveGridTemplateEntity_Ex")]
        [OperationContract]
        void SaveGridTemplateEntity(Dorvolor.DataTypes.Entities.GridTemplate gridTemplate);

        /// <summary>
        /// Replacement for SaveGridTemplateEntity; it uses the DataModel type.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateEntity_Ex(Dorvolor.DataTypes.DataModel.GridTemplate gridTemplate);

        /// <summary>
        /// Batch save that takes the DataModel form of the templates.
        /// </summary>
        [OperationContract]
        void SaveGridTemplates(List<Dorvolor.DataTypes.DataModel.GridTemplate> templatesToSave);

        /// <summary>
        /// Saves a single structure; DeleteGridTemplateStructureEntity removes one by id.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateStructureEntity(GridTemplateStructure structure);

        /// <summary>
        /// Saves the schedules that PlaceScheduledTemplatesOnDay works from.
        /// </summary>
        [OperationContract]
        void SaveTemplateSchedules(List<GridTemplateSchedule> schedules);

        /// <summary>
        /// Saves changes to an appointment that came from the web portal.
        /// </summary>
        [OperationContract]
        void SaveWebPortalLayerAppointment(WebPortalAppointment originalAppointment);

        /// <summary>
        /// When scheduling an appointment from the grid, this method is used by the client to communcate that a patient needs
        /// to be scheduled from the meat bin or where selected appointment. It doesn't matter which method claled it once it has been selected.
        /// </summary>
        [OperationContract]
        int ScheduleAppointment(ScheduleAppointmentHelper appointment);

        /// <summary>
        /// Searches notes with several search strings at once.
        /// </summary>
        [OperationContract]
        List<AppliedGridTemplateNote> SearchGridNotes(List<string> searchStrings);

        /// <summary>
        /// Takes the same id as DeleteAppliedTemplateRegions.
        /// </summary>
        [OperationContract]
        void UpdateAppliedTemplateRegions(int gridTemplateAppliedId);

        /// <summary>
        /// Takes no arguments, so it updates appointment classifications to match the chair in one
        /// call.
        /// </summary>
        [OperationContract]
        void UpdateAppointmentClassificationsToMatchChair();

        /// <summary>
        /// Replaces the oldRowId with the newRowId when we have done a Alt/Primary Code Change on a treatmentPlanItemPatient
        /// </summary>
        [OperationContract]
        void UpdateAppointmentLinkTxRow(int oldRowId, int newRowId);

        /// <summary>
        /// Updates an existing note; AddNote is used to create new ones.
        /// </summary>
        [OperationContract]
        void UpdateGridNote(GridNote updatedNote);
    
    }
}
