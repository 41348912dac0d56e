using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer
{
  /// <summary>
  /// Represents the signature of the <see cref="Notepad" /> class.
  /// </summary>
  [ServiceContract]
  public interface INotepad : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>
    /// Gets the notepad.
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="primaryKey">The primary key.</param>
    /// <param name="hcIds">The hc ids.</param>
    /// <param name="getAll">if set to <c>true</c> [get all].</param>
    /// <returns>The XML containing the notepad info.</returns>
    [OperationContract]
    string GetNotepad(NotepadViewerEditorMode mode, int primaryKey, List<int> hcIds, bool getAll);

    /// <summary>
    /// Saves the notepad entry.
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="primaryKey">The primary key.</param>
    /// <param name="historyCategoryId">The history category id.</param>
    /// <param name="rtf">The RTF.</param>
    /// <returns>The notepad id.</returns>
    [OperationContract]
    int SaveNotepadEntry(NotepadViewerEditorMode mode, int primaryKey, int historyCategoryId, string rtf);

    /// <summary>
    /// Edits the notepad entry.
    /// </summary>
    /// <param name="notepadId">The notepad id.</param>
    /// <param name="rtf">The RTF.</param>
    [OperationContract]
    void EditNotepadEntry(int notepadId, string rtf);

    /// <summary>
    /// Deletes the notepad entry.
    /// </summary>
    /// <param name="notepadId">The notepad id.</param>
    [OperationContract]
    void DeleteNotepadEntry(int notepadId);

    /// <summary>
    /// Saves the notepad entries.
    /// </summary>
    /// <param name="mode">The mode.</param>
    /// <param name="subgroupId">The subgroup id.</param>
    /// <param name="historyCategoryId">The history category id.</param>
    /// <param name="rtf">The RTF.</param>
    [OperationContract]
    void SaveNotepadEntries(NotepadViewerEditorMode mode, int subgroupId, int historyCategoryId, string rtf);
  }
}
