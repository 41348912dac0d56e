namespace Dorvolor.Server.DataLayer {
    using System.ServiceModel;
    using System.Collections.Generic;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Entities;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.DataModel;

    /// <summary>
    /// Notepad entries for patients, patient table records and subgroup responses. The mode
    /// parameter decides which kind of key primaryKey holds.
    /// </summary>
    [ServiceContract]
    public interface INotepad : IBaseDataLayerContract, IBaseServiceContract {
        /// <summary>
        /// Retrieve the patient, patient table, or subgroup notepad entry s
        /// </summary>
        /// <param name="mode">NotepadViewerEditorMode to create the notepad for.</param>
        /// <param name="primaryKey">Patient:PatientId, PatientTable:RecordId, Subgroup:SubgroupResponseId</param>
        /// <returns>Concatenated rich text of notepad entri(es)</returns>
        [OperationContract]
        string GetNotepad(NotepadViewerEditorMode mode, int primaryKey, List<int> hcIds, bool getAll);

        /// <summary>
        /// Save a notepad entry for a patient, patient table, or subgroup response
        /// </summary>
        /// <param name="mode">Type of notepad entry being saved.</param>
        /// <param name="primaryKey">PatientId, SubgroupResponseId, or RecordId.</param>
        /// <param name="rtf">RichText of the notepad entry.</param>
        /// <returns>Id of the new notepad entry.</returns>
        [OperationContract]
        int SaveNotepadEntry(NotepadViewerEditorMode mode, int primaryKey, int historyCategoryId, string rtf);

        /// <summary>
        /// Edit a notepad entry's rtf. Concatenation is the responsibility of the client.
        /// </summary>
        /// <param name="notepadId">PatientNoteID, RecordNoteID, or SubgroupNoteId.</param>
        /// <param name="rtf">New RichText of the notepad entry.</param>
        [OperationContract]
        void EditNotepadEntry(int notepadId, string rtf);

        /// <summary>
        /// Deletes a notepad entry for a patient, patient table, or subgroup response
        /// </summary>
        /// <param name="notepadId">PatientNoteID, RecordNoteID, or SubgroupNoteId.</param>
        [OperationContract]
        void DeleteNotepadEntry(int notepadId);

        /// <summary>
        /// Save subgroup response notepad
        /// </summary>
        [OperationContract]
        void SaveNotepadEntries(NotepadViewerEditorMode mode, int subgroupId, int historyCategoryId, string rtf);
    }
}
