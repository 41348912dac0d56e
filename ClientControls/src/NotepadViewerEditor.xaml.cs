/*
 * A WPF user control that shows the notes attached to one entity, lets the user add, edit and
 * delete them locally, and sends the pending changes to the server on Save. Notes arrive as
 * compressed XML, either fetched asynchronously by LoadNotepads or handed in through
 * SetNotepadData. Both paths decompress and parse the XML into NotepadDetail objects and replace
 * NotepadDetails, which rebuilds a filtered view sorted by entry date. The commands only record
 * changes in three pending lists and set IsChanged; Save replays them to the server as adds, then
 * edits, then deletes. Access is gated by the current security model, and the category filter
 * follows per-Mode user settings.
 */
namespace Dorvolor.Client.Controls.ClientControls {
    using Globals = Dorvolor.Client.Globals;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Xml.Linq;
    using Dorvolor.Client.Settings;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.Helpers;
    using Dorvolor.Client;
    using Dorvolor.Server.PresentationLayer;

    public partial class NotepadViewerEditor : UserControl {

        /// <summary>
        /// Set by add, edit and delete; cleared by Save and Cancel. Loading new data does not clear
        /// it.
        /// </summary>
        private bool _isChanged;

        /// <summary>
        /// Captured when an entry's context menu opens and reset to null when the menu opens
        /// outside editing mode; the delete and edit handlers act on these captured values rather
        /// than on the current selection.
        /// </summary>
        private NotepadDetail _notepadDetailWhenContextMenuOpening;
        private OurRichTextBox _ourRichTextBoxWhenContextMenuOpening;
        /// <summary>
        /// Each pending add is stored with the PrimaryKey in effect when it was added, so Save
        /// writes it to that entity even if the key has since changed. CreateNotepadDetails also
        /// uses the key to pick which pending adds to show.
        /// </summary>
        private List<Tuple<Int32, NotepadDetail>> _addedNotepads = new List<Tuple<Int32, NotepadDetail>>();
        /// <summary>
        /// Only entries that already have a server id (noId above 0) are placed here.
        /// </summary>
        private List<NotepadDetail> _deletedNotepads = new List<NotepadDetail>();
        private List<NotepadDetail> _editedNotepads = new List<NotepadDetail>();
        /// <summary>
        /// Default view of the current NotepadDetails collection; null until the first collection
        /// is assigned, which is why the checkbox handlers test it.
        /// </summary>
        private ICollectionView _viewNotepadList;

        /// <summary>
        /// Anything short of FullAccess disables the editor grid and the edit link. NoAccess
        /// additionally hides the whole control content. A missing security model gets both
        /// restrictions.
        /// </summary>
        public NotepadViewerEditor() {
            this.InitializeComponent();

            if (Globals.SecurityModel == null || Globals.SecurityModel.PatientNotepad != DataTypes.Enumerations.EdgeSecurityMode.FullAccess) {
                this.grdEditor.IsEnabled = false;
                this.linkEdit.IsEnabled = false;
            }

            if (Globals.SecurityModel == null || Globals.SecurityModel.PatientNotepad == DataTypes.Enumerations.EdgeSecurityMode.NoAccess) {
                this.grdMain.Visibility = Visibility.Hidden;
            }
        }

        #region Addd..

            public bool IsChanged {
                get { return _isChanged; }
            }

            /// <summary>
            /// Plain text of the new-entry box, with formatting stripped; the stored note itself
            /// uses the box's RTF.
            /// </summary>
            public string NotepadText {
            get {
                return new TextRange(this.rtfNew.Document.ContentStart, this.rtfNew.Document.ContentEnd).Text;
            }
            }

