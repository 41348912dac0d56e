// Stand-in for Word's interop types (Microsoft.Office.Interop.Word), written from their callers in
// Dorvolor.Client (WordManager). Word is a host program that isn't here: this plain stand-in keeps
// its documents in memory with their variables, bookmarks and plain text. It reads and renders no
// file format: opening keeps the file as it is, Save leaves it so, SaveAs copies it (or writes the
// text of a new document), and exports write the exported text.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforePrintEventHandler(Document Doc, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
            WordBasic = new WordBasicCommands();
        }

        public Documents Documents { get; private set; }

        /// <summary>Each open document has one window.</summary>
        public Windows Windows
        {
            get { return new Windows(Documents.Count); }
        }

        public bool Visible { get; set; }

        /// <summary>The WordBasic commands object, reached through reflection by its callers.</summary>
        public object WordBasic { get; private set; }

        public event ApplicationEvents4_DocumentBeforePrintEventHandler DocumentBeforePrint;

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public void Activate()
        {
        }

        /// <summary>Word raises DocumentBeforePrint for every print; false when a handler cancels.</summary>
        internal bool RaiseDocumentBeforePrint(Document document)
        {
            var cancel = false;
            var handler = DocumentBeforePrint;
            if (handler != null)
            {
                handler(document, ref cancel);
            }
            return !cancel;
        }
    }

    public class WordBasicCommands
    {
        /// <summary>Chooses Word's printer; there is no printer to choose here.</summary>
        public void FilePrintSetup(object Printer, object DoNotSetAsSysDefault)
        {
        }
    }

    public class Windows
    {
        internal Windows(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    /// <summary>A one-based list, as Word's collections are.</summary>
    public class WordCollection<T> : IEnumerable
    {
        internal readonly List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToArray().GetEnumerator();
        }
    }

    public class Documents : WordCollection<Document>
    {
        private readonly Application _application;

        internal Documents(Application application)
        {
            _application = application;
        }

        /// <summary>Adds a new, empty document.</summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var document = new Document(_application, string.Empty);
            Items.Add(document);
            return document;
        }

        /// <summary>Opens a file; its content stays in the file, the document starts with no text.</summary>
        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null)
        {
            var document = new Document(_application, (string)FileName);
            Items.Add(document);
            return document;
        }
    }
}
