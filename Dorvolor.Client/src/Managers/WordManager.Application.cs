using Microsoft.Office.Interop.Word;

namespace Dorvolor.Client.Managers
{
    public partial class WordManager
    {
        /// <summary>
        /// The Word instance every document goes through. It is started on first use, with the
        /// before-print and before-save handlers attached, and kept for HasOpenDocuments.
        /// </summary>
        public Application WordApplication
        {
            get
            {
                lock (_wordApplicationLock)
                {
                    if (_wordApplication == null)
                    {
                        _wordApplication = new Application();
                        _wordApplication.DocumentBeforePrint += WordApplication_DocumentBeforePrint;
                        _wordApplication.DocumentBeforeSave += WordApplication_DocumentBeforeSave;
                    }

                    return _wordApplication;
                }
            }
        }

        /// <summary>
        /// Opens the file in Word without showing it; ShowWordDocument brings it to the front.
        /// </summary>
        public Document OpenWordDocument(string filePath)
        {
            return WordApplication.Documents.Open(filePath);
        }
    }
}
