// Stand-in for Word's Document (Microsoft.Office.Interop.Word), written from its callers in
// Dorvolor.Client (WordManager). A plain stand-in for a host program: see Application.cs.
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatHTML = 8,
        wdFormatXMLDocument = 12,
        wdFormatPDF = 17
    }

    public enum WdExportFormat
    {
        wdExportFormatPDF = 17
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForOnScreen = 1
    }

    public enum WdExportRange
    {
        wdExportAllDocument = 0,
        wdExportSelection = 1
    }

    public enum WdExportItem
    {
        wdExportDocumentContent = 0
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks = 0
    }

    public class Document
    {
        internal readonly StringBuilder Text = new StringBuilder();
        private Range _selection;

        internal Document(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            SaveFormat = (int)WdSaveFormat.wdFormatXMLDocument;
            Saved = true;
            Variables = new Variables();
            Bookmarks = new Bookmarks();
            Sections = new Sections(this);
            Paragraphs = new Paragraphs(this);
            Envelope = new Envelope();
        }

        public Application Application { get; private set; }

        public string FullName { get; private set; }

        public bool Saved { get; set; }

        public int SaveFormat { get; private set; }

        public Variables Variables { get; private set; }

        public Bookmarks Bookmarks { get; private set; }

        public Sections Sections { get; private set; }

        public Paragraphs Paragraphs { get; private set; }

        public Envelope Envelope { get; private set; }

        /// <summary>The main text story, the only one a stand-in document has.</summary>
        public IEnumerable StoryRanges
        {
            get { return new[] { Content }; }
        }

        internal Range Content
        {
            get { return new Range(this, 0, Text.Length); }
        }

        /// <summary>The range between two character positions; a missing one means the document's start or end.</summary>
        public Range Range(ref object Start, ref object End)
        {
            var start = Start is int ? (int)Start : 0;
            var end = End is int ? (int)End : Text.Length;
            return new Range(this, start, end);
        }

        public void Activate()
        {
        }

        public void Select()
        {
            Content.Select();
        }

        internal void SetSelection(Range range)
        {
            _selection = range;
        }

        public void Convert()
        {
            SaveFormat = (int)WdSaveFormat.wdFormatXMLDocument;
        }

        /// <summary>The document's file already holds its content.</summary>
        public void Save()
        {
            Saved = true;
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            SaveAs2(FileName, FileFormat, LockComments, Password, AddToRecentFiles, WritePassword, ReadOnlyRecommended, EmbedTrueTypeFonts, SaveNativePictureFormat, SaveFormsData, SaveAsAOCELetter, Encoding, InsertLineBreaks, AllowSubstitutions, LineEnding, AddBiDiMarks, null);
        }

        /// <summary>Copies the document's file to the new name, or writes the text of a document that has no file.</summary>
        public void SaveAs2(object FileName, object FileFormat, object LockComments, object Password, object AddToRecentFiles, object WritePassword, object ReadOnlyRecommended, object EmbedTrueTypeFonts, object SaveNativePictureFormat, object SaveFormsData, object SaveAsAOCELetter, object Encoding, object InsertLineBreaks, object AllowSubstitutions, object LineEnding, object AddBiDiMarks, object CompatibilityMode)
        {
            var path = (string)FileName;
            if (File.Exists(FullName))
            {
                File.Copy(FullName, path, true);
            }
            else
            {
                File.WriteAllText(path, Text.ToString());
            }
            FullName = path;
            if (FileFormat is WdSaveFormat || FileFormat is int)
            {
                SaveFormat = (int)FileFormat;
            }
            Saved = true;
        }

        /// <summary>Writes the text of the document, or of its selection, to the output file.</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            var range = Range == WdExportRange.wdExportSelection && _selection != null ? _selection : Content;
            File.WriteAllText(OutputFileName, range.Text);
        }

        /// <summary>Raises the application's DocumentBeforePrint; there is no printer to print on.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            Application.RaiseDocumentBeforePrint(this);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Application.Documents.Items.Remove(this);
        }
    }

    public class Envelope
    {
        /// <summary>Word refuses to read the address of a document without an envelope, as every stand-in document is.</summary>
        public object Address
        {
            get { throw new COMException("This document has no envelope."); }
        }
    }

    public class Variable
    {
        internal Variable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; set; }
    }

    public class Variables : WordCollection<Variable>
    {
        public Variable Add(string Name, ref object Value)
        {
            var variable = new Variable(Name, Value == null ? null : Value.ToString());
            Items.Add(variable);
            return variable;
        }
    }
}