            /// <summary>
            /// View filter, called once per item on every refresh. Example: with DisplayAll off, a
            /// note whose hcId is 5 passes only if category 5 is in the mode's list and its
            /// IsDisplayed is true; a category missing from the list hides the note. An unknown
            /// Mode hides every note.
            /// </summary>
            public bool FilterNotepadCategories(object item) {
                bool isDisplayAll;
                ObservableCollection<HistoryCategory> notepads;
                switch (this.Mode) {
                    case NotepadViewerEditorMode.OfficeContact:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.Patient:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.ReferralOther:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.Insurance:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.Professional:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.Employer:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilter;
                        break;
                    case NotepadViewerEditorMode.Operator:
                        isDisplayAll = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilterDisplayAll;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilter;
                        break;
                    default:
                        return false;
                }

                if (isDisplayAll)
                    return true;

                NotepadDetail tmpDetail = item as NotepadDetail;
                HistoryCategory hcat = notepads.FirstOrDefault(w => w.Id == tmpDetail.hcId);
                if (hcat != null && hcat.IsDisplayed) {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Raised when the asynchronous fetch returns, before the result is checked for errors,
            /// so it also fires on failure and before NotepadDetails is replaced.
            /// </summary>
            public event EventHandler<EventArgs> DataLoaded;

            /// <summary>
            /// Discards all pending adds, edits and deletes before fetching. Key and mode are
            /// copied into locals so the request uses the values at call time. The reply is handled
            /// by OnGetNotepadReturned on this control's dispatcher.
            /// </summary>
            public void LoadNotepads() {
                _addedNotepads.Clear();
                _editedNotepads.Clear();
                _deletedNotepads.Clear();

                int pfid = this.PrimaryKey;
                NotepadViewerEditorMode mode = this.Mode;

                CommManager<INotepad>.InvokeAsync<String>(
                    "Notepad",
                    client => client.GetNotepad(mode, pfid, new List<int>(), true),
                    OnGetNotepadReturned,
                    this.Dispatcher
                );
        }

            /// <summary>
            /// Sends pending changes synchronously, in the order adds, edits, deletes. Each list is
            /// cleared only after its own loop finishes. If a call throws, the remaining lists,
            /// IsChanged and Editing are left as they were.
            /// </summary>
            public void Save() {
                foreach (Tuple<Int32, NotepadDetail> addedNotepad in _addedNotepads) {
                    int hcid = addedNotepad.Item2.hcId;
                    NotepadViewerEditorMode mode = this.Mode;
                    int primarykey = addedNotepad.Item1;
                    String rtf = addedNotepad.Item2.noDescr;

                    int id = CommManager<INotepad>.Invoke(
                        "Notepad",
                        client => client.SaveNotepadEntry(mode, primarykey, hcid, rtf)
                        );

                    // The server id replaces the -1 placeholder. A later delete of this entry then
                    // goes to DeleteNotepadEntry, and an edit recorded for it in the same session
                    // is sent by the edit loop below.
                    addedNotepad.Item2.noId = id;
                }
                _addedNotepads.Clear();

                foreach (NotepadDetail em in _editedNotepads) {
                    int noid = em.noId;
                    // Entries still without a server id are skipped.
                    if (noid > 0) {
                        String rtf = em.noDescr;
                        CommManager<INotepad>.Invoke(
                            "Notepad",
                            client => client.EditNotepadEntry(noid, rtf)
                            );
                    }
            }
                _editedNotepads.Clear();

                foreach (NotepadDetail delem in _deletedNotepads) {
                    int noid = delem.noId;
                    CommManager<INotepad>.Invoke(
                        "Notepad",
                        client => client.DeleteNotepadEntry(noid)
                        );
            }
                _deletedNotepads.Clear();

                _isChanged = false;

                // With AlwaysEditing set, the control stays in editing mode after saving.
                if (!this.AlwaysEditing)
                    this.Editing = false;
        }

            /// <summary>
            /// Assumes ContentLeft is a UIElement.
            /// </summary>
            public void SetDualContentLeftVisibility(bool isVisible) {
                (this.dualContent.ContentLeft as UIElement).Visibility = (isVisible) ? Visibility.Visible : Visibility.Collapsed;
            }

            /// <summary>
            /// Fills the control from data already fetched elsewhere, with no server call; pending
            /// changes are discarded first, as in LoadNotepads.
            /// </summary>
            public void SetNotepadData(int primaryKey, string compressedNotepadData) {
                _addedNotepads.Clear();
                _editedNotepads.Clear();
                _deletedNotepads.Clear();
                this.CreateNotepadDetails(Compression.Decompress(compressedNotepadData));

            }

            /// <summary>
            /// Only the edit link is disabled; the IsReadOnly property and Editing are not changed.
            /// </summary>
            public void SetReadOnly() {
                this.linkEdit.IsEnabled = false;
            }

        #endregion

        #region Virtuals
            /// <summary>
            /// Beyond FullAccess, adding needs a selected category, non-empty text in the new-entry
            /// box and a loaded NotepadDetails collection to add into.
            /// </summary>
            protected virtual bool CanAddNotepadEntryCommandExecute(CanExecuteRoutedEventArgs args) {
                if (Globals.SecurityModel == null || Globals.SecurityModel.PatientNotepad != DataTypes.Enumerations.EdgeSecurityMode.FullAccess)
                    return false;

                return (this.cmbNotepadCategories.SelectedIndex != -1 && this.rtfNew.PlainText.Length > 0 && this.NotepadDetails != null);
            }

            protected virtual bool CanDeleteNotepadEntryCommandExecute(CanExecuteRoutedEventArgs args) {
                if (Globals.SecurityModel == null || Globals.SecurityModel.PatientNotepad != DataTypes.Enumerations.EdgeSecurityMode.FullAccess)
                    return false;

                return true;
            }

            protected virtual bool CanEditNotepadEntryCommandExecute(CanExecuteRoutedEventArgs args) {
                if (Globals.SecurityModel == null || Globals.SecurityModel.PatientNotepad != DataTypes.Enumerations.EdgeSecurityMode.FullAccess)
                    return false;

                return true;
            }

            /// <summary>
            /// A key of 0 or less means the entity has no server id yet, so the user is told to
            /// save first and nothing is added.
            /// </summary>
            protected virtual void OnAddNotepadEntryCommandExecute(object target, ExecutedRoutedEventArgs args) {
                if (this.cmbNotepadCategories.SelectedValue == null)
                    return;

                if (this.PrimaryKey <= 0) {
                    OurMessageBox.Show(
                        "Notes can not be added to this Entity until it has been saved and reloaded.",
                        "Entity Must be saved.",
                        Globals.MainApplication.MainWindow
                        );
                    return;
                }

                HistoryCategory hcat = (HistoryCategory)this.cmbNotepadCategories.SelectedValue;
                // noId -1 marks the note as unsaved; delete and Save both rely on ids above 0 to
                // tell saved notes from pending ones.
                NotepadDetail notepadDetail = new NotepadDetail();
                notepadDetail.noDescr = this.rtfNew.TextRTF;
                notepadDetail.noId = -1;
                notepadDetail.hcId = hcat.Id;
                notepadDetail.hcDescr = hcat.Description;
                notepadDetail.opName = Globals.OperatorName;
                notepadDetail.noOpDescrEntryDate = System.DateTime.Now;

                // The note is shown at once, placed by the view's date sort, but only reaches the
                // server on Save.
                this.NotepadDetails.Add(notepadDetail);
                _addedNotepads.Add(new Tuple<int, NotepadDetail>(this.PrimaryKey, notepadDetail));
                _isChanged = true;

                // The new-entry box is cleared so the same text is not added twice.
                TextRange textRange = new TextRange(this.rtfNew.Document.ContentStart, this.rtfNew.Document.ContentEnd);
                textRange.Text = string.Empty;
            }

            protected virtual void OnAlwaysEditingChanged(DependencyPropertyChangedEventArgs e) {
                this.Editing = this.AlwaysEditing;
                this.txtEdit.Visibility = (this.AlwaysEditing) ? Visibility.Collapsed : Visibility.Visible;
            }

            /// <summary>
            /// Acts on the entry captured when its context menu opened, not on the list selection.
            /// </summary>
            protected virtual void OnDeleteNotepadEntryCommandExecute(object target, ExecutedRoutedEventArgs args) {
                if (this._notepadDetailWhenContextMenuOpening == null)
                    return;

                this.NotepadDetails.Remove(this._notepadDetailWhenContextMenuOpening);

                // Entries with no server id are dropped from the pending adds and never sent to
                // DeleteNotepadEntry.
                if (this._notepadDetailWhenContextMenuOpening.noId > 0)
                    _deletedNotepads.Add(this._notepadDetailWhenContextMenuOpening);
                else
                    _addedNotepads.RemoveAll(t => t.Item2 == this._notepadDetailWhenContextMenuOpening);

                // The refresh re-applies the filter and sort after the removal.
                _isChanged = true;
                this._viewNotepadList.Refresh();
            }

            /// <summary>
            /// Outside AlwaysEditing, the main grid takes the folder background and the list goes
            /// transparent while editing. Leaving editing mode restores the default brushes in
            /// every case.
            /// </summary>
            protected virtual void OnEditingChanged(DependencyPropertyChangedEventArgs e) {
                if (this.Editing) {
                    if (!this.AlwaysEditing) {
                        this.grdMain.Background = this.FindResource("PatFolderBackgroundBrush") as Brush;
                        this.lstNotepad.Background = Brushes.Transparent;
                    }
                    this.grdEditor.Visibility = Visibility.Visible;
                    this.grdViewer.Visibility = Visibility.Collapsed;
                }
                else {
                    this.grdMain.Background = Brushes.Transparent;
                    this.lstNotepad.Background = this.FindResource("ControlBackgroundBrush") as Brush;
                    this.grdEditor.Visibility = Visibility.Collapsed;
                    this.grdViewer.Visibility = Visibility.Visible;
                }
            }

            /// <summary>
            /// Records the captured entry as edited and unlocks its rich text box with spell check.
            /// OurRichTextBox_LostFocus locks the box again when focus leaves it.
            /// </summary>
            protected virtual void OnEditNotepadEntryCommandExecute(object target, ExecutedRoutedEventArgs args) {
                if (this._ourRichTextBoxWhenContextMenuOpening == null)
                    return;

                this._editedNotepads.Add(this._notepadDetailWhenContextMenuOpening);
                this._ourRichTextBoxWhenContextMenuOpening.IsReadOnly = false;
                this._ourRichTextBoxWhenContextMenuOpening.SpellCheck.IsEnabled = true;
                this._isChanged = true;
                this._ourRichTextBoxWhenContextMenuOpening.Focus();
                // Moving the caret to the end of the document lets typing continue after the
                // existing text.
                this._ourRichTextBoxWhenContextMenuOpening.CaretPosition = this._ourRichTextBoxWhenContextMenuOpening.Document.ContentEnd;
            }

            protected virtual void OnModeChanged(DependencyPropertyChangedEventArgs e) {
            }

            /// <summary>
            /// Every replacement of NotepadDetails rebuilds the category bindings for the current
            /// Mode. It then takes the new collection's default view, attaches the filter, sorts by
            /// entry date with the newest first, and shows that view.
            /// </summary>
            protected virtual void OnNotepadDetailsChanged(DependencyPropertyChangedEventArgs e) {
                this.SetupBindings();

                this._viewNotepadList = CollectionViewSource.GetDefaultView(this.NotepadDetails);
                this._viewNotepadList.Filter = FilterNotepadCategories;
                this._viewNotepadList.SortDescriptions.Add(new SortDescription("noOpDescrEntryDate", ListSortDirection.Descending));
                this.lstNotepad.ItemsSource = this._viewNotepadList;
            }

            /// <summary>
            /// A positive key triggers a load only when AutoLoadData is true; a key of 0 or less
            /// empties the list without touching NotepadDetails.
            /// </summary>
            protected virtual void OnPrimaryKeyChanged(DependencyPropertyChangedEventArgs e) {
                if (this.AutoLoadData && this.PrimaryKey > 0)
                    this.LoadNotepads();

                if (this.PrimaryKey <= 0)
                    this.lstNotepad.ItemsSource = null;
            }

            protected virtual void OnSelectedOurRichTextBoxChanged(DependencyPropertyChangedEventArgs e) {
            }

            /// <summary>
            /// Passes a new EventArgs rather than EventArgs.Empty.
            /// </summary>
            protected void RaiseDataLoaded() {
                if (DataLoaded != null)
                    DataLoaded(this, new EventArgs());
            }


        #endregion

        #region Events..

            /// <summary>
            /// The filter reads the DisplayAll setting each time it runs, so the view must be
            /// refreshed after the checkbox changes that setting through its two-way binding.
            /// </summary>
            private void chkDisplayAll_Click(object sender, RoutedEventArgs e) {
                if (this._viewNotepadList != null)
                    this._viewNotepadList.Refresh();
            }

            /// <summary>
            /// Toggling a category's IsDisplayed does not re-filter by itself, so the view is
            /// refreshed here.
            /// </summary>
            private void chkIsDisplayed_Click(object sender, RoutedEventArgs e) {
                if (this._viewNotepadList != null)
                    this._viewNotepadList.Refresh();
            }

            /// <summary>
            /// Expects a NewDataSet root holding Notepad elements with noid, noDescr,
            /// noOpDescrEntryDate, hcid, hcDescr and opName children. A missing child or an
            /// unparsable number or date throws.
            /// </summary>
            private void CreateNotepadDetails(string returnedData) {
                XDocument xdoc = XDocument.Parse(returnedData);
                List<NotepadDetail> notepads = xdoc.Element("NewDataSet")
                    .Descendants("Notepad")
                    .Select(n =>
                        new NotepadDetail() {
                            noId = Convert.ToInt32(n.Element("noid").Value),
                            noDescr = n.Element("noDescr").Value,
                            noOpDescrEntryDate = Convert.ToDateTime(n.Element("noOpDescrEntryDate").Value),
                            hcId = Convert.ToInt32(n.Element("hcid").Value),
                            hcDescr = n.Element("hcDescr").Value,
                            opName = n.Element("opName").Value
                        }
                    ).ToList();

                // Pending adds for the current key are appended to the fetched notes. Both callers
                // clear the pending list before this runs.
                foreach (Tuple<Int32, NotepadDetail> tup in _addedNotepads) {
                    if (tup.Item1 == this.PrimaryKey)
                        notepads.Add(tup.Item2);
                }

                // Assigning a new collection fires OnNotepadDetailsChanged, which rebuilds the
                // view.
                this.NotepadDetails = new ObservableCollection<NotepadDetail>(notepads);
            }

            private void ExisitingNotepad_GotFocus(object sender, RoutedEventArgs e) {
                // The check requires the exact OurRichTextBox type, so subclasses are ignored.
                if (sender == null || sender.GetType() != typeof(Dorvolor.Client.Controls.ClientControls.OurRichTextBox))
                    return;

                this.SelectedOurRichTextBox = sender as OurRichTextBox;
            }

            /// <summary>
            /// Discards local changes: editing ends even when AlwaysEditing is set, the new-entry
            /// text is cleared, and a reload from the server drops all pending adds, edits and
            /// deletes.
            /// </summary>
            private void linkCancel_Click(object sender, RoutedEventArgs e) {
                this._isChanged = false;
                this.Editing = false;
                TextRange tr = new TextRange(rtfNew.Document.ContentStart, rtfNew.Document.ContentEnd);
                tr.Text = string.Empty;
                this.LoadNotepads();
            }

            private void linkEdit_Click(object sender, RoutedEventArgs e) {
                this.Editing = true;
            }

            /// <summary>
            /// Entries can only be deleted or edited from the context menu while Editing is on.
            /// Outside editing, or without a bound NotepadDetail, both captured fields are nulled,
            /// so the commands return early.
            /// </summary>
            private void NotepadEntryContextMenu_Opening(object sender, ContextMenuEventArgs e) {
                Dorvolor.Client.Controls.ClientControls.OurRichTextBox senderRtb = sender as Dorvolor.Client.Controls.ClientControls.OurRichTextBox;
                if (senderRtb == null || senderRtb.DataContext == null || !this.Editing) {
                    this._notepadDetailWhenContextMenuOpening = null;
                    this._ourRichTextBoxWhenContextMenuOpening = null;
                    return;
                }

                this._ourRichTextBoxWhenContextMenuOpening = senderRtb;
                this._notepadDetailWhenContextMenuOpening = senderRtb.DataContext as NotepadDetail;

                // Opens the menu directly once the entry has been captured.
                senderRtb.ContextMenu.IsOpen = true;
            }

            /// <summary>
            /// Errors go to the exception manager and leave the current notes in place; on success
            /// the compressed payload replaces them.
            /// </summary>
            private void OnGetNotepadReturned(object sender, AsyncInvokeEventArgs<String> returnArgs) {
                this.RaiseDataLoaded();

                if (returnArgs.ErrorOccurred) {
                    Exception ex = returnArgs.InvokeException;
                    ExceptionManager.HandleClientException(ex, true, true);
                    return;
                }

                this.CreateNotepadDetails(Compression.Decompress(returnArgs.Value));
            }

            /// <summary>
            /// Relocks the entry unlocked by the edit command once it loses focus; the entry stays
            /// in the pending edited list.
            /// </summary>
            private void OurRichTextBox_LostFocus(object sender, RoutedEventArgs e) {
                if (this._ourRichTextBoxWhenContextMenuOpening != null && !this._ourRichTextBoxWhenContextMenuOpening.IsReadOnly) {
                    this._ourRichTextBoxWhenContextMenuOpening.IsReadOnly = true;
                    this._ourRichTextBoxWhenContextMenuOpening.SpellCheck.IsEnabled = false;
                }
            }

            private void rtfNew_GotFocus(object sender, RoutedEventArgs e) {
                this.SelectedOurRichTextBox = this.rtfNew;
            }

        #endregion

        #region Privates..

            /// <summary>
            /// Binds the category list and the category combo box to the same settings collection
            /// for the current Mode, and binds the DisplayAll checkbox two-way to that mode's flag
            /// by property name. An unknown Mode leaves the existing bindings as they are.
            /// </summary>
            private void SetupBindings() {
                ObservableCollection<HistoryCategory> filterNotepads;
                ObservableCollection<HistoryCategory> notepads;
                string isDisplayAllPropertyName;
                switch (this.Mode) {
                    case NotepadViewerEditorMode.OfficeContact:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilter;
                        isDisplayAllPropertyName = "OfficeContactNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.Patient:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilter;
                        isDisplayAllPropertyName = "PatientNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.ReferralOther:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilter;
                        isDisplayAllPropertyName = "ReferralOtherNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.Insurance:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilter;
                        isDisplayAllPropertyName = "InsuranceNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.Professional:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilter;
                        isDisplayAllPropertyName = "ProfessionalNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.Employer:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilter;
                        isDisplayAllPropertyName = "EmployerNotepadFilterDisplayAll";
                        break;
                    case NotepadViewerEditorMode.Operator:
                        filterNotepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilter;
                        notepads = Dorvolor.Client.Settings.DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilter;
                        isDisplayAllPropertyName = "OperatorNotepadFilterDisplayAll";
                        break;
                    default:
                        return;
                }

                this.lstNotepadCategories.ItemsSource = filterNotepads;
                this.cmbNotepadCategories.ItemsSource = notepads;

                // Binding by name means the property string must match a member of
                // NotepadFiltersSettings; a mismatch does not fail to compile.
                Binding b = new Binding(isDisplayAllPropertyName) { Source = DorvolorMain.Default.NotepadFiltersSettings, Mode = BindingMode.TwoWay };
                this.chkDisplayAll.SetBinding(CheckBox.IsCheckedProperty, b);
            }

        #endregion
    }
}
