/*
 * Prints a UI element at physical size. It renders the element to a bitmap and places the bitmap
 * in this window, sized to the printer's printable and imageable areas. The bitmap is scaled by a
 * calibration factor and can get a caption. The window itself is then printed as the visual. The
 * window is shown only so layout can run, and it is closed whether or not the user confirms the
 * print dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Printing;
using ImagingLibrary;

namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for frmPrint1to1.xaml
    /// </summary>
    public partial class frmPrint1to1
    {
        public frmPrint1to1()
        {
            InitializeComponent();
        }

        public void Print(FrameworkElement element, double calibration, string captionText)
        {
            PrintDialog dlg = new PrintDialog();
            // The dialog opens on the default printer in landscape; the user may still change
            // either before confirming.
            dlg.PrintQueue = LocalPrintServer.GetDefaultPrintQueue();
            dlg.PrintTicket = dlg.PrintQueue.DefaultPrintTicket;
            dlg.PrintTicket.PageOrientation = PageOrientation.Landscape;

            if (dlg.ShowDialog() == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                Show();

                PrintCapabilities pc = dlg.PrintQueue.GetPrintCapabilities(dlg.PrintTicket);
                BitmapSource bmpSrc = App.GetBitmap(element, dlg.PrintTicket.PageResolution.X, dlg.PrintTicket.PageResolution.Y, pc.PageImageableArea.ExtentWidth, pc.PageImageableArea.ExtentHeight, false, "");

                Width = dlg.PrintableAreaWidth;
                Height = dlg.PrintableAreaHeight;
                theGrid.Width = pc.PageImageableArea.ExtentWidth;
                theGrid.Height = pc.PageImageableArea.ExtentHeight;
                // Left and top margins are the imageable origin; right and bottom are whatever
                // remains of the printable area, so the grid sits exactly on the imageable region.
                theGrid.Margin = new Thickness(pc.PageImageableArea.OriginWidth, pc.PageImageableArea.OriginHeight,
                                                dlg.PrintableAreaWidth - (pc.PageImageableArea.OriginWidth + pc.PageImageableArea.ExtentWidth),
                                               dlg.PrintableAreaHeight - (pc.PageImageableArea.OriginHeight + pc.PageImageableArea.ExtentHeight));

                // Dividing by the millimetres of one 96 dpi unit (about 0.2646) turns calibration
                // into a scale factor: for example 0.5 gives about 1.89.
                double mmPerPixel = 25.4 / 96.0; //bitmap is always 96dpi
                double scale3 = calibration / mmPerPixel;

                if (string.IsNullOrEmpty(captionText))
                {
                    TheImage.Source = bmpSrc;
                }
                else
                {
                    // The caption is drawn into the bitmap itself, so it is scaled along with the
                    // image.
                    TheImage.Source = RasterImageEditor.AddTextToImage(bmpSrc, captionText, .03, VerticalAlignment.Top, HorizontalAlignment.Center, TextAlignment.Left);
                }
                TheImage.LayoutTransform = new ScaleTransform(scale3, scale3);
                // Forces layout with the new source and transform before PrintVisual captures the
                // window.
                UpdateLayout();

                dlg.PrintVisual(this, "MelsaFen: Print 1 to 1");

                Mouse.OverrideCursor = null;
            }
            Close();
        }
    }
}
