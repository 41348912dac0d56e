#region Using Directives

using System;
using System.Collections.Generic;
using System.ServiceModel;
using AppointmentSearchResult = Dorvolor.DataTypes.DataClasses.AppointmentSearchResult;
using AppliedGridTemplateNote = Dorvolor.DataTypes.DataClasses.AppliedGridTemplateNote;
using GridBarPatient = Dorvolor.DataTypes.DataClasses.GridBarPatient;
using AppointmentPatient= Dorvolor.DataTypes.DataClasses.AppointmentPatient;
using TemplateAppointmentBreakdown= Dorvolor.DataTypes.DataClasses.TemplateAppointmentBreakdown;
using AppointmentSearchCriteria = Dorvolor.DataTypes.DataClasses.AppointmentSearchCriteria;
using GridNote= Dorvolor.DataTypes.DataClasses.GridNote;
using ExplorerClass = Dorvolor.DataTypes.DataClasses.ExplorerClass;
using GridTemplateClassificationItem = Dorvolor.DataTypes.Enumerations.GridTemplateClassificationItem;
using ExplorerProcedure = Dorvolor.DataTypes.DataClasses.ExplorerProcedure;
using ExplorerTreatmentSequenceDetail = Dorvolor.DataTypes.DataClasses.ExplorerTreatmentSequenceDetail;
using GridBar = Dorvolor.DataTypes.DataClasses.GridBar;
using NextAppointmentData = Dorvolor.DataTypes.DataClasses.NextAppointmentData;
using ExplorerPatient = Dorvolor.DataTypes.DataClasses.ExplorerPatient;
using AppliedTemplateClassification = Dorvolor.DataTypes.DataModel.AppliedTemplateClassification;
using ReplaceTemplateHelper = Dorvolor.DataTypes.DataClasses.ReplaceTemplateHelper;
using AppliedTemplateData = Dorvolor.DataTypes.DataClasses.AppliedTemplateData;
using GridBarPendingAppointment = Dorvolor.DataTypes.DataClasses.GridBarPendingAppointment;
using WebPortalAppointment = Dorvolor.DataTypes.DataClasses.WebPortalAppointment;
using WebPortalAppointmentLocation = Dorvolor.DataTypes.DataClasses.WebPortalAppointmentLocation;
using WebPortalAppointmentLocationDetail = Dorvolor.DataTypes.DataClasses.WebPortalAppointmentLocationDetail;
using WebPortalGridCell = Dorvolor.DataTypes.DataClasses.WebPortalGridCell;
using WebPortalGridChair = Dorvolor.DataTypes.DataClasses.WebPortalGridChair;
using WebPortalSchedulerFilter = Dorvolor.DataTypes.DataClasses.WebPortalSchedulerFilter;
using WebPortalTemplateInfo = Dorvolor.DataTypes.DataClasses.WebPortalTemplateInfo;
using GridTemplateApplied = Dorvolor.DataTypes.DataModel.GridTemplateApplied;
using GridTemplateStructure = Dorvolor.DataTypes.Entities.GridTemplateStructure;
using GridTemplate = Dorvolor.DataTypes.Entities.GridTemplate;
using GridTemplateSchedule = Dorvolor.DataTypes.DataModel.GridTemplateSchedule;
using System.Linq;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataClasses;

