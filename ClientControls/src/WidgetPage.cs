/*
 * Page for the main layout pane that passes print, print-preview and save requests on to the
 * Widget it wraps.
 */
namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base class for all the pages in the main layout pane
    /// </summary>
    public class WidgetPage : OurBasePage
    {
        public Widget Widget { get; set; }

        public WidgetPage() { }
        public WidgetPage(Widget widget)
        {
            Widget = widget;
        }

        public override bool CanPrint()
        {
            // With no widget, the page reports that it cannot print, print-preview or save, and
            // the matching actions below do nothing.
            if (Widget == null)
                return false;
            return Widget.CanPrint();
        }

        public override bool CanPrintPreview()
        {
           if (Widget == null)
               return false;
           return Widget.CanPrintPreview(); 
        }

        public override void Print(bool showPrinterDialog)
        {
            if (Widget != null)
                Widget.Print(showPrinterDialog);
        }

        public override void PrintPreview()
        {
            if (Widget != null)
                Widget.PrintPreview();
        }

        public override bool CanSave()
        {
            if (Widget == null)
                return false;
            return Widget.CanSave();
        }

        public override void Save()
        {
          if (Widget != null)  
              Widget.Save();
        }
    }
}
