/*
 * Connects the client to Word through COM interop and keeps the link between a Word document and
 * its server-side merge or queue record in named document variables. Merge and queue documents are
 * fetched from the server, written to temporary files, opened in Word and stamped with those
 * variables. The before-save and before-print handlers read the variables back: saving uploads the
 * file bytes and cancels Word's own save, and printing cuts the document into per-record PDF
 * ranges along its bookmarks and uploads them as correspondence history. The remaining helpers
 * convert documents or ranges to PDF or HTML, create and save documents, pick the printer, and run
 * the registered save and print callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using System.Windows;
using System.IO;
using System.Data;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;
using System.Windows.Threading;
using Dorvolor.DataTypes.Enumerations;
using System.Reflection;
using Dorvolor.Client.Settings;

namespace Dorvolor.Client.Managers
{
    public partial class WordManager
    {
        #region Properties and member variables
        #region Public
        /// <summary>
        /// Set only by the constructor; it stays false when the Word executable cannot be found or
        /// its version cannot be read.
        /// </summary>
        public bool IsVersionValid { get; set; }
        /// <summary>
        /// Built from the static _tempPath, which is initialized before any instance field, so this
        /// path always ends in an Images subfolder with a trailing backslash; the constructor makes
        /// sure the folder exists.
        /// </summary>
        public string TempImagesPath = _tempPath + @"Images\";
        #endregion
        #region Private
        /// <summary>
        /// Read under _wordApplicationLock in HasOpenDocuments, where a null value means no Word
        /// instance is held.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application _wordApplication;
        /// <summary>
        /// Callbacks run by the before-save handler for merge documents, in the order they were
        /// added; the Append and Remove methods below keep at most one copy of each delegate.
        /// </summary>
        private List<WordEventDelegate> _mergeSaveDelegates = new List<WordEventDelegate>();
        /// <summary>
        /// Callbacks run by the before-save handler for queue documents, after the queue document
        /// has been uploaded.
        /// </summary>
        private List<WordEventDelegate> _queueSaveDelegates = new List<WordEventDelegate>();
        /// <summary>
        /// Callbacks run by OnDocumentPrinted for merged output, after its correspondence history
        /// has been uploaded.
        /// </summary>
        private List<WordEventDelegate> _mergePrintDelegates = new List<WordEventDelegate>();
        /// <summary>
        /// Callbacks run by OnDocumentPrinted for queue documents, after their correspondence
        /// history has been uploaded.
        /// </summary>
        private List<WordEventDelegate> _queuePrintDelegates = new List<WordEventDelegate>();
        /// <summary>
        /// True while PrintWordDocument is printing, so that the before-print handler does not
        /// record the same print a second time.
        /// </summary>
        private bool _isCompletingPrintMergeItem = false;
        /// <summary>
        /// Captured when the instance is constructed, so it is the dispatcher of the constructing
        /// thread; AddToCorrespondenceHistory runs uploads through it.
        /// </summary>
        private Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;
        /// <summary>
        /// Guards reads of _wordApplication in HasOpenDocuments.
        /// </summary>
        private readonly object _wordApplicationLock = new object();

        #endregion
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Prepares the image folder, then reads the installed Word executable's major file version
        /// to set IsVersionValid.
        /// </summary>
        public WordManager()
        {
            // CreateDirectory also creates the missing parent folder under the system temp path.
            if (!Directory.Exists(TempImagesPath)) {
                Directory.CreateDirectory(TempImagesPath);
            }

            // Any failure during the lookup (a missing default value, an unreadable file, a
            // non-numeric version) is swallowed, leaving IsVersionValid false.
            try {
                // The per-user App Paths entry is checked first, and the machine-wide entry only
                // when the user has none.
                var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\winword.exe", false);
                if (key == null) {
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\App Paths\winword.exe", false);
                }
                // With no registry entry the constructor ends here and IsVersionValid keeps its
                // default of false.
                if (key == null) {
                    return;
                }
                // The key's default value holds the full path of the executable, whose file
                // version is then read.
                var fullName = key.GetValue(string.Empty).ToString();
                var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fullName);
                var fileVersion = versionInfo.FileVersion;
                // Only the part before the first dot is used: "16.0.4266.1001" gives "16", and a
                // version string with no dot is used as it stands.
                var index = fileVersion.IndexOf(".");
                string majorString;
                if (index == -1) {
                    majorString = fileVersion;
                } else {
                    majorString = fileVersion.Substring(0, index);
                }
                var majorVersion = Convert.ToInt32(majorString);
                // For example, a major version of 16 sets true and 11 sets false.
                IsVersionValid = majorVersion >= 12;
            }
            catch {
            }
        }
        #endregion
        
        #region Private Methods
        #region Event Handlers
        /// <summary>
        /// Handles Word's before-print event for any document; a print is recorded through
        /// OnDocumentPrinted unless PrintWordDocument is already doing so.
        /// </summary>
        private void WordApplication_DocumentBeforePrint(Document document, ref bool cancel)
        {
            // PrintWordDocument sets this flag around PrintOut and calls OnDocumentPrinted itself,
            // so returning here keeps a print from being recorded twice.
            if (_isCompletingPrintMergeItem) {
                return;
            }
            var mergeType = GetMergeType(document);
            // The setting is read by invoking onto the dispatcher that owns DorvolorMain.Default,
            // and the call blocks until it returns.
            var disableCaptureOnMergeQueueEdits = (bool)DorvolorMain.Default.Dispatcher.Invoke(new Func<bool>(() => DorvolorMain.Default.DisableCaptureOnMergeQueueEdits));
            // The print is recorded when the merge type is Unknown or the setting is off;
            // GetMergeType returns None for a document with no MergeType variable, so such a
            // document is recorded only when the setting is off.
            if (mergeType == MergeType.Unknown || !disableCaptureOnMergeQueueEdits) {
                OnDocumentPrinted(document);
            }
        }
        /// <summary>
        /// Handles Word's before-save event: merge and queue documents are uploaded to the server
        /// and their registered callbacks are run; other documents save normally.
        /// </summary>
        private void WordApplication_DocumentBeforeSave(Microsoft.Office.Interop.Word.Document document, ref bool isSaveAs, ref bool cancel)
        {
            // Save As is passed through to Word unchanged, even for merge and queue documents.
            if (isSaveAs) {
                return;
            }
            var type = GetWordDocumentType(document);
            // Merge and queue documents are saved here, and Word's own save of them is cancelled.
            if (type == WordDocumentType.MergeDocument) {
                // The file is written to disk first because GetMergeDocumentFromWordDocument reads
                // the bytes to upload from document.FullName, so an unsaved edit would otherwise
                // be missing from the upload.
                document.Save();
                SaveMergeDocument(document);
                foreach (var handler in _mergeSaveDelegates) {
                    handler(document);
                }
                // Setting cancel stops Word from saving a second time after the explicit Save
                // above.
                cancel = true;
            } else if (type == WordDocumentType.QueueDocument) {
                document.Save();
                SaveQueueDocument(document);
                foreach (var handler in _queueSaveDelegates) {
                    handler(document);
                }
                cancel = true;
            }
        }
        #endregion

        #region Document Variables
        /// <summary>
        /// Writes a value into the named document variable, updating an existing variable or adding
        /// a new one; the value is stored as its ToString text, so enums are stored by name and
        /// bools as "True" or "False".
        /// </summary>
        private void SetDocumentVariable(Document document, string variableName, object value)
        {
            // Names are matched with an exact, case-sensitive comparison over every variable in
            // the document.
            foreach (Variable variable in document.Variables) {
                if (variable.Name == variableName) {
                    variable.Value = value.ToString();
                    // Marking the document as saved keeps the variable change alone from counting
                    // as an unsaved edit, so Word does not ask to save a document that only had
                    // its variables stamped.
                    document.Saved = true;
                    return;
                }
            }
                    
            // The interop Add call takes the value by reference as an object, so the string is
            // boxed into a local first.
            object valueString = value.ToString();
            document.Variables.Add(variableName, ref valueString);
            document.Saved = true;
        }
        /// <summary>
        /// Returns the value of the first variable whose name matches exactly, or null when none
        /// does; every typed getter below maps that null to its own default.
        /// </summary>
        private string GetDocumentVariable(Document document, string variableName)
        {
            foreach (Variable variable in document.Variables) {
                if (variable.Name == variableName) {
                    return variable.Value;
                }
            }
            return null;
        }
        public void OutputDocumentVariables(Document document)
        {
            foreach (Variable variable in document.Variables) {
            }
        }
        /// <summary>
        /// Returns -1 when the DocumentId variable is missing.
        /// </summary>
        public int GetDocumentId(Document document)
        {
            var value = GetDocumentVariable(document, "DocumentId");
            if (value == null) { return -1; }
            // Convert.ToInt32 throws FormatException when the stored text is not a number.
            return Convert.ToInt32(value);
        }
        public int GetOutputTableId(Document document)
        {
            var value = GetDocumentVariable(document, "OutputTableId");
            if (value == null) { return 0;}
            return Convert.ToInt32(value);
        }
        public int GetEmailTableId(Document document)
        {
            //Added tableId.  Default to output table if 0 or not included
            var value = GetDocumentVariable(document, "EmailTableId");
            if (value == null)
            {
                //backward compatibility
                return GetOutputTableId(document);
            }
            // For example, EmailTableId "0" with OutputTableId "7" gives 7, and EmailTableId "12"
            // gives 12.
            var emailTableId = Convert.ToInt32(value);

            //newer docs will have this 0 - old docs didn't have it at all, return the output table in either case
            return emailTableId == 0 ? GetOutputTableId(document) : emailTableId;
        }
        public int GetHistoryCategoryId(Document document)
        {
            var value = GetDocumentVariable(document, "HistoryCategoryId");
            if (value == null) { return 0; }
            return Convert.ToInt32(value);
        }
        public int GetPrinterTypeId(Document document)
        {
            var value = GetDocumentVariable(document, "PrinterTypeId");
            if (value == null) { return 0; }
            return Convert.ToInt32(value);
        }
        public string GetDocumentName(Document document)
        {
            return GetDocumentVariable(document, "DocumentName");
        }
        /// <summary>
        /// Unlike the other numeric getters, this one uses TryParse, so both a missing value and
        /// unparsable text such as "12x" give -1 without throwing.
        /// </summary>
        public int GetQueueId(Document document)
        {
            var value = GetDocumentVariable(document, "QueueId");
            var queueId = -1;
            if (value != null && int.TryParse(value, out queueId)) {
                return queueId;
            }
            return -1;
        }
        public int GetRecordCount(Document document)
        {
            var value = GetDocumentVariable(document, "RecordCount");
            if (value == null) { return 0; }
            return Convert.ToInt32(value);
        }
        /// <summary>
        /// Convert.ToBoolean accepts the "True" or "False" text that SetIsEnvelope writes, and
        /// throws on other text.
        /// </summary>
        public bool GetIsEnvelope(Document document)
        {
            var value = GetDocumentVariable(document, "IsEnvelope");
            if (value == null) { return false; }
            return Convert.ToBoolean(value);
        }
        /// <summary>
        /// A document with no WordDocumentType variable is treated as NonDorvolor, which the save
        /// and print handlers ignore.
        /// </summary>
        public WordDocumentType GetWordDocumentType(Document document)
        {
            // A missing variable gives Unknown; the stored text is the enum name written by
            // SetWordDocumentType.
            var value = GetDocumentVariable(document, "WordDocumentType");
            if (value == null) { return WordDocumentType.Unknown; }
            // Enum.Parse throws ArgumentException when the stored text names no member of the
            // enum.
            return (WordDocumentType)Enum.Parse(typeof(WordDocumentType), value);
        }
        /// <summary>
        /// A missing MergeType variable gives None, which GetCorrespondenceFromWordDocument treats
        /// as not recordable.
        /// </summary>
        public MergeType GetMergeType(Document document)
        {
            var value = GetDocumentVariable(document, "MergeType");
            if (value == null) { return MergeType.None; }
            return (MergeType)Enum.Parse(typeof(MergeType), value);
        }
        public MergeIncludeType GetMergeIncludeType(Document document)
        {
            var value = GetDocumentVariable(document, "MergeIncludeType");
            // A missing include type defaults to EnvelopeAndLetter, not to the enum's first value, Unknown.
            if (value == null) { return MergeIncludeType.EnvelopeAndLetter; }
            return (MergeIncludeType)Enum.Parse(typeof(MergeIncludeType), value);
        }
        /// <summary>
        /// Each setter writes one named variable through SetDocumentVariable, which also marks the
        /// document as saved.
        /// </summary>
        public void SetDocumentId(Document document, int id)
        {
            SetDocumentVariable(document, "DocumentId", id);
        }
        public void SetOutputTableId(Document document, int id)
        {
            SetDocumentVariable(document, "OutputTableId", id);
        }
        public void SetEmailTableId(Document document, int id)
        {
            SetDocumentVariable(document, "EmailTableId", id);
        }
        public void SetHistoryCategoryId(Document document, int id)
        {
            SetDocumentVariable(document, "HistoryCategoryId", id);
        }
        public void SetPrinterTypeId(Document document, int id)
        {
            SetDocumentVariable(document, "PrinterTypeId", id);
        }
        public void SetDocumentName(Document document, string name)
        {
            SetDocumentVariable(document, "DocumentName", name);
        }
        public void SetQueueId(Document document, int id)
        {
            SetDocumentVariable(document, "QueueId", id);
        }
        public void SetRecordCount(Document document, int recordCount)
        {
            SetDocumentVariable(document, "RecordCount", recordCount);
        }
        public void SetIsEnvelope(Document document, bool isEnvelope)
        {
            SetDocumentVariable(document, "IsEnvelope", isEnvelope);
        }
        public void SetWordDocumentType(Document document, WordDocumentType type)
        {
            SetDocumentVariable(document, "WordDocumentType", type);
        }
        public void SetMergeType(Document document, MergeType type)
        {
            SetDocumentVariable(document, "MergeType", type);
        }
        public void SetMergeIncludeType(Document document, MergeIncludeType mergeIncludeType)
        {
            SetDocumentVariable(document, "MergeIncludeType", mergeIncludeType);
        }
        #endregion
        #region Save Document
        //It is hideous to have these be nearly the same functions, but one
        //is for Merge, the other is for Queue.  Eventually they might diverge
        //so before someone refactors this down into one function that takes an enum to decide on pathways
        //let's insure that we are really not going to diverge in Edge eventually
        private void SaveMergeDocument(Document document)
        {
            // Builds a MergeDocument from the document variables and the saved file bytes and
            // sends it to the MailMerge service.
            var mergeDocument = GetMergeDocumentFromWordDocument(document);
            var value = CommManager<Server.PresentationLayer.IMailMerge>.Invoke("MailMerge", client => client.SaveMergeDocument(mergeDocument));
            // The value the service returns is written back as the DocumentId, so the next save of
            // this document carries it.
            SetDocumentId(document, value);
        }
        private void SaveQueueDocument(Document document)
        {
            // Same as SaveMergeDocument but for a queue document; the service's result is not
            // written back into the document.
            var queueDocument = GetQueueDocumentFromWordDocument(document);
            CommManager<Server.PresentationLayer.IMailMerge>.Invoke("MailMerge", client => client.SaveQueueDocument(queueDocument));
        }
        #endregion

        #region Bookmarks
        /// <summary>
        /// Bookmarks each record's part of a merged document, naming every bookmark
        /// "Record{recordId}Patient{patientId}", so that GetCorrespondenceFromWordDocument can
        /// later cut the document into one PDF per record.
        /// </summary>
        public void AddIdBookmarks(Document document, DataTable dataTable, bool isDirectoryMerge)
        {
            // A document with fewer than two sections is left without bookmarks.
            if (document.Sections.Count < 2) { return; }

            var recordIds = GetRecordIds(dataTable, isDirectoryMerge);
            var _missing = System.Reflection.Missing.Value;
            // More records than sections minus one means several records share a section, each
            // record filling one cell of that section's table.
            if (recordIds.Count > document.Sections.Count - 1) {
                //multiple rtfs - 1 section + 1 table per record
                if (document.Sections[1].Range.Tables.Count == 1) {
                    var table = document.Sections[1].Range.Tables[1];
                    //tables with a section - 1 table and no other sections per record
                    var tableCount = 0;
                    var sectionCount = 1;
                    for (int i = 0; i < recordIds.Count; i++) {
                        // Cells are numbered across each row: with a table of 3 columns and 2
                        // rows, records 0 to 5 map to cells (1,1), (1,2), (1,3), (2,1), (2,2),
                        // (2,3).
                        var row = (tableCount / table.Columns.Count) + 1;
                        // When the computed row passes the row count, the walk moves on to the
                        // table in the next section and starts again at row 1, column 1.
                        if (row > table.Rows.Count) {
                            //create a new table
                            sectionCount++;
                            // With the 3-by-2 example, record 6 computes row 3, so it moves to
                            // section 2's table and lands at cell (1,1); the column is then
                            // computed from the new table's column count.
                            table = document.Sections[sectionCount].Range.Tables[1];
                            tableCount = 0;
                            row = 1;
                        }
                        var col = (tableCount % table.Columns.Count) + 1;
                        var cell = table.Cell(row, col);
                        object start = cell.Range.Start;
                        // The end is moved back one character so that the bookmark ends before the
                        // cell's end-of-cell mark.
                        object end = cell.Range.End - 1;
                        object range = document.Range(ref start, ref end);
                        var recordId = recordIds[i].Item1;
                        var patientId = recordIds[i].Item2;
                        // A null patient id concatenates as empty text, so record 5 without a
                        // patient gives "Record5Patient".
                        var bmName = "Record" + recordId + "Patient" + patientId;
                        var duplicate = 1;
                        // A repeated record and patient pair gets a "B" and a counter appended, as
                        // in "Record5Patient9B2" and then "Record5Patient9B3".
                        while (document.Bookmarks.Exists(bmName)) {
                            duplicate++;
                            bmName = "Record" + recordId + "Patient" + patientId + "B" + duplicate;
                        }
                        document.Bookmarks.Add(bmName, ref range);
                        tableCount++;
                    }
                } else {
                    // Reached when the first section holds no table or more than one table.
                    throw new Exception("Unknown merge document format - unable to create bookmarks.");
                }
                
            } else {
                //1 section per record
                var sectionsPerRecord = (document.Sections.Count - 1) / recordIds.Count;
                // Sections are split evenly by integer division of all sections but one over the
                // record count: 7 sections and 3 records give 2 per record, so records cover
                // sections 1-2, 3-4 and 5-6, and section 7 is left out. With no records the count
                // is zero and the division throws DivideByZeroException.
                for (int i = 0; i < recordIds.Count; i++) {
                    object start = document.Sections[(i * sectionsPerRecord) + 1].Range.Start;
                    // The range runs from the start of the record's first section to one character
                    // before the end of its last section.
                    object end = document.Sections[((i + 1) * sectionsPerRecord)].Range.End - 1;
                    object range = document.Range(ref start, ref end);
                    var recordId = recordIds[i].Item1;
                    var patientId = recordIds[i].Item2;
                    var bmName = "Record" + recordId + "Patient" + patientId;
                    var duplicate = 1;
                    while (document.Bookmarks.Exists(bmName)) {
                        duplicate++;
                        bmName = "Record" + recordId + "Patient" + patientId + "B" + duplicate;
                    }
                    document.Bookmarks.Add(bmName, ref range);
                }
            }
            
        }
        /// <summary>
        /// Reads a record id from each row, with a patient id when a "paid" column exists; with
        /// isDistinct set, only the first row seen for each record id is kept, together with its
        /// patient id.
        /// </summary>
        public List<Tuple<int, int?>> GetRecordIds(DataTable dataTable, bool isDistinct)
        {
            var list = new List<Tuple<int, int?>>();
            foreach(DataRow row in dataTable.Rows)
            {
                // The casts require these columns to hold int values, or InvalidCastException is
                // thrown.
                int recordId = (int)row["RecordId"];
                int? patientId = null;
                if (dataTable.Columns.Contains("paid")) {
                    patientId = (int)row["paid"];
                }
                // Find returns null when no earlier tuple has this record id, so each record id is
                // added once when isDistinct is set; the search is linear over the list for every
                // row.
                if (!isDistinct || list.Find(ri => ri.Item1 == recordId) == null) {
                    list.Add(new Tuple<int, int?>(recordId, patientId));
                }
            }
            return list;
        }
        /// <summary>
        /// Parses the record id out of a bookmark name, or returns -1 when the name does not start
        /// with "Record" or has no "Patient".
        /// </summary>
        public int GetRecordIdFromBookmark(string bookmarkName)
        {
            var index = bookmarkName.IndexOf("Patient");
            if (!bookmarkName.StartsWith("Record") || index == -1) {
                return -1;
            }
            // 6 is the length of "Record": for "Record42Patient7B2", "Patient" starts at index 8,
            // so Substring(6, 2) gives "42".
            return Convert.ToInt32(bookmarkName.Substring(6, index - 6));
        }
        /// <summary>
        /// Parses the patient id out of a bookmark name written by AddIdBookmarks, dropping any "B"
        /// duplicate suffix; returns null for a name that does not follow that pattern or has
        /// nothing after "Patient".
        /// </summary>
        public int? GetPatientIdFromBookmark(string bookmarkName)
        {
            var index = bookmarkName.IndexOf("Patient");
            if (!bookmarkName.StartsWith("Record") || index == -1) {
                return null;
            }
            int? patientId;
            // 7 is the length of "Patient": "Record42Patient7B2" leaves "7B2", which gives 7,
            // while "Record5Patient" has nothing after it and gives null.
            if (index + 7 < bookmarkName.Length) {
                var substring = bookmarkName.Substring(index + 7);
                index = substring.IndexOf("B");
                if (index == -1) {
                    patientId = Convert.ToInt32(substring);
                } else {
                    patientId = Convert.ToInt32(substring.Substring(0, index));
                }
            } else {
                patientId = null;
            }
            return patientId;
        }
        #endregion
        #region History
        /// <summary>
        /// Builds one Correspondence per record bookmark, each carrying the PDF bytes of that
        /// record's part of the document; returns null when the document has no merge type.
        /// </summary>
        private List<Correspondence> GetCorrespondenceFromWordDocument(Document document)
        {
            var list = new List<Correspondence>();
            var correspondence  = new Correspondence();
            correspondence.DocumentId = GetDocumentId(document);
            correspondence.QueueId = GetQueueId(document);
            correspondence.Name = GetDocumentName(document);
            correspondence.MergeType = GetMergeType(document);
            // A None merge type, which is also the result when the variable is missing, stops here
            // before any bookmark or PDF work.
            if (correspondence.MergeType == MergeType.None) { return null;}
            correspondence.MergeIncludeType = GetMergeIncludeType(document);
            correspondence.OutputTableId = GetOutputTableId(document);
            correspondence.HistoryCategory = new HistoryCategory { Id = GetHistoryCategoryId(document), Type = Dorvolor.DataTypes.Enumerations.HistoryCategoryType.CorrespondenceHistory };
            var bookMarks = new List<Bookmark>();
            foreach (Bookmark bookMark in document.Bookmarks) {
                bookMarks.Add(bookMark);
            }
            // Sorting by start position makes each bookmark's neighbour the next piece of content
            // in reading order.
            bookMarks = bookMarks.OrderBy(bm => bm.Start).ToList();
            var bookMarkRanges = new Dictionary<string, Range>();
            for (int i = 0; i < bookMarks.Count; i++) {
                var bm = bookMarks[i];
                Bookmark nextBm = null;
                if (i + 1 < bookMarks.Count) {
                    nextBm = bookMarks[i + 1];
                }
                // Each bookmark's range is extended to reach the content that follows it, up to
                // one character before the next bookmark.
                var end = -1;
                if (nextBm == null) {
                    // The last bookmark is extended to the end of whichever story range contains
                    // its start.
                    foreach (Range storyRange in document.StoryRanges) {
                        if (bm.Range.Start >= storyRange.Start && bm.Range.Start <= storyRange.End) {
                            end = storyRange.End;
                            break;
                        }
                    }
                } else {
                    end = nextBm.Range.Start - 1;
                }
                // A bookmark that already reaches or passes the computed end keeps its own range.
                if (bm.Range.End < end) {
                    object start = bm.Range.Start;
                    object endObject = end;
                    Range range = document.Range(ref start, ref endObject);
                    bookMarkRanges.Add(bm.Name, range);
                } else {
                    bookMarkRanges.Add(bm.Name, bm.Range);
                }
            }
            foreach (var kvp in bookMarkRanges) {
                // Each record gets its own copy, so the list entries do not share one object;
                // fields that differ between records are overwritten on every copy.
                correspondence = correspondence.Clone();
                var recordId = GetRecordIdFromBookmark(kvp.Key);
                // Bookmarks whose names do not follow the Record...Patient pattern are skipped.
                if (recordId != -1) {
                    var patientId = GetPatientIdFromBookmark(kvp.Key);
                    correspondence.RecordId = recordId;
                    correspondence.PatientId = patientId;
                    // The range is exported to a temporary PDF by ConvertRangeToPdf and its bytes
                    // are read back into the correspondence.
                    correspondence.DocumentBytes = ConvertRangeToPdf(document, kvp.Value, null).ReadFromFile();
                    correspondence.FileType = ".pdf";
                    list.Add(correspondence);
                }
            }
            return list;
        }

        /// <summary>
        /// Stamps an opened merge document with the identity and settings of its MergeDocument; the
        /// OutputTable, EmailTable, HistoryCategory and PrinterType members must be non-null.
        /// </summary>
        public void SetDocumentVariables(Document wordDocument, MergeDocument mergeDocument, WordDocumentType documentType, MergeType mergeType, MergeIncludeType mergeIncludeType, int recordCount)
        {
            SetDocumentId(wordDocument, mergeDocument.Id);
            SetDocumentName(wordDocument, mergeDocument.Name);
            SetOutputTableId(wordDocument, mergeDocument.OutputTable.Id);
            //Added email output table as DocumentVariable
            SetEmailTableId(wordDocument, mergeDocument.EmailTable.Id);

            SetHistoryCategoryId(wordDocument, mergeDocument.HistoryCategory.Id);
            SetPrinterTypeId(wordDocument, mergeDocument.PrinterType.Id);
            SetIsEnvelope(wordDocument, mergeDocument.PrinterType.IsEnvelope);
            SetMergeType(wordDocument, mergeType);
            SetMergeIncludeType(wordDocument, mergeIncludeType);
            SetRecordCount(wordDocument, recordCount);
            // The type is written last, so it is present only when every variable before it has
            // been written without error.
            SetWordDocumentType(wordDocument, documentType);
        }
        /// <summary>
        /// Stamps an opened queue document from its QueueDocument and the embedded MergeDocument,
        /// adding the queue id and taking the record count from the queue.
        /// </summary>
        public void SetDocumentVariables(Document wordDocument, QueueDocument queueDocument, WordDocumentType documentType)
        {
            SetDocumentId(wordDocument, queueDocument.MergeDocument.Id);
            SetDocumentName(wordDocument, queueDocument.MergeDocument.Name);
            SetOutputTableId(wordDocument, queueDocument.MergeDocument.OutputTable.Id);
            //Added email output table as DocumentVariable
            SetEmailTableId(wordDocument, queueDocument.MergeDocument.EmailTable.Id);

            SetHistoryCategoryId(wordDocument, queueDocument.MergeDocument.HistoryCategory.Id);
            SetPrinterTypeId(wordDocument, queueDocument.MergeDocument.PrinterType.Id);
            SetIsEnvelope(wordDocument, queueDocument.MergeDocument.PrinterType.IsEnvelope);
            SetMergeType(wordDocument, queueDocument.MergeType);
            SetMergeIncludeType(wordDocument, queueDocument.MergeIncludeType);
            SetQueueId(wordDocument, queueDocument.Id);
            SetRecordCount(wordDocument, queueDocument.RecordCount);
            SetWordDocumentType(wordDocument, documentType);
        }
        
        /// <summary>
        /// Rebuilds a MergeDocument from the document variables, as SaveMergeDocument uploads it.
        /// </summary>
        public MergeDocument GetMergeDocumentFromWordDocument(Document document)
        {
            var mergeDocument = new MergeDocument();
            mergeDocument.Id = GetDocumentId(document);
            mergeDocument.Name = GetDocumentName(document);
            mergeDocument.OutputTable = new ReportTable { Id = GetOutputTableId(document) };
            mergeDocument.PrinterType = new PrinterType { Id = GetPrinterTypeId(document), IsEnvelope = GetIsEnvelope(document) };
            mergeDocument.HistoryCategory = new HistoryCategory { Id = GetHistoryCategoryId(document) };
            // The bytes come from the file on disk, not from the open document, so they reflect
            // the last save only.
            mergeDocument.DocumentBytes = document.FullName.ReadFromFile();
            return mergeDocument;
        }
        /// <summary>
        /// Rebuilds a QueueDocument for upload; its id comes from GetQueueId, which gives -1 when
        /// the variable is missing or unparsable.
        /// </summary>
        private QueueDocument GetQueueDocumentFromWordDocument(Document document)
        {
            var queueDocument = new QueueDocument();
            queueDocument.Id = GetQueueId(document);
            queueDocument.MergeDocument = GetMergeDocumentFromWordDocument(document);
            queueDocument.MergeType = GetMergeType(document);
            queueDocument.MergeIncludeType = GetMergeIncludeType(document);
            queueDocument.RecordCount = GetRecordCount(document);
            // The queue and its merge document end up holding the same byte array.
            queueDocument.DocumentBytes = queueDocument.MergeDocument.DocumentBytes;
            return queueDocument;
        }

        /// <summary>
        /// Records a printed or sent document as correspondence history; returns false, with
        /// nothing uploaded, when the document has no merge type.
        /// </summary>
        public bool AddToCorrespondenceHistory(Document document, MergeType mergeType)
        {
            var correspondenceList = GetCorrespondenceFromWordDocument(document);
            if (correspondenceList == null) { return false; }
            foreach (var correspondence in correspondenceList) {
                correspondence.MergeType = mergeType;
            }
            // The upload runs synchronously on the dispatcher captured at construction, so it runs
            // on that thread whichever thread calls this.
            _dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Globals.UploadManager.Upload(correspondenceList)));
            return true;
        }
        #endregion
        #region Envelopes
        /// <summary>
        /// Returns true when reading the document's envelope address succeeds; any exception from
        /// that read counts as no envelope.
        /// </summary>
        public bool HasEnvelope(Document document)
        {
            bool hasEnvelope = false;
            try
            {
                object o = document.Envelope.Address;
                hasEnvelope = true;
            }
            catch
            { }
            return hasEnvelope;
        }
        /// <summary>
        /// Copies page setup from one section to another by reflection over the PageSetup interop
        /// interface.
        /// </summary>
        private void CopyPageSetupProperties(Section fromSection, Section toSection)
        {
            // Only properties that can be both read and written are copied.
            PropertyInfo[] pageSetupProperties = typeof(PageSetup).GetProperties();
            foreach (var pageSetupProperty in pageSetupProperties)
            {
                if (pageSetupProperty.CanRead && pageSetupProperty.CanWrite)
                {
                    try
                    {
                        // A property that Word rejects is skipped, so the remaining properties are
                        // still copied.
                        pageSetupProperty.SetValue(toSection.PageSetup, pageSetupProperty.GetValue(fromSection.PageSetup, null), null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion

        #region Word Application Helpers
        #region Opening a Document
        /// <summary>
        /// Exports each Record...Patient bookmark's range as its own PDF file, named by record id.
        /// </summary>
        public void SplitToPdfTest(Document document)
        {
            object _missing = System.Reflection.Missing.Value;
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                var index = bookmark.Name.IndexOf("Patient");
                if (bookmark.Name.StartsWith("Record") && index != -1)
                {
                    var recordId = Convert.ToInt32(bookmark.Name.Substring(6, index - 6));
                    int? patientId;
                    if (index + 7 < bookmark.Name.Length)
                    {
                        patientId = Convert.ToInt32(bookmark.Name.Substring(index + 7));
                    }
                    else
                    {
                        patientId = null;
                    }
                    var filePath = @"C:\Users\SampleUser\Desktop\merge" + recordId + ".pdf";
                    bookmark.Range.ExportAsFixedFormat(filePath,
                        WdExportFormat.wdExportFormatPDF,
                        true,
                        WdExportOptimizeFor.wdExportOptimizeForOnScreen,
                        false,
                        WdExportItem.wdExportDocumentContent,
                        true,
                        true,
                        WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                        true,
                        true,
                        false,
                        ref _missing);

                }
            }
        }
        /// <summary>
        /// Saves the whole document as a PDF into a new temporary file and returns the file's
        /// bytes.
        /// </summary>
        public byte[] ConvertDocumentToPdfBytes(Document document)
        {
            // GetTempFileName creates an empty file; it is registered for cleanup before Word
            // writes the PDF over it.
            var tempPath = Path.GetTempFileName();
            TempFileManager.TempFileManagerInstance.AddToCleanupList(tempPath);
            object fileName = tempPath;
            object oMissing = System.Reflection.Missing.Value;
            object format = WdSaveFormat.wdFormatPDF;
            object oFalse = false;
            // Only the file name, the PDF format and a false fifth argument are passed; every
            // other optional argument is passed as Missing.
            document.SaveAs(ref fileName, ref format, ref oMissing, ref oMissing,
                                  ref oFalse, ref oMissing, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            return tempPath.ReadFromFile();
        }
        /// <summary>
        /// Exports a range to a PDF file and returns that file's path; the caller reads the bytes,
        /// and the file is registered with TempFileManager for cleanup.
        /// </summary>
        public string ConvertRangeToPdf(Document document, Range range, string filestem)
        {
            string tempPath;
            // With no file stem, a random temporary name with ".pdf" appended is used; otherwise
            // the stem is used inside a new temporary directory.
            if (filestem == null || filestem == "")
            {
                tempPath =  Path.GetTempFileName() + ".pdf";
            }
            else
            {
                tempPath = TempFileManager.CreateTemporaryDirectory(_tempPath) + filestem + ".pdf";
            }
            TempFileManager.TempFileManagerInstance.AddToCleanupList(tempPath);
            
            object _missing = System.Reflection.Missing.Value;
            var bookmarkCount = document.Bookmarks.Count;
            var sectionCount = document.Sections.Count - 1;
            // This is the same test AddIdBookmarks uses to choose the table-cell layout, where
            // several records share one section.
            if (bookmarkCount > sectionCount) {
                //the output is multiple rtfs which means the original range will
                //need to be put into a new document to not include the entire merge
                var newWordDocument = WordApplication.Documents.Add(ref _missing, ref _missing, ref _missing, ref _missing);
                var range2 = newWordDocument.Range(ref _missing, ref _missing);
                // Assigning FormattedText copies the range's content with its formatting into the
                // otherwise empty new document.
                range2.FormattedText = range.FormattedText;
                newWordDocument.ExportAsFixedFormat(tempPath,
                    WdExportFormat.wdExportFormatPDF,
                    false,
                    WdExportOptimizeFor.wdExportOptimizeForOnScreen,
                    WdExportRange.wdExportAllDocument,
                    0,
                    0,
                    WdExportItem.wdExportDocumentContent,
                    false,
                    false,
                    WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                    true,
                    false,
                    false,
                    ref _missing);
                // The helper document is closed without saving once it has been exported.
                CloseWordDocument(newWordDocument);
            } else {
                // In the one-record-per-section layout, the range is selected and only the
                // selection is exported.
                range.Select();
                document.ExportAsFixedFormat(tempPath,
                    WdExportFormat.wdExportFormatPDF,
                    false,
                    WdExportOptimizeFor.wdExportOptimizeForOnScreen,
                    WdExportRange.wdExportSelection,
                    0,
                    0,
                    WdExportItem.wdExportDocumentContent,
                    false,
                    false,
                    WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                    true,
                    false,
                    false,
                    ref _missing);
            }
            return tempPath;
        }
        /// <summary>
        /// Converts a range to HTML through a temporary file and returns the file's text.
        /// </summary>
        public string ConvertRangeToHtmlText(Document document, Range range)
        {
            var path = ConvertRangeToHtml(document, range, null);
            return System.IO.File.ReadAllText(path);
        }
        /// <summary>
        /// Always copies the range into a new blank document and saves that as HTML, returning the
        /// file path; file naming and cleanup follow ConvertRangeToPdf.
        /// </summary>
        public string ConvertRangeToHtml(Document document, Range range, string filestem)
        {
            string tempPath;
            if (filestem == null || filestem == "")
            {
                tempPath = Path.GetTempFileName() + ".html";
            }
            else
            {
                tempPath = TempFileManager.CreateTemporaryDirectory(_tempPath) + filestem + ".html";
            }
            TempFileManager.TempFileManagerInstance.AddToCleanupList(tempPath);

            object _missing = System.Reflection.Missing.Value;
            var bookmarkCount = document.Bookmarks.Count;
            var sectionCount = document.Sections.Count - 1;


            var newWordDocument = WordApplication.Documents.Add(ref _missing, ref _missing, ref _missing, ref _missing);
            var range2 = newWordDocument.Range(ref _missing, ref _missing);
            range2.FormattedText = range.FormattedText;
            // Only the path and the HTML format are set; all other SaveAs2 arguments are Missing.
            newWordDocument.SaveAs2(tempPath,
                WdSaveFormat.wdFormatHTML,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing,
                _missing);
            // The helper document is closed without saving once the HTML has been written.
            CloseWordDocument(newWordDocument);

            return tempPath;
        }

        /// <summary>
        /// Writes the bytes to the path, overwriting any file already there.
        /// </summary>
        private void ConvertBytesToFile(byte[] bytes, string filepath)
        {
            var fs = File.Create(filepath);
            var bw = new BinaryWriter(fs);

            bw.Write(bytes);
            bw.Flush();
            bw.Close();
            fs.Close();
        }
        /// <summary>
        /// Opens a stored merge document by id with merge type None and the EnvelopeAndLetter
        /// include type, returning the Word document, or null when the service returns no document.
        /// </summary>
        public Document OpenMergeDocument(int documentId)
        {
            MergeDocument mergeDocument;
            Document wordDocument;
            OpenMergeDocument(documentId, MergeType.None, MergeIncludeType.EnvelopeAndLetter, out mergeDocument, out wordDocument);
            return wordDocument;
        }
        
        /// <summary>
        /// Fetches the merge document from the service and opens it.
        /// </summary>
        public void OpenMergeDocument(int documentId, MergeType mergeType, MergeIncludeType mergeIncludeType, out MergeDocument mergeDocument, out Document wordDocument)
        {
            wordDocument = null;
            mergeDocument = GetMergeDocument(documentId);
            OpenMergeDocument(mergeDocument, mergeType, mergeIncludeType, out wordDocument);
        }
        /// <summary>
        /// Writes the merge document's bytes to a new temporary directory under its own file name,
        /// opens that file in Word and stamps the document as a MergeDocument.
        /// </summary>
        public void OpenMergeDocument(MergeDocument mergeDocument, MergeType mergeType, MergeIncludeType mergeIncludeType, out Document wordDocument)
        {
            wordDocument = null;
            // A null merge document leaves wordDocument null and opens nothing.
            if (mergeDocument == null) { return; }
            var tempFile = TempFileManager.CreateTemporaryDirectory(_tempPath) + mergeDocument.FileName;
            ConvertBytesToFile(mergeDocument.DocumentBytes, tempFile);
            TempFileManager.TempFileManagerInstance.AddToCleanupList(tempFile);
            wordDocument = OpenWordDocument(tempFile);
            // The record count is stamped as 0 for a document opened for editing.
            SetDocumentVariables(wordDocument, mergeDocument, WordDocumentType.MergeDocument, mergeType, mergeIncludeType, 0);
        }
        /// <summary>
        /// Like OpenMergeDocument, but it writes the queue's own bytes under the merge document's
        /// file name and stamps the queue variables; the queue document and its MergeDocument must
        /// be non-null.
        /// </summary>
        public Document OpenQueueDocument(QueueDocument queueDocument)
        {
            var tempFile = TempFileManager.CreateTemporaryDirectory(_tempPath) + queueDocument.MergeDocument.FileName;
            ConvertBytesToFile(queueDocument.DocumentBytes, tempFile);
            TempFileManager.TempFileManagerInstance.AddToCleanupList(tempFile);
            var wordDocument = OpenWordDocument(tempFile);
            SetDocumentVariables(wordDocument, queueDocument, WordDocumentType.QueueDocument);
            return wordDocument;
        }
        /// <summary>
        /// Asks the MailMerge service for the merge document with the given id.
        /// </summary>
        public MergeDocument GetMergeDocument(int documentId)
        {
            return CommManager<Server.PresentationLayer.IMailMerge>.Invoke("MailMerge", client => client.GetMergeDocument(documentId, true));
        }
        /// <summary>
        /// Prints the document with Word's defaults and then records the print through
        /// OnDocumentPrinted.
        /// </summary>
        public void PrintWordDocument(Document document)
        {
            // Set before PrintOut so that the before-print handler returns early and the print is
            // recorded once, by the call below.
            _isCompletingPrintMergeItem = true;
            object _missing = System.Reflection.Missing.Value;
            document.PrintOut(ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing,
                              ref _missing);
            // The flag is cleared only after the history has been recorded.
            OnDocumentPrinted(document);
            _isCompletingPrintMergeItem = false;
        }
        /// <summary>
        /// Uploads correspondence history for printed merged output or queue documents, then runs
        /// the matching print callbacks.
        /// </summary>
        private void OnDocumentPrinted(Document document)
        {
            //Backup of correspondence.  We might want to have certain print jobs that aren't added to the correspondence history and if this
            //is a queue document we can automatically hit the button in the Event dialog, but once this point is reached the print job is already
            //processed
            if (GetIsEnvelope(document)) { return; }

            // Here the merged output type is checked, not the MergeDocument type that the save
            // handler uploads; documents of any other type are ignored.
            var type = GetWordDocumentType(document);
            if (type == WordDocumentType.MergedDocument) {
                AddToCorrespondenceHistory(document, MergeType.Print);
                foreach (var handler in _mergePrintDelegates) {
                    handler(document);
                }
            } else if (type == WordDocumentType.QueueDocument) {
                AddToCorrespondenceHistory(document, MergeType.Print);
                foreach (var handler in _queuePrintDelegates) {
                    handler(document);
                }
            }
        }
        /// <summary>
        /// Closes the document without saving changes.
        /// </summary>
        public void CloseWordDocument(Document document)
        {
            object _false = false;
            object _missing = System.Reflection.Missing.Value;
            document.Close(ref _false, ref _missing, ref _missing);
        }
        /// <summary>
        /// Makes Word visible and brings the document and application to the front; any failure is
        /// passed to ExceptionManager instead of being thrown.
        /// </summary>
        public void ShowWordDocument(Document document)
        {
            try
            {
                WordApplication.Visible = true;
                document.Activate();
                WordApplication.Activate();
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false, true);
            }
        }
        /// <summary>
        /// Creates a blank document saved as .docx in a new temporary directory and returns it, or
        /// returns null if any step fails.
        /// </summary>
        public Document CreateWordDocument(string name)
        {
            // A name without an extension gets ".docx", so "Letter" becomes "Letter.docx"; an
            // existing extension is kept as it is.
            if (!Path.HasExtension(name)) {
                name += ".docx";
            } 
            var tempFile = TempFileManager.CreateTemporaryDirectory(_tempPath) + name;
            try {
                object filepath = tempFile;
                object _missing = System.Reflection.Missing.Value;
                object format = WdSaveFormat.wdFormatXMLDocument;
                var document = WordApplication.Documents.Add(ref _missing, ref _missing, ref _missing, ref _missing);
                // A new document in another save format is converted first, so that the save below
                // writes the XML document format.
                if (document.SaveFormat != (int)WdSaveFormat.wdFormatXMLDocument){
                    document.Convert();
                }
                document.SaveAs(ref filepath, ref format, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing);
                document.Select();
                // The file is registered for cleanup only when creation succeeded.
                TempFileManager.TempFileManagerInstance.AddToCleanupList(tempFile);
                return document;
            }
            catch {
            }
            return null;
        }
        /// <summary>
        /// Saves the document in the XML document format at the given path, appending ".docx" when
        /// the path has no extension.
        /// </summary>
        public void SaveWordDocument(Document document, string filepath){
            if (!Path.HasExtension(filepath))
            {
                filepath += ".docx";
            } 
            object format = WdSaveFormat.wdFormatXMLDocument;
            if (document.SaveFormat != (int)WdSaveFormat.wdFormatXMLDocument){
                document.Convert();
            }
            object fileName = filepath;
            object _missing = System.Reflection.Missing.Value;
            document.SaveAs(ref fileName, ref format, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing);
            // The saved path is added to TempFileManager's cleanup list, like the temporary files
            // above.
            TempFileManager.TempFileManagerInstance.AddToCleanupList(filepath);
        }
        #endregion
        /// <summary>
        /// Selects Word's active printer by name; a null or empty name changes nothing.
        /// </summary>
        public void SetPrinter(string printerName)
        {
            if (printerName == null || printerName == "")
            {
                return;
            }
            object[] args;
            string[] printerPropertyNames;
            args = new object[] { printerName, 1 };//printerName, doNotSetSysDefault (1 is true)
            printerPropertyNames = new string[] { "Printer", "DoNotSetAsSysDefault" };
            try
            {
                // FilePrintSetup is reached through late binding with named arguments; any
                // failure, such as an unknown printer name, is ignored and leaves the printer as
                // it was.
                WordApplication.WordBasic.GetType().InvokeMember("FilePrintSetup", BindingFlags.InvokeMethod, null, WordApplication.WordBasic, args, null, null, printerPropertyNames);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds a merge-save callback unless the same delegate is already in the list; delegates
        /// compare equal when they have the same target and method.
        /// </summary>
        public void AppendMergeSaveEvent(WordEventDelegate saveDelegate)
        {
            if (!_mergeSaveDelegates.Contains(saveDelegate)) {
                _mergeSaveDelegates.Add(saveDelegate);
            }
        }
        /// <summary>
        /// Removes a merge-save callback; removing one that is not in the list does nothing.
        /// </summary>
        public void RemoveMergeSaveEvent(WordEventDelegate saveDelegate)
        {
            if (_mergeSaveDelegates.Contains(saveDelegate)) {
                _mergeSaveDelegates.Remove(saveDelegate);
            }
        }
        public void AppendQueueSaveEvent(WordEventDelegate saveDelegate)
        {
            if (!_queueSaveDelegates.Contains(saveDelegate)) {
                _queueSaveDelegates.Add(saveDelegate);
            }
        }
        public void RemoveQueueSaveEvent(WordEventDelegate saveDelegate)
        {
            if (_queueSaveDelegates.Contains(saveDelegate)) {
                _queueSaveDelegates.Remove(saveDelegate);
            }
        }
        public void AppendMergePrintEvent(WordEventDelegate printDelegate)
        {
            if (!_mergePrintDelegates.Contains(printDelegate)) {
                _mergePrintDelegates.Add(printDelegate);
            }
        }
        public void RemoveMergePrintEvent(WordEventDelegate printDelegate)
        {
            if(_mergePrintDelegates.Contains(printDelegate)){
                _mergePrintDelegates.Remove(printDelegate);
            }
        }
        public void AppendQueuePrintEvent(WordEventDelegate printDelegate)
        {
            if (!_queuePrintDelegates.Contains(printDelegate)) {
                _queuePrintDelegates.Add(printDelegate);
            }
        }
        public void RemoveQueuePrintEvent(WordEventDelegate printDelegate)
        {
            if (_queuePrintDelegates.Contains(printDelegate)) {
                _queuePrintDelegates.Remove(printDelegate);
            }
        }

        /// <summary>
        /// Renders the body of a mail item's editor to PDF bytes on the correspondence group, first
        /// adding a paragraph with the attachment text when there is one.
        /// </summary>
        public void ConvertMailItemToPdf(string attachmentString, CorrespondenceGroup correspondence, dynamic inspector)
        {
            var wordEditor = inspector.WordEditor;
            var wordDocument = wordEditor as Microsoft.Office.Interop.Word.Document;
            // The editor is taken from the inspector, or else from its item; if neither yields a
            // Word document, the correspondence is left unchanged.
            if (wordDocument == null)
            {
                wordDocument = inspector.Item.WordEditor as Microsoft.Office.Interop.Word.Document;
                if (wordDocument == null)
                    return;
            }

            if (!string.IsNullOrWhiteSpace(attachmentString))
            {
                object missing = System.Type.Missing;
                //'Insert a paragraph at the beginning of the document.
                var paraA = wordDocument.Paragraphs.Add(ref missing);

                // Setting Text replaces the new paragraph's content with the attachment text.
                paraA.Range.Text = attachmentString;

                //'Insert another paragraph.
                paraA.Range.InsertParagraphAfter();

            }
            // The PDF bytes and the ".pdf" file type are written onto the correspondence group
            // passed in.
            correspondence.DocumentBytes = Globals.WordManager.ConvertDocumentToPdfBytes(wordDocument);
            correspondence.FileType = ".pdf";
        }

        /// <summary>
        /// True when the Word instance held has at least one window open; this counts windows, not
        /// documents.
        /// </summary>
        public bool HasOpenDocuments
        {
            get
            {
                lock (_wordApplicationLock)
                {
                    if (_wordApplication == null) { return false; }
                    int windowCount;
                    try
                    {
                        // A failed call to Word, for example once it has exited, is counted as no
                        // windows.
                        windowCount = _wordApplication.Windows.Count;
                    }
                    catch
                    {
                        windowCount = 0;
                    }
                    return windowCount > 0;
                }
            }
        }

        /// <summary>
        /// The system temp path with a fixed subfolder and trailing backslash, so file and folder
        /// names can be appended to it directly; TempImagesPath and every temporary directory here
        /// are built under it.
        /// </summary>
        static string _tempPath = Path.GetTempPath() + "Edge\\";
        #endregion

        #endregion
    }
}
