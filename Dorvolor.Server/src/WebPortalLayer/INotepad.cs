/*
 * Declares the WCF contract for notepad entries: one read that returns the matching entries as a
 * single string, and calls to create, edit and delete entries. Create returns an int, while edit
 * and delete take an int notepad id.
 */
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface INotepad {

        [OperationContract]
        string GetNotepad(NotepadViewerEditorMode mode, int primaryKey, List<int> hcIds, bool getAll);

        [OperationContract]
        int SaveNotepadEntry(NotepadViewerEditorMode mode, int primaryKey, int historyCategoryId, string rtf);

        [OperationContract]
        void EditNotepadEntry(int notepadId, string rtf);

        [OperationContract]
        void DeleteNotepadEntry(int notepadId);
    }
}
