/*
 * Prints a WPF element over as many pages as it needs by rendering it once to a 300-DPI bitmap and
 * showing one horizontal strip of that bitmap per page, through a VisualBrush, below a header with
 * an optional page number. Print first measures a header to learn how much height each page leaves
 * for content, then lays out the content in a temporary Grid, snapshots it and loops over strips.
 * GetBestPageBreak picks each strip's bottom edge by searching a short band of pixel rows for the
 * one with the fewest colour changes, so breaks tend to fall in blank space rather than through
 * text. Margins come from the printer's imageable area, made equal on opposite sides. All pages go
 * out as one FixedDocument, and if that runs out of memory each page is printed as its own job.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.IO;
using System.Printing;
using System.Runtime.InteropServices;

namespace Dorvolor.DataTypes.Helpers
{
    public static class PrintHelper
    {
        /// <summary>
        /// Frees the GDI bitmap handle that System.Drawing.Bitmap.GetHbitmap creates;
        /// GetVisualImageFromElement calls it once the BitmapSource has been built from that
        /// handle.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The content is added to a temporary Grid, so it must not already have a parent in
        /// another tree. Failures are caught and shown in a message box, not thrown. With
        /// isFitToPage the content is laid out to one page's height; otherwise it takes its natural
        /// height and is split over pages.
        /// </summary>
        public static void Print(FrameworkElement content, PrintDialog printDialog, 
            string headerText, bool isFitToPage = true, bool includePageNumber = true)
        {
            // Declared outside the try so the error path can also clear it and release the
            // content.
            Grid grid = new Grid();

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // A scale of 300/96 = 3.125 pixels per unit, so content 720 units wide becomes a
                // bitmap 2250 pixels wide.
                const double DPI = 300;
                Size pageSize = new Size(
                    printDialog.PrintableAreaWidth,
                    printDialog.PrintableAreaHeight);
                // The printable area is the whole page in 1/96-inch units; the margin is taken off
                // each side.
                Thickness margin = PrintHelper.GetPrinterMargin(printDialog);
                Size printableSize = new Size(
                    printDialog.PrintableAreaWidth - margin.Left - margin.Right,
                    printDialog.PrintableAreaHeight - margin.Top - margin.Bottom);
                // This header, numbered 0, is used only to measure the height that every page's
                // one-line header will take.
                Panel pageHeader = PrintHelper.GetHeaderPanel(0, headerText, includePageNumber);
                pageHeader.Measure(printableSize);
                pageHeader.Arrange(new Rect(new Point(0, 0), pageHeader.DesiredSize));
                double headerFooterHeight = pageHeader.ActualHeight;

                // Example: a printable area of 720×960 with a 26-unit header leaves 720×934 for
                // content on each page.
                Size viewSize = new Size(printableSize.Width, printableSize.Height - headerFooterHeight);
                Size renderSize;
                if (isFitToPage)
                {
                    renderSize = viewSize;
                }
                else
                {
                    // Unbounded height lets the grid report the content's full height, which the
                    // page loop then divides.
                    renderSize = new Size(viewSize.Width, double.PositiveInfinity);
                }
                grid.Children.Add(content);
                grid.Measure(renderSize);
                // Arranging at the desired height makes ActualHeight, which sets the bitmap's
                // pixel height, cover the whole content.
                grid.Arrange(new Rect(new Point(0, 0), new Size(renderSize.Width, grid.DesiredSize.Height)));
                grid.UpdateLayout();
                // One bitmap covers the whole content; each page shows only a slice of it.
                BitmapSource imageSource =
                    PrintHelper.GetVisualImageFromElement(grid, DPI);
                // The Image gives the VisualBrush below something to draw; its absolute viewbox
                // selects a region of this Image.
                Image image = new Image();
                image.Source = imageSource;
                image.Measure(renderSize);
                image.Arrange(new Rect(new Point(0, 0), image.DesiredSize));

                FixedDocument doc = new FixedDocument();

                // pageBreak is the top of the next strip in layout units; the loop runs until it
                // reaches the grid's height.
                double pageBreak = 0;
                int page = 1;
                while (pageBreak < grid.DesiredSize.Height)
                {
                    // The header is docked at the top and the canvas, as the last child, fills the
                    // rest of the page.
                    DockPanel panel = new DockPanel();

                    Panel header = PrintHelper.GetHeaderPanel(page, headerText, includePageNumber);
                    panel.Children.Add(header);

                    Canvas canvas = new Canvas();
                    VisualBrush brush = new VisualBrush(image);
                    // No stretching or tiling, so the strip is drawn at its own scale instead of
                    // being fitted to the canvas.
                    brush.Stretch = Stretch.None;
                    brush.ViewboxUnits = BrushMappingMode.Absolute;
                    brush.TileMode = TileMode.None;
                    canvas.Background = brush;
                    panel.Children.Add(canvas);

                    // The candidate bottom is one page of content below the strip's top. Example:
                    // top 0 and height 934 give pixel row 2918, and the search may move the break
                    // up to 61 rows higher.
                    double pageBottom = PrintHelper.GetBestPageBreak(
                        imageSource, pageBreak + viewSize.Height, DPI);
                    brush.Viewbox = new Rect(0, pageBreak, viewSize.Width, pageBottom - pageBreak);
                    // The canvas is exactly as tall as the strip, so a break moved upward leaves
                    // unused space at the page foot instead of cutting a line.
                    canvas.Height = pageBottom - pageBreak;

                    PageContent pageContent = new PageContent();
                    FixedPage fixedPage = new FixedPage();
                    fixedPage.Children.Add(panel);
                    fixedPage.Width = pageSize.Width;
                    fixedPage.Height = pageSize.Height;
                    // The page is laid out first, then the panel is placed at the top-left margin
                    // offset within it.
                    fixedPage.Measure(pageSize);
                    fixedPage.Arrange(new Rect(new Point(0, 0), pageSize));
                    panel.Measure(printableSize);
                    panel.Arrange(new Rect(new Point(margin.Left, margin.Top), printableSize));
                    ((IAddChild)pageContent).AddChild(fixedPage);
                    doc.Pages.Add(pageContent);
                    // The next strip begins exactly where this one ended, so no row is printed
                    // twice or skipped.
                    pageBreak = pageBottom;
                    page++;
                }

                try
                {
                    printDialog.PrintDocument(doc.DocumentPaginator, headerText);
                }
                catch (OutOfMemoryException)
                {
                    GC.Collect();
                    page = 1;
                    foreach (PageContent pageContent in doc.Pages)
                    {
                        GC.Collect();
                        printDialog.PrintVisual(pageContent, headerText + " (Page " + page + ")");
                        page++;
                    }
                }

                // Detaching the content from the temporary grid lets the caller put it back into
                // its own tree.
                grid.Children.Clear();

                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                grid.Children.Clear();

                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message, "Printing Failed");
            }
        }

        /// <summary>
        /// Builds one header row: the text docked left and, when requested, the page number filling
        /// the remaining width.
        /// </summary>
        private static Panel GetHeaderPanel(int pageNumber, string text, bool includePageNumber)
        {
            DockPanel panel = new DockPanel();
            // Dock.Top is set on the header itself so that, inside Print's page DockPanel, it sits
            // above the content.
            panel.SetValue(DockPanel.DockProperty, Dock.Top);

            TextBlock headerText = new TextBlock();
            headerText.Margin = new Thickness(5);
            headerText.Foreground = new SolidColorBrush(Colors.Black);
            headerText.SetValue(DockPanel.DockProperty, Dock.Left);
            headerText.Text = text;
            panel.Children.Add(headerText);

            if (includePageNumber)
            {
                TextBlock pageNumberText = new TextBlock();
                pageNumberText.Margin = new Thickness(5);
                pageNumberText.Foreground = new SolidColorBrush(Colors.Black);
                // As the last child of the DockPanel it fills the remaining width, and right
                // alignment puts the number at the right edge.
                pageNumberText.TextAlignment = TextAlignment.Right;
                pageNumberText.Text = "Page " + pageNumber;
                panel.Children.Add(pageNumberText);
            }

            return panel;
        }

        /// <summary>
        /// Converts yOffset to a pixel row and checks that row and the rows just above it (62 at
        /// 300 DPI, since 20×3.125 is truncated), returning the one with the fewest colour changes
        /// in layout units. Ties keep the lowest row, since only a strictly smaller count replaces
        /// it. Example: yOffset 934 is row 2918; if row 2900 is blank the result is 2900/3.125 =
        /// 928.
        /// </summary>
        private static double GetBestPageBreak(BitmapSource bitmap, double yOffset, double dpi)
        {
            double scaleFactor = dpi / 96;
            int rows = (int)(20 * scaleFactor);
            int row1 = (int)(yOffset * scaleFactor);
            // At or past the bitmap's bottom the last strip just runs to yOffset.
            if (row1 >= bitmap.PixelHeight)
                return yOffset;

            // Starting at the maximum makes the first row checked always become the current best.
            int minColorChanges = Int32.MaxValue;
            int minRow = 0;
            for (int row = 0; row < rows; row++)
            {
                int colorChanges = PrintHelper.GetColorChangeCount(bitmap, row1 - row);
                if (colorChanges < minColorChanges)
                {
                    minColorChanges = colorChanges;
                    minRow = row1 - row;
                }
            }

            double pageBreak = minRow / scaleFactor;
            return pageBreak;
        }

        /// <summary>
        /// Counts how often adjacent pixels in one row differ: a blank row scores 0 and a row
        /// through text scores high. Example: white, white, black, white gives 2.
        /// </summary>
        private static int GetColorChangeCount(BitmapSource bitmap, int row)
        {
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            // Only one row is copied, so the stride equals that row's byte length.
            int stride = bitmap.PixelWidth * bytesPerPixel;

            Int32Rect rect = new Int32Rect(0, row, bitmap.PixelWidth, 1);
            byte[] pixelData = new byte[rect.Width * rect.Height * bytesPerPixel];
            bitmap.CopyPixels(rect, pixelData, stride, 0);

            int colorChanges = 0;
            byte[] previous = null;
            int i = 0;
            while (i < pixelData.Length)
            {
                if (previous == null)
                {
                    // The first pixel only seeds the comparison and is never counted as a change.
                    previous = new byte[bytesPerPixel];
                    for (int j = 0; j < bytesPerPixel; j++)
                    {
                        previous[j] = pixelData[i + j];
                    }
                }
                else
                {
                    bool changed = false;
                    for (int j = 0; j < bytesPerPixel; j++)
                    {
                        if (previous[j] != pixelData[i + j])
                        {
                            changed = true;
                            // Bytes are updated as they are compared, so the next pixel is checked
                            // against this one.
                            previous[j] = pixelData[i + j];
                        }
                    }
                    if (changed)
                    {
                        colorChanges++;
                    }
                }
                i += bytesPerPixel;
            }

            return colorChanges;
        }

        /// <summary>
        /// Left and top margins are the imageable area's origin; right and bottom are whatever the
        /// area's extent leaves of the printable size. Each pair is then set to its larger value so
        /// content sits centred, e.g. left 18 and right 12 both become 18.
        /// </summary>
        public static Thickness GetPrinterMargin(PrintDialog printDialog)
        {
            PrintCapabilities capabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);
            Thickness margin = new Thickness();
            margin.Left = capabilities.PageImageableArea.OriginWidth;
            margin.Top = capabilities.PageImageableArea.OriginHeight;
            margin.Right = printDialog.PrintableAreaWidth - capabilities.PageImageableArea.ExtentWidth -
                capabilities.PageImageableArea.OriginWidth;
            margin.Bottom = printDialog.PrintableAreaHeight - capabilities.PageImageableArea.ExtentHeight -
                capabilities.PageImageableArea.OriginHeight;
            margin.Left = Math.Max(margin.Left, margin.Right);
            margin.Right = margin.Left;
            margin.Top = Math.Max(margin.Top, margin.Bottom);
            margin.Bottom = margin.Top;
            return margin;
        }

        /// <summary>
        /// Renders the element at its laid-out ActualWidth and ActualHeight times dpi/96 (720×1000
        /// at 300 DPI gives 2250×3125 pixels), then passes the image through PNG, a GDI bitmap and
        /// its handle to get the returned BitmapSource. The element must already be measured and
        /// arranged, or its size is zero.
        /// </summary>
        public static BitmapSource GetVisualImageFromElement(FrameworkElement element, double dpi = 96)
        {
            double scaleFactor = dpi / 96;

            RenderTargetBitmap bmp = new RenderTargetBitmap(
                (int)(element.ActualWidth * scaleFactor),
                (int)(element.ActualHeight * scaleFactor),
                dpi, dpi,
                PixelFormats.Pbgra32);
            bmp.Render(element);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);

            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
            IntPtr ptr = bitmap.GetHbitmap();

            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(
                ptr,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            DeleteObject(ptr);
            stream.Close();
            stream.Dispose();
            bitmap.Dispose();
            return source;
        }

        /// <summary>
        /// Same round trip, but targetSize is taken as the pixel size as is, with no dpi scaling;
        /// dpi only sets the bitmap's resolution, and anything outside the target size is cut off.
        /// </summary>
        public static BitmapSource GetVisualImageFromElement(FrameworkElement element, Size targetSize, double dpi = 96)
        {
            RenderTargetBitmap bmp = new RenderTargetBitmap(
                (int)(targetSize.Width),
                (int)(targetSize.Height),
                dpi, dpi,
                PixelFormats.Pbgra32);
            bmp.Render(element);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);

            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
            IntPtr ptr = bitmap.GetHbitmap();

            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(
                ptr,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            DeleteObject(ptr);
            stream.Close();
            stream.Dispose();
            bitmap.Dispose();
            return source;
        }
    }
}
