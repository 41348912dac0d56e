/*
 * Lays out a superimposition window's structures on a page at true physical scale, then prints the
 * page or returns it as a bitmap. Print and Save both call SetupVisuals, which temporarily hides
 * the source window's patient label and its ceph and lateral facial layers. It then captures three
 * bitmaps of the source grid (all structures, mandible only and maxilla only), restores the source
 * settings, and sizes this window and its grid to the page. The form closes itself after either
 * call, so each instance is used once.
 */
namespace MelsaFen {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Media;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Leadtools;
    using System.Printing;

    /// <summary>
    /// Interaction logic for frmPrintSuperimpositionABO.xaml
    /// </summary>
    public partial class frmPrintSuperimpositionABO : Window {

        public frmPrintSuperimpositionABO() {
            InitializeComponent();
        }
        /// <summary>
        /// Defaults to landscape on the default queue. Nothing is laid out or printed unless the
        /// dialog returns true. The ticket's resolution, the printable size and the imageable
        /// extent and origin become the page geometry.
        /// </summary>
        public void Print(DockWindowSuperImposition windowSI, double calibration, string captionText) {
            PrintDialog pdlg = new PrintDialog();
            pdlg.PrintQueue = LocalPrintServer.GetDefaultPrintQueue();
            // use default print ticket settings from printer
            pdlg.PrintTicket = pdlg.PrintQueue.DefaultPrintTicket;
            pdlg.PrintTicket.PageOrientation=PageOrientation.Landscape;
            if(pdlg.ShowDialog() == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                PrintCapabilities pcapabilities;
                pcapabilities = pdlg.PrintQueue.GetPrintCapabilities(pdlg.PrintTicket);
                SetupVisuals(   windowSI, calibration,captionText,
                                (int)pdlg.PrintTicket.PageResolution.X,
                                (int)pdlg.PrintTicket.PageResolution.Y,
                                pdlg.PrintableAreaWidth, 
                                pdlg.PrintableAreaHeight,
                                pcapabilities.PageImageableArea.ExtentWidth,
                                pcapabilities.PageImageableArea.ExtentHeight,
                                pcapabilities.PageImageableArea.OriginWidth,
                                pcapabilities.PageImageableArea.OriginHeight);
                            
                pdlg.PrintVisual(this, "MelsaFen: Print 1 to 1");
                Mouse.OverrideCursor = null;
            }
            this.Close();
        }

        /// <summary>
        /// Uses a fixed 300 dpi page of 1024 by 784 with a 1004 by 764 print area and 10-unit left
        /// and top margins. The bitmap is 1024*300/96 = 3200 by 784*300/96 = 2450 pixels.
        /// </summary>
        public BitmapSource Save(DockWindowSuperImposition windowSI, double calibration, string captionText) {
            double Dpi = 300;
            Mouse.OverrideCursor = Cursors.Wait;
            SetupVisuals(windowSI, calibration, captionText, (int)Dpi, (int)Dpi , 1024, 784, 1004,764, 10, 10);
            RenderTargetBitmap bit = new RenderTargetBitmap((int)(this.Width * (Dpi / 96)), (int)(this.Height * (Dpi / 96)), Dpi, Dpi, PixelFormats.Pbgra32);
            bit.Render(this);
            
            Mouse.OverrideCursor = null;
            this.Close();
            return bit;
        }
        private void SetupVisuals(  DockWindowSuperImposition windowSI, 
                                    double calibration, 
                                    string captionText, 
                                    int dpiX, int dpiY, 
                                    double totalWidth, double totalHeight,
                                    double realPrintWidth, double realPrintHeight, 
                                    double leftMargin, double topMargin) {
            // The form is shown before the bitmaps are captured and the layout is updated.
            this.Show();
            Visibility savedLabelVisibility = windowSI.lblPatientInfo.Visibility;
            windowSI.lblPatientInfo.Visibility = Visibility.Hidden;
            bool savedShowCeph = windowSI.ShowCeph;
            bool savedShowLateralFacial = windowSI.ShowLateralFacial;
            DockWindowSuperImposition.showStructures savedShowStructure = windowSI.ShowStructure;
            windowSI.ShowCeph = false;
            windowSI.ShowLateralFacial = false;
            // Ceph and lateral facial layers are switched off and the images refreshed before
            // capture, so only the structures appear in the bitmaps.
            windowSI.UpdateDisplayedImages();

            windowSI.ShowStructure = DockWindowSuperImposition.showStructures.All;
            // The flag passed in is true only when neither the ceph nor the lateral facial layer
            // was shown.
            BitmapSource bmpA=App.GetBitmap(windowSI.TheGrid, dpiX, dpiY, realPrintWidth, realPrintHeight, !(savedShowCeph | savedShowLateralFacial),"Craniofacial");
            windowSI.ShowStructure = DockWindowSuperImposition.showStructures.Mandible;
            BitmapSource bmpM=App.GetBitmap(windowSI.TheGrid, dpiX, dpiY, realPrintWidth, realPrintHeight, !(savedShowCeph | savedShowLateralFacial),"Mandible");
            windowSI.ShowStructure = DockWindowSuperImposition.showStructures.Maxilla;
            BitmapSource bmpx=App.GetBitmap(windowSI.TheGrid, dpiX, dpiY, realPrintWidth, realPrintHeight, !(savedShowCeph | savedShowLateralFacial),"Maxillary");
            // Source window settings are restored right after the three captures, but its label
            // stays hidden until the end of layout.
            windowSI.ShowCeph = savedShowCeph;
            windowSI.ShowLateralFacial = savedShowLateralFacial;
            windowSI.ShowStructure = savedShowStructure;
            windowSI.UpdateDisplayedImages();
            this.Width = totalWidth;
            this.Height = totalHeight;
            theGrid.Width = realPrintWidth;
            theGrid.Height = realPrintHeight;
            // Right and bottom margins take up the rest of the page. For the Save page that gives
            // 1024-(10+1004) = 10 and 784-(10+764) = 10.
            theGrid.Margin = new Thickness(leftMargin, topMargin, totalWidth - (leftMargin + realPrintWidth), totalHeight - (topMargin + realPrintHeight));
            // 0.26458333 mm is one device-independent pixel (25.4/96), so scaleF is the
            // calibration expressed in those pixels. A calibration of 0.529 gives about 2.
            double scaleF = calibration / 0.26458333333333334;
            // Converts the bitmap's pixel width to device-independent units at its own dpi, then
            // scales it. For example, 3000 pixels at 300 dpi with scaleF 1 gives 960. The first
            // column takes whatever grid width remains.
            column1.Width = new GridLength(bmpA.PixelWidth * scaleF * (96.0 / bmpA.DpiX));
            column0.Width = new GridLength(theGrid.Width - column1.Width.Value);
            TheImageCraniofacial.Source = bmpA;
            TheImageMandible.Source = bmpM;
            TheImageMaxillary.Source = bmpx;
            TheImageCraniofacial.LayoutTransform = new ScaleTransform(scaleF, scaleF);
            TheImageMandible.LayoutTransform = new ScaleTransform(scaleF, scaleF);
            TheImageMaxillary.LayoutTransform = new ScaleTransform(scaleF, scaleF);
            lblPatientInfo.Content = captionText;
            this.UpdateLayout();
            windowSI.lblPatientInfo.Visibility = savedLabelVisibility;
        }
    }
}