#endregion

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Provides data access for grid related data.
    /// </summary>
    [ServiceContract]
    public interface IGrid : IBaseBusinessLayerContract {
        /// <summary>
        ///     Adds a new note to database and maintains relation
        /// </summary>
        /// <param name="noteToAdd">Note we are adding</param>
        /// <param name="templateId">Grid Template with notes</param>
        /// <param name="columnId">The valid column in the row we wish to add the note to</param>
        /// <returns>Id of note after it is added</returns>
        [OperationContract]
        Int32 AddNote(GridNote noteToAdd, Int32 templateId, Int32 columnId);

        /// <summary>
        ///     Updates data for appointment change
        /// </summary>
        /// <param name="updatedAppointment">All updated data, starttime, length altered appointment</param>
        [OperationContract]
        void AppointmentUpdated(ScheduleAppointmentHelper updatedAppointment);

        /// <summary>
        /// Returns the grid bar appointment that has the needsappointmentid
        /// </summary>
        /// <param name="patientId"></param>
        /// <returns>The patient needs appointment record or null</returns>
        [OperationContract]
        GridBarPatient CheckIfPatientIsInNeedsAppointment(Int32 patientId);

        /// <summary>
        /// Returns the grid bar appointment that has the needsappointmentid
        /// </summary>
        /// <param name="appointmentId"></param>
        /// <returns>The patient needs appointment record or null</returns>
        [OperationContract]
        GridBarPatient CheckIfPatientIsInNeedsAppointmentByAppointmentId(Int32 appointmentId);

        /// <summary>
        ///     Creates a new grid bar row
        /// </summary>
        /// <param name="gridBar">Would be needsappointment grid bar</param>
        /// <returns>Id of new grid bar</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        Int32 CreateGridBar(GridBar gridBar);

        /// <summary>
        ///     Creates tiles for patient needing appointment, adds to database
        /// </summary>
        /// <param name="patientId">Id of patient that needs the appointment</param>
        /// <param name="procedureId">Id of procedure we are creating the rxes for</param>
        /// <param name="daysAway">Delay before an appointment should be made</param>
        /// <param name="treatmentChartRowId">The tx row we are scheduling an appointment for</param>
        /// <param name="isChainedToPreviousAppointment">Schedule immediately or after we've completed all previous appointments?</param>
        /// <returns>Id of gridbar containing patient needing appointment</returns>
        [OperationContract]
        Int32 CreateNeedsAppointment(Int32 patientId, Int32 procedureId, Int32 daysAway, Int32 treatmentChartRowId,
                                     Boolean isChainedToPreviousAppointment);

        /// <summary>
        /// Deletes all grid bars without linked appointments
        /// </summary>
        /// <returns>Returns true if one or more bars were deleted</returns>
        [OperationContract]
        bool DeleteEmptyAutoCreatedGridBars();

        /// <summary>
        ///     Removes a grid bar
        /// </summary>
        /// <param name="gridBarId">Grid bar to remove</param>
        [OperationContract]
        void DeleteGridBar(Int32 gridBarId);

        /// <summary>
        /// Deletes a grid template related segment
        /// </summary>
        /// <param name="structureId">Template to remove</param>
        [OperationContract]
        void DeleteGridTemplateStructureEntity(Int32 structureId);

        /// <summary>
        /// Delete all needs appointments by passing tx rowid
        /// </summary>
        /// <param name="txChartRowId">Tx xrow we are tracking appointments for</param>
        /// <returns>List of Ids of tx bars that were deleted</returns>
        [OperationContract]
        List<Int32> DeleteNeedsAppointmentByTxChartRow(Int32 txChartRowId);

        /// <summary>
        ///     Removes a note from the database
        /// </summary>
        /// <param name="noteId">Note to delete</param>
        [OperationContract]
        void DeleteNote(Int32 noteId);

        /// <summary>
        /// Determines if a saved treatment plan procedure requiring an appointment exists for the given patient.
        /// </summary>
        /// <param name="patientId">The patient identifier.</param>
        /// <returns>Returns True if a saved treatment plan procedure requiring an appointment exists for the given patient.</returns>
        [OperationContract]
        bool DoesPatientRequireAnAppointment(int patientId);

        /// <summary>
        /// Returns the active template names as a single string rather than a typed list, so
        /// callers must parse the text they get back. The shape of that text is set by the
        /// implementation, not by this contract.
        /// </summary>
        [OperationContract]
        string GetActiveTemplateNames();


        /// <summary>
        ///     Gets a list of data needed to identify client side template classifications
        /// </summary>
        /// <returns>List of light weight classifications</returns>
        [OperationContract]
        List<AppliedTemplateClassification> GetAppliedTemplateClassifications();

        /// <summary>
        /// Loads applied template data for each date in datesToLoad. Sending several dates in one
        /// list gets them in a single round trip instead of one remote call per day.
        /// </summary>
        [OperationContract]
        List<AppliedTemplateData> GetAppliedTemplateData(List<DateTime> datesToLoad);

        /// <summary>
        /// Gets a list of applied templates by the template id
        /// </summary>
        /// <param name="templateId">Template we are searching for</param>
        /// <param name="startDate">limit search date</param>
        /// <returns>List of all matches, empty if none</returns>
        [OperationContract]
        List<GridTemplateApplied> GetAppliedTemplatesById(int templateId, DateTime startDate);

        /// <summary>
        /// Counts the minutes used in calculating the unused and scheduled minute count per applied template
        /// </summary>
        /// <param name="appliedTemplateId">The applied grid template id</param>
        /// <returns>Container for order counts and total minutes required by all scheduled appointments</returns>
        [OperationContract]
        TemplateAppointmentBreakdown GetAppointmentBreakdown(int appliedTemplateId);

        /// <summary>
        /// Gets a json string containing all the appointment and person data for the day selected
        /// </summary>
        /// <param name="date">Selected day</param>
        /// <param name="retrieveKeptAppointments">The retrieve kept appointments.</param>
        /// <returns>Json text containing days appointments</returns>
        [OperationContract]
        string GetAppointmentData(DateTime date, bool retrieveKeptAppointments);

        /// <summary>
        /// A by-day variant of GetAppointmentData with the same parameters. It also returns text
        /// rather than typed objects, and retrieveKeptAppointments decides whether kept
        /// appointments are included.
        /// </summary>
        [OperationContract]
        string GetAppointmentDataByDay(DateTime date, bool retrieveKeptAppointments);


        /// <summary>
        ///     Gets a list of appointment reminders in the database
        /// </summary>
        /// <param name="includeInactive">Grabbing unused reminders?</param>
        /// <returns>List of reminders</returns>
        [OperationContract]
        List<Reminder> GetAppointmentReminders(bool includeInactive);

        /// <summary>
        /// Get appointments related to the passed applied template id.
        /// </summary>
        /// <param name="appliedTemplateId">The applied template id.</param>
        /// <returns>All appointments related to the passed applied template id.</returns>
        [OperationContract]
        List<Appointment> GetAppointments(int appliedTemplateId);

        /// <summary>
        ///     Gets a list of matching appointments for the passed dates
        /// </summary>
        /// <param name="dates">Dates we need appointments for</param>
        /// <param name="filter">a list of determinators used to decide which appointments to return</param>
        /// <returns>All appointments for the passed dates</returns>
        [OperationContract]
        List<Appointment> GetAppointmentsForGridListView(List<DateTime> dates, GridFilter filter);

        /// <summary>
        /// Returns the classes shown in the explorer panel. It takes no office or patient argument,
        /// so any narrowing of the list happens on the server.
        /// </summary>
        [OperationContract]
        List<ExplorerClass> GetClassesForExplorer();

        /// <summary>
        /// Gets the complete grid template entity using a templateId none -1 will grab
        /// an already existing template from the database, which is retrieved with update
        /// fetch logic (all related data gets retrieved). Is the ONLY call on the grid,
        /// that retrieves data using the new entity code.
        ///
        /// If gridtemplateId == -1 then a new default  grid template is returned with
        /// the current office id from the logged in user
        /// </summary>
        /// <param name="templateAppliedId">The id of the template to retrieve or -1 for default</param>
        /// <param name="deepGraph">Does this child need to retrieve sub-children?</param>
        /// <returns>Complete grid template entity from persistence service</returns>
        [OperationContract]
        GridTemplateApplied GetCompleteAppliedTemplateEntityById(Int32 templateAppliedId, bool deepGraph);

        /// <summary>
        /// Gets all grid data and reservation data given the date specified
        /// </summary>
        /// <param name="date">The day we are retrieving data for</param>
        /// <param name="retrieveKeptAppointments">if true will also retrieve kept appointments</param>
        /// <returns>Json text contain all data needed to display grid</returns>
        [OperationContract]
        string GetCompleteGridData(DateTime date, bool retrieveKeptAppointments);

        /// <summary>
        /// Gets the complete template entity.
        /// Called When a order is changing templates from the schedule or template screens
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <param name="deepGraph">does this entity have additional child elements</param>
        /// <returns>Complete entity from Persistence Service</returns>
        [OperationContract]
        GridTemplate GetCompleteTemplateEntityById(Int32 templateId, bool deepGraph);

        /// <summary>
        /// Gets a partial rxtile info/ stuff needed to print a tile
        /// </summary>
        /// <param name="needsAppointmentId"></param>
        /// <returns>The appointment data we need to print a rx tile</returns>
        [OperationContract]
        GridBarAppointment GetGridBarAppointment(Int32 needsAppointmentId);

        /// <summary>
        /// Gets a count of all appointments in a grid bar
        /// </summary>
        /// <param name="gridBarId">The grid bar to count appointments for</param>
        /// <returns></returns>
        [OperationContract]
        int GetGridBarAppointmentCount(Int32 gridBarId);

        /// <summary>
        /// Returns the grid bars for one office. ReferencePreservingDataContractFormat keeps shared
        /// object references through serialization, so a bar graph that holds cycles or shared
        /// children arrives intact. Without it, repeated references would be duplicated, or cycles
        /// would fail to serialize.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<GridBar> GetGridBars(Int32 officeId);


        /// <summary>
        ///     Gets the grid chairs.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>list of Grid Templates applied for view</returns>
        [OperationContract]
        List<GridColumnApplied> GetGridChairs(DateTime date);

        /// <summary>
        /// Field data needed to display grid
        /// </summary>
        /// <returns>Json Text containing requested data</returns>
        [OperationContract]
        string GetGridDropDownData();

        /// <summary>
        ///     Gets the grid notes.
        /// </summary>
        /// <param name="appliedTemplateId">The applied template id.</param>
        /// <returns>a list of grid notes for this applied template</returns>
        [OperationContract]
        List<GridNote> GetGridNotes(int appliedTemplateId);

        /// <summary>
        /// Gets the complete grid template entities.
        /// </summary>
        /// <returns>returns all complete grid template entities for the current office</returns>
        [OperationContract]
        List<GridTemplate> GetGridTemplateEntities();


        /// <summary>
        /// Gets the grid template entities.
        /// </summary>
        /// <returns>returns collection of new grid template entities for the current office id</returns>
        [OperationContract]
        List<DataTypes.DataModel.GridTemplate> GetGridTemplates();


        /// <summary>
        /// Gets the grid template schedule.
        /// </summary>
        /// <returns>a list of all scheduled grid templates for current office</returns>
        [OperationContract]
        [Obsolete("Replaced by GetGridTemplateSchedules")]
        string GetGridTemplateSchedule();

        /// <summary>
        /// Typed replacement for the obsolete string-returning GetGridTemplateSchedule. New callers
        /// should use this one.
        /// </summary>
        [OperationContract]
        List<GridTemplateSchedule> GetGridTemplateSchedules();


        /// <summary>
        /// Loads all the template structure entities for this office.
        /// This may contain more templates than the list above
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<GridTemplateStructure> GetGridTemplateStructureEntities();

        /// <summary>
        /// Gets the matrix data.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>the json text for the days matrix</returns>
        [OperationContract]
        string GetMatrixData(DateTime date);
        /// <summary>
        /// Gets the maximum time available to reschedule an appointment
        /// </summary>
        /// <param name="appointmentId">The appointment id</param>
        /// <returns>The max time in minutes available to give the rescheduled appointment</returns>
        [OperationContract]
        int GetMaximumAppointmentLength(int appointmentId);
        /// <summary>
        /// Returns next-appointment data for a single patient, looked up by patient id.
        /// </summary>
        [OperationContract]
        NextAppointmentData GetNextAppointmentData(int patientId);

        /// <summary>
        /// Gets the patient for grid scheduler.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>AppointmentPatient info for this patient</returns>
        [OperationContract]
        AppointmentPatient GetPatientForGridScheduler(Int32 patientId);


        /// <summary>
        /// Gets the patient info for explorer.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>Partial info on a patient</returns>
        [OperationContract]
        ExplorerPatient GetPatientInfoForExplorer(Int32 patientId);


        /// <summary>
        /// Gets the patients needing appointments.
        /// </summary>
        /// <param name="officeId">The office id.</param>
        /// <returns>List of patients needing an appointment</returns>
        [OperationContract]
        List<GridBarPatient> GetPatientsWithoutAppointments(Int32 officeId);

        /// <summary>
        /// Returns the grid bar appointments still pending for an office.
        /// RemovePendingGridBarAppointment takes items out of this same set.
        /// </summary>
        [OperationContract]
        List<GridBarPendingAppointment> GetPendingGridBarAppointments(Int32 officeId);


        /// <summary>
        /// Returns the procedures for the explorer, with no filter argument.
        /// </summary>
        [OperationContract]
        List<ExplorerProcedure> GetProceduresForExplorer();

        /// <summary>
        /// Get RecallRemiders from the database.
        /// </summary>
        /// <param name="includeInactive">Include unused reminders.</param>
        /// <returns>A list of recall reminders.</returns>
        [OperationContract]
        List<RecallReminder> GetRecallReminders(bool includeInactive);

        /// <summary>
        /// Gets the template for edit.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <param name="deepGraph">The deep graph.</param>
        /// <returns>A complete template for edit in grid toolbar</returns>
        [OperationContract]
        DataTypes.DataModel.GridTemplate GetTemplateForEdit(Int32 templateId, bool deepGraph);

        /// <summary>
        /// Grabs data related to the selected patient
        /// </summary>
        /// <param name="patientId">patient to get Data for</param>
        /// <returns>Loose container for all patient tx data</returns>
        [OperationContract]
        List<ExplorerTreatmentSequenceDetail> GetTreatmentSequenceForExplorer(Int32 patientId);

        /// <summary>
        /// Gets the web portal appointment location detail.
        /// </summary>
        /// <param name="targetLocation">The target location.</param>
        /// <returns></returns>
        [OperationContract]
        WebPortalAppointmentLocationDetail GetWebPortalAppointmentLocationDetail(
            WebPortalAppointmentLocation targetLocation);

        /// <summary>
        /// Returns web portal appointments between startDate and endDate. retrieveKeptAppointments
        /// carries the same meaning as in the grid data calls.
        /// </summary>
        [OperationContract]
        List<WebPortalAppointment> GetWebPortalAppointments(DateTime startDate, DateTime endDate, bool retrieveKeptAppointments);

        /// <summary>
        ///     Gets all data needed for Web portal scheduler
        /// </summary>
        /// <param name="date">date requested</param>
        /// <returns>A collection of grid cells for web portal to render</returns>
        [OperationContract]
        List<WebPortalGridCell> GetWebPortalGridCells(DateTime date);

        /// <summary>
        /// Returns the chairs the web portal shows for a date range, narrowed by filterInfo. The
        /// same filter type is passed to UpdateWebPortalAppointmentLocation, and
        /// webPortalChairIndex there refers to a position in this chair set.
        /// </summary>
        [OperationContract]
        List<WebPortalGridChair> GetWebPortalGridChairs(DateTime startDate, DateTime endDate, WebPortalSchedulerFilter filterInfo);

        /// <summary>
        /// Returns template info for the web portal over the given date range.
        /// </summary>
        [OperationContract]
        WebPortalTemplateInfo GetWebPortalTemplateInfo(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Determines whether [is appointment location valid] [the specified appointment].
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <returns>
        ///   <c>true</c> if [is appointment location valid] [the specified appointment]; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        bool IsAppointmentLocationValid(WebPortalAppointment appointment);

        /// <summary>
        /// Reports whether an appointment has been scheduled from the given treatment chart row.
        /// </summary>
        [OperationContract]
        bool IsAppointmentScheduledFromTxRow(int txChartRowId);

        /// <summary>
        /// Moves all grid bar appointments for an applied template to the passed gridbar id
        /// </summary>
        /// <param name="appliedTemplateId">Applied template to move appointments from</param>
        /// <param name="gridBarId">grid bar to move appointments to</param>
        [OperationContract]
        void MoveAppointmentsToGridBar(int appliedTemplateId, int gridBarId);

        /// <summary>
        /// Moves a grid bar appointment to a different grid bar
        /// </summary>
        /// <param name="appointmentId">Id of appointment being moved</param>
        /// <param name="gridBarId">Id of gridbar to move appointment to</param>
        [OperationContract]
        void MoveAppointmentToGridBar(int appointmentId, int gridBarId);

        /// <summary>
        /// Grabs all the appointments from one grid bar, places them into a new template, and removes old template
        /// </summary>
        /// <param name="gridbarId">Id of a grid bar that is sitting unscheduled</param>
        /// <param name="templateId">Id of unapplied template that we</param>
        /// <returns></returns>
        [OperationContract]
        Int32 MoveEntireGridBarToAppliedTemplate(Int32 gridbarId, Int32 templateId);

        /// <summary>
        /// Moves an appointment from one grid bar to another grid bar
        /// </summary>
        /// <param name="appointmentId">Id of appointment we are moving</param>
        /// <param name="newGridBarId">Id of the bar we are moving it to</param>
        [OperationContract]
        void MoveGridBarAppointment(Int32 appointmentId, Int32 newGridBarId);

        /// <summary>
        /// Places the scheduled templates on the given day. It returns an integer-to-integer map,
        /// which links each template placed to the record it created.
        /// </summary>
        [OperationContract]
        Dictionary<Int32, Int32> PlaceScheduledTemplatesOnDay(DateTime dateTime);

        /// <summary>
        /// Places one template on a date and returns an integer id for the placement.
        /// </summary>
        [OperationContract]
        Int32 PlaceTemplateOnDay(Int32 templateId, DateTime dateToPlace);

        /// <summary>
        /// Changes the classification of an applied grid template. The parameter name tempateId is
        /// spelled as it is in the contract. Renaming it would change the WCF message part name,
        /// which breaks clients built against the old name.
        /// </summary>
        [OperationContract]
        void ReclassifyAppliedGridTemplate(Int32 tempateId, GridTemplateClassificationItem itemToClassify);

        /// <summary>
        /// Records a change to the given appointment. It takes only the id, so whatever gets
        /// recorded is read on the server side.
        /// </summary>
        [OperationContract]
        void RecordAppointmentChange(Int32 appointmentId);

        /// <summary>
        /// Removes one appointment from the pending grid bar set returned by
        /// GetPendingGridBarAppointments.
        /// </summary>
        [OperationContract]
        void RemovePendingGridBarAppointment(Int32 appointmentId);

        /// <summary>
        /// Moves the reserved barrs to the new template and removes the old template
        /// </summary>
        /// <param name="helper">Helper class containing all ids to uncreated new template and id of old template</param>
        /// <param name="gridBarId">The gridbar Id</param>
        [OperationContract]
        void ReplaceGridTemplate(ReplaceTemplateHelper helper, int gridBarId);

        /// <summary>
        ///     Saves or updates reminders to the database
        /// </summary>
        /// <param name="reminders">List of reminders to save</param>
        [OperationContract]
        void SaveAppointmentReminders(List<Reminder> reminders);

        /// <summary>
        ///     Saves a group of appointments to the database.
        /// </summary>
        /// <param name="appointments">The appointments.</param>
        [OperationContract]
        void SaveAppointments(List<Appointment> appointments);

        /// <summary>
        ///     Saves a Grid Template Applied to the database
        /// </summary>
        /// <param name="gridTemplateApplied">We are either saving a new template a previously saved template</param>
        [OperationContract]
        [Obsolete("This is old entity code, use SaveGridTemplateAppliedEntity_Ex")]
        void SaveGridTemplateAppliedEntity(DataTypes.Entities.GridTemplateApplied gridTemplateApplied);
        /// <summary>
        /// DataModel counterpart of the obsolete SaveGridTemplateAppliedEntity. The obsolete
        /// attribute there points callers to this method.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateAppliedEntity_Ex(DataTypes.DataModel.GridTemplateApplied gridTemplateApplied);

        /// <summary>
        /// Saves a group of templates
        /// </summary>
        /// <param name="templates">List of grid templates we need to save</param>
        [OperationContract]
        void SaveGridTemplateEntities(List<GridTemplate> templates);

        /// <summary>
        /// Saves a complete grid template entity to the database
        /// </summary>
        /// <param name="gridTemplate">New or updated grid template</param>
        [Obsolete("This is old entity code, use SaveGridTemplateEntity_Ex")]
        [OperationContract]
        void SaveGridTemplateEntity(GridTemplate gridTemplate);

        /// <summary>
        /// DataModel counterpart of the obsolete SaveGridTemplateEntity. The obsolete attribute
        /// there points callers to this method.
        /// </summary>
        [OperationContract]
        void SaveGridTemplateEntity_Ex(DataTypes.DataModel.GridTemplate gridTemplate);

        /// <summary>
        /// Saves a batch of DataModel grid templates in one call, the same type that
        /// SaveGridTemplateEntity_Ex saves one at a time.
        /// </summary>
        [OperationContract]
        void SaveGridTemplates(List<DataTypes.DataModel.GridTemplate> templatesToSave);


        /// <summary>
        /// Saves a grid template structure entity.
        /// </summary>
        /// <param name="structure">The grid template structure</param>
        [OperationContract]
        void SaveGridTemplateStructureEntity(GridTemplateStructure structure);

        /// <summary>
        /// Saves template schedules of the same type returned by GetGridTemplateSchedules.
        /// </summary>
        [OperationContract]
        void SaveTemplateSchedules(List<GridTemplateSchedule> schedules);

        /// <summary>
        /// Schedules an appointment from the helper and returns an integer id. AppointmentUpdated
        /// takes the same helper type for changes to an existing appointment.
        /// </summary>
        [OperationContract]
        int ScheduleAppointment(ScheduleAppointmentHelper appointment);

        /// <summary>
        /// Searches for available appointments.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="searchDate">The search date.</param>
        /// <returns>Available appointments for scheduling from the matrix or standard scheduler</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<AppointmentSearchResult> SearchForAvailableAppointments(
            AppointmentSearchCriteria criteria, DateTime searchDate);

        /// <summary>
        ///     Search all grid notes
        /// </summary>
        /// <param name="searchStrings">limiter</param>
        /// <returns>returns a list of notes with and previous and post text</returns>
        [OperationContract]
        List<AppliedGridTemplateNote> SearchGridNotes(List<string> searchStrings);

        /// <summary>
        /// Moves appointment links from treatment chart row oldRowId to newRowId.
        /// </summary>
        [OperationContract]
        void UpdateAppointmentLinkTxRow(int oldRowId, int newRowId);

        /// <summary>
        /// Updates a grid note
        /// </summary>
        /// <param name="updatedNote">The updated note</param>
        [OperationContract]
        void UpdateGridNote(GridNote updatedNote);


        /// <summary>
        /// Updates the web portal appointment.  Primarily used to record email and sms acknowledgement flags.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        [OperationContract]
        void UpdateWebPortalAppointment(WebPortalAppointment appointment);

        /// <summary>
        /// Updates the web portal appointment location.
        /// </summary>
        /// <param name="appointmentId">The appointment id.</param>
        /// <param name="newDateTime">The new date time.</param>
        /// <param name="webPortalChairIndex">Index of the web portal chair.</param>
        /// <param name="filterInfo">The filter info.</param>
        /// <returns>A bool indicating the success of the change.</returns>
        [OperationContract]
        bool UpdateWebPortalAppointmentLocation(int appointmentId, DateTime newDateTime, int webPortalChairIndex, WebPortalSchedulerFilter filterInfo);
    }
}
