using System;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Dorvolor.Client.Helpers
{
    /// <summary>
    /// Xps Helper
    /// </summary>
    public static class XpsHelper
    {
        /// <summary>
        /// Generate paginated documents from any visual to fit on a Letter size page
        /// </summary>
        /// <param name="visualToCapture"></param>
        /// <param name="margin">(optional) a margin of {48px,48px,48px,48px}</param>
        /// <param name="pageWidth">(optional) letter width of 816px</param>
        /// <param name="pageHeight">(optional) letter height of 1056px</param>
        /// <returns></returns>
        public static byte[] ConvertVisualToPaginatedXpsDocument(UIElement visualToCapture, Thickness? margin = null, double? pageWidth = null, double? pageHeight = null)
        {
            // A WPF element can have only one parent, so it is taken from its current one before
            // going into the grid below; the outer finally puts it back.
            int childIndex;
            var parent = DetachVisualFromParent(visualToCapture as FrameworkElement, out childIndex);
            try
            {
                var doc = new FixedDocument();

                // Defaults are letter size at WPF's 96 units per inch: 816 by 1056 is 8.5 by 11
                // inches, with a half-inch margin, leaving 720 by 960 for content.
                margin = margin ?? new Thickness(48d);
                pageWidth = pageWidth ?? 816d;
                pageHeight = pageHeight ?? 1056d;

                var pageContentHeight = pageHeight.Value - (margin.Value.Top + margin.Value.Bottom);
                var pageContentWidth = pageWidth.Value - (margin.Value.Left + margin.Value.Right);

                var visual = new Grid()
                {
                    Width = pageContentWidth,
                    Background = Brushes.White
                };
                visual.Children.Add(visualToCapture);

                visual.UpdateLayout();
                // Measuring with unbounded height yields the full content height, and arranging at
                // that height lets the brushes below read every part of it.
                visual.Measure(new Size(pageContentWidth, double.PositiveInfinity));
                visual.Arrange(new Rect(new Size(pageContentWidth, visual.DesiredSize.Height)));

                // Content with zero height produces no pages and an empty document.
                var remainingHeight = visual.DesiredSize.Height;
                double offsetfromTop = 0;
                while (remainingHeight > 0)
                {
                    // create a page (a border with width/height and padded margins)
                    var page = new Border()
                    {
                        Width = pageWidth.Value,
                        Height = pageHeight.Value,
                        Padding = margin.Value
                    };

                    // create a content panel to hold the page content within the page's padded area
                    var pageContentVisual = Math.Min(remainingHeight, pageContentHeight);

                    var pageContent = new Grid();
                    pageContent.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });     // instead of reporting the header, if one exists, just offset the content to accomodate a header
                    pageContent.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    page.Child = pageContent;

                    // calculate the pagebreak
                    if (remainingHeight - pageContentVisual > 0) // don't calc a pagebreak for the last page
                        pageContentVisual = GetPageBreakOffset(visual, offsetfromTop, pageContentVisual);

                    // build the content for the page
                    var pageContentBrush = new VisualBrush(visual)
                    {
                        Stretch = Stretch.None,
                        ViewboxUnits = BrushMappingMode.Absolute,       // by default the width/height is 0,0,1,1 but we are working with actual sizes
                        TileMode = TileMode.None,                       // the viewbox is the chunk of the visual you're grabbing (since it's 0,chunkheight,width,chunkheight) it's only grabbing a snapshot of that portion once and basically slides the canvas behind the viewbox area
                        Viewbox = new Rect(0, offsetfromTop, pageContentWidth, pageContentVisual)
                    };
                    // Its height follows the possibly shortened break, so each page shows only its
                    // own slice and the next page starts exactly where this one ended.
                    var pageContentCanvas = new Canvas()
                    {
                        Width = pageContentWidth,
                        Height = pageContentVisual,
                        Background = pageContentBrush
                    };
                    pageContent.Children.Add(pageContentCanvas);

                    // Add the pagecontent to the document
                    var xpsPage = new FixedPage();
                    var xpsPageContent = new PageContent();
                    xpsPage.Children.Add(page);
                    ((IAddChild)xpsPageContent).AddChild(xpsPage);
                    doc.Pages.Add(xpsPageContent);

                    // increment the height indicators
                    offsetfromTop += pageContentVisual;
                    remainingHeight -= pageContentVisual;
                }

                // write the doc to bytes
                try
                {
                    var path = Path.GetTempFileName();
                    using (var package = Package.Open(path, FileMode.Create))
                    {
                        using (var xpsDoc = new XpsDocument(package))
                        {
                            var writer = XpsDocument.CreateXpsDocumentWriter(xpsDoc);
                            writer.Write(doc);
                        }
                    }
                    // Bytes are read only after both usings have closed, so the package is fully
                    // written to the file.
                    var bytes = File.ReadAllBytes(path);
                    File.Delete(path);
                    return bytes; 
                }
                catch (Exception ex)
                {
                    // Write failures are reported and turned into a null result, so callers must
                    // handle null.
                    ExceptionManager.HandleClientException(ex, false, true);
                    return null;
                }
                finally
                {
                    // reset the visual to it's original state
                    if (visual.Children.Contains(visualToCapture))
                        visual.Children.Remove(visualToCapture);
                }
            }
            finally
            {
                // The inner finally has already removed the element from the temporary grid, which
                // must happen first or adding it back here would give it a second parent.
                ReattachVisual(visualToCapture as FrameworkElement, parent, childIndex);
            }
        }

        /// <summary>
        /// Simple screenshot with size/alignment buffer removed saved as an xps doc
        /// </summary>
        /// <param name="visual"></param>
        /// <returns></returns>
        public static byte[] ConvertVisualToXpsDocument(FrameworkElement visual)
        {
            // clear the size/alignment buffer just for the printing operation
            var originalMargin = visual.Margin;
            // Left and top are zeroed so the content starts at the page origin; a margin of
            // 10,20,30,40 becomes 0,0,20,20.
            visual.Margin = new Thickness(0, 0, originalMargin.Right - originalMargin.Left, originalMargin.Bottom - originalMargin.Top);
            var originalTransform = visual.LayoutTransform;
            visual.LayoutTransform = null;
            // The size comes from the last layout pass, so an element never laid out is measured
            // and arranged at zero by zero.
            var sizeToPrint = new Size(visual.ActualWidth, visual.ActualHeight);
            visual.Measure(sizeToPrint);
            visual.Arrange(new Rect(sizeToPrint));

            try
            {
                var path = Path.GetTempFileName();
                using (Package package = Package.Open(path, FileMode.Create))
                {
                    using (XpsDocument doc = new XpsDocument(package))
                    {
                        XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
                        writer.Write(visual);
                    }
                }
                var bytes = File.ReadAllBytes(path);
                File.Delete(path);
                return bytes; 
            }
            catch (Exception)
            {
                // Here any failure yields null without being reported.
                return null;
            }
            finally
            {
                visual.Margin = originalMargin;
                visual.LayoutTransform = originalTransform;
            }
        }

        /// <summary>
        /// Give it a FixedDocument and get back xps bytes
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static byte[] GetXpsBytes(FixedDocument doc)
        {
            // Unlike the two converters, this lets write failures reach the caller.
            var path = Path.GetTempFileName();
            using (Package package = Package.Open(path, FileMode.Create))
            {
                using (XpsDocument xpsdoc = new XpsDocument(package))
                {
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsdoc);
                    writer.Write(doc);
                }
            }
            var bytes = File.ReadAllBytes(path);
            File.Delete(path);
            return bytes;
        }

        /// <summary>
        /// make a generic dependencyobject from a framework element and detach it from it's parent.  Handles Panel/Content/Decorator parents
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static DependencyObject DetachVisualFromParent(FrameworkElement element, out int childIndex)
        {
            // With no element or no parent there is nothing to detach; the null result makes
            // ReattachVisual do nothing. childIndex is the element's position in a Panel parent.
            childIndex = -1;
            if (element == null || element.Parent == null) return null;

            var parent = element.Parent;
            if (parent is Panel)
            {
                childIndex = (parent as Panel).Children.IndexOf(element);
                (parent as Panel).Children.Remove(element);
            }
            else if (parent is Decorator)
                (parent as Decorator).Child = null;
            else if (parent is ContentControl)
                (parent as ContentControl).Content = null;
            return parent;
        }

        /// <summary>
        /// Given a visual and a content start/end shave off some bytes to generate a non-splitting pagebreak
        /// </summary>
        /// <param name="visual"></param>
        /// <param name="startOffset"></param>
        /// <param name="currentPageBreakOffset"></param>
        /// <returns></returns>
        private static double GetPageBreakOffset(FrameworkElement visual, double startOffset, double currentPageBreakOffset)
        {
            // Test the bottom 50px of the page to see if a pagebreak exists.  If not, yield the pagebreak 50px earlier and test again

            var sizeTestHeight = Math.Min(50, currentPageBreakOffset);
            // The viewbox is the strip just above the proposed break; with startOffset 960 and a
            // proposed 960 it spans 1870 to 1920.
            var testPageBrush = new VisualBrush(visual)
            {
                Stretch = Stretch.None,
                ViewboxUnits = BrushMappingMode.Absolute,// by default the width/height is 0,0,1,1 but we are working with actual sizes
                TileMode = TileMode.None,                       // the viewbox is the chunk of the visual you're grabbing (since it's 0,chunkheight,width,chunkheight) it's only grabbing a snapshot of that portion once and basically slides the canvas behind the viewbox area
                Viewbox = new Rect(0, startOffset + currentPageBreakOffset - sizeTestHeight, visual.ActualWidth, sizeTestHeight)
            };
            var testCanvas = new Canvas()
            {
                Width = visual.Width,
                Height = sizeTestHeight,
                Background = testPageBrush
            };
            // The canvas is not in any tree, so it is laid out by hand before rendering.
            testCanvas.UpdateLayout();
            testCanvas.Measure(new Size(visual.Width, sizeTestHeight));
            testCanvas.Arrange(new Rect(new Size(visual.Width, sizeTestHeight)));

            // create a bitmap from the test canvas
            var rendertargetbitmap = new RenderTargetBitmap((int)testCanvas.ActualWidth, (int)testCanvas.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            rendertargetbitmap.Render(testCanvas);

            var height = rendertargetbitmap.PixelHeight;
            var width = rendertargetbitmap.PixelWidth;
            var bestbreak = height; // default to the end of the image

            // Rows are scanned bottom up so the first uniform row found keeps as much content as
            // possible on this page; if none is found the break stays where proposed.
            for (int i = height; i > 0; i--)
            {
                // Pbgra32 is 4 bytes per pixel, so a 720 pixel row is 2880 bytes.
                var stride = (rendertargetbitmap.Format.BitsPerPixel + 7) / 8 * width;
                var bits = new byte[stride];
                rendertargetbitmap.CopyPixels(new Int32Rect(0, i - 1, width, 1), bits, stride, 0);

                var isHomogenous = true;
                // Each byte is compared with the same channel of the next pixel, so a row
                // qualifies when all its pixels share one colour, whatever that colour is.
                for (int j = 0; j < bits.Length - 4; j++)
                {
                    if (bits[j] != bits[j + 4])
                    {
                        isHomogenous = false;
                        break;
                    }
                }
                if (isHomogenous)
                {
                    // Breaking at i keeps the uniform row i - 1 as the last row of this page.
                    bestbreak = i;
                    break;
                }
            }
            // Maps the pixel row back to layout units; with a proposed 960, a 50 high strip and a
            // break at row 30, the page ends at 940.
            return currentPageBreakOffset - sizeTestHeight + sizeTestHeight * bestbreak / height;
        }

        /// <summary>
        /// Reattach a visual to the passed parent if it's a panel type
        /// </summary>
        /// <param name="childVisual"></param>
        /// <param name="parent"></param>
        private static void ReattachVisual(FrameworkElement childVisual, DependencyObject parent, int childIndex)
        {
            if (childVisual == null || parent == null) return;

            // A Panel gets the element back at its former position in its Children.
            if (parent is Panel)
                (parent as Panel).Children.Insert(Math.Min(childIndex, (parent as Panel).Children.Count), childVisual);
            else if (parent is Decorator)
                (parent as Decorator).Child = childVisual;
            else if (parent is ContentControl)
                (parent as ContentControl).Content = childVisual;
        }
    }
}
