/*
 * Defines the WCF notepad operations: reading notepad text for a mode, a key and a set of history
 * category ids, saving, editing and deleting single entries, and saving one text under a subgroup.
 * Entry text crosses the wire as an rtf string, and an existing entry is addressed by notepadId.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface INotepad : IBaseBusinessLayerContract {
        [OperationContract]
        string GetNotepad(NotepadViewerEditorMode mode, int primaryKey, List<int> hcIds, bool getAll);

        [OperationContract]
        int SaveNotepadEntry(NotepadViewerEditorMode mode, int primaryKey, int historyCategoryId, string rtf);

        [OperationContract]
        void EditNotepadEntry(int notepadId, string rtf);

        [OperationContract]
        void DeleteNotepadEntry(int notepadId);

        [OperationContract]
        void SaveNotepadEntries(NotepadViewerEditorMode mode, int subgroupId, int historyCategoryId, string rtf);
    }
}
