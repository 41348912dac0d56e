using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base of the pages the main layout hosts. The host asks a page what it can do (print, preview,
    /// save) before offering the action; a page that overrides nothing can do none of them.
    /// </summary>
    public class OurBasePage : Page
    {
        public virtual void Cleanup()
        {
        }

        public virtual bool CanPrint()
        {
            return false;
        }

        public virtual bool CanPrintPreview()
        {
            return false;
        }

        public virtual void Print(bool showPrinterDialog)
        {
        }

        public virtual void PrintPreview()
        {
        }

        public virtual bool CanSave()
        {
            return false;
        }

        public virtual void Save()
        {
        }
    }
}
