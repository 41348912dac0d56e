using System;
using System.Runtime.InteropServices;
using System.Windows;
using Dorvolor.Client.Controls;
using Dorvolor.Client.Managers;
using Dorvolor.DataTypes.Interfaces;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Drawing;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Helpers
{
    /// <summary>
    /// Splits a pre-rendered bitmap of a visual into print pages with an optional header and
    /// footer. GetPage moves its offsets forward, so pages must be requested in order, from first
    /// to last.
    /// </summary>
    public class PrintManagerPaginator : DocumentPaginator
    {
        #region EXT-DLL

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern Boolean DeleteObject(IntPtr hObject);

        #endregion

        #region Private Fields

        private double _nextHorizontalOffset;
        private double _nextVerticalOffset;
        private object _pageSizeLock = new object();

        #endregion

        #region Constructors

        public PrintManagerPaginator(FrameworkElement visual, FrameworkElement header, Size pageSize, IManagedPrintItem printItem, Size visualSize, ManagedPrintOptions printOptions = new ManagedPrintOptions())
        {
            VisualToPrint = visual;
            PageSize = pageSize;
            PrintOptions = printOptions;
            VisualToPrintSize = visualSize;
            PrintItem = printItem;

            //Calling this to get the footer height.
            if (!printOptions.ExcludeFooter)
            {
                // The footer is laid out once on an empty page only to measure its height, because
                // EffectivePageHeight needs that height before any page exists.
                var footer = GetFooter(0);
                var footerPanel = new DockPanel { Height = pageSize.Height, Width = pageSize.Width };
                DockPanel.SetDock(footer, Dock.Bottom);
                footerPanel.Children.Add(footer);
                footerPanel.Children.Add(new Label());
                footerPanel.Measure(pageSize);
                footerPanel.Arrange(new Rect(new Point(0, 0), pageSize));
                FooterHeight = footer.ActualHeight;
            }

            Header = header;

            if (header != null)
            {
                // Measuring with unlimited space gives the header's natural height, which is then
                // taken off each page that shows it.
                header.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                HeaderHeight = header.DesiredSize.Height;
            }

            PagesPrinted = 0;
            // The bitmap is generated last, because its size depends on the options and sizes set
            // above.
            GenerateVisualBitmap();
        }

        #endregion

        #region Public Properties

        public override bool IsPageCountValid
        {
            get
            {
                return true;
            }
        }

        public override int PageCount
        {
            get
            {
                //we need to lock around the VisualToPrint and PageSize because it is actually possible
                //that the UI thread could make those null while we are processing the PageCount
                lock (_pageSizeLock)
                {
                    // Zero pages are reported while the visual or page size is missing, because
                    // the UI thread can clear them.
                    if (VisualToPrint == null || PageSize == Size.Empty)
                        return 0;
                    if (PrintOptions.FitToSinglePage)
                    {
                        return 1;
                    }
                    double verticalOffset = 0, horizontalOffset = 0;
                    Int32 pagesPrinted = 0;
                    // Runs the same tiling as GetPageRectangle without moving the real offsets:
                    // rows of pages across the width, then the next row down.
                    while (verticalOffset < VisualToPrintSize.Height)
                    {
                        while (horizontalOffset < VisualToPrintSize.Width)
                        {
                            double effectivePageWidth = EffectivePageWidth;
                            //Code to handle horizontal and vertical page breaks.
                            if (this.PrintItem.HasCustomPageBreaks && this.VisualImage != null)
                            {
                                double? nextBreak = this.PrintItem.GetSuggestedHorizontalPageBreak(
                                    horizontalOffset, effectivePageWidth);
                                effectivePageWidth = nextBreak.HasValue ?
                                    nextBreak.Value - horizontalOffset : effectivePageWidth;
                            }
                            horizontalOffset += effectivePageWidth;
                            pagesPrinted++;
                        }
                        //Resetting the offsets.
                        double effectivePageHeight = GetEffectivePageHeight(verticalOffset);
                        if (this.PrintItem.HasCustomPageBreaks && this.VisualImage != null)
                        {
                            double? nextBreak = this.PrintItem.GetSuggestedVerticalPageBreak(
                                verticalOffset, effectivePageHeight);
                            effectivePageHeight = nextBreak.HasValue ?
                                nextBreak.Value - verticalOffset : effectivePageHeight;
                        }
                        horizontalOffset = 0;
                        verticalOffset += effectivePageHeight;
                    }
                    return pagesPrinted;
                }
            }
        }

        public override Size PageSize { get; set; }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Internal Properties

        internal double EffectivePageHeight
        {
            get
            {
                // The height at the next page's offset, so it changes once _nextVerticalOffset moves off 0.
                return GetEffectivePageHeight(_nextVerticalOffset);
            }
        }

        internal double EffectivePageWidth
        {
            get
            {
                return PageSize.Width - (PrintOptions.Margin.Left + PrintOptions.Margin.Right);
            }
        }

        private double FooterHeight
        {
            get;
            set;
        }

        private double HeaderHeight
        {
            get;
            set;
        }

        private Int32 PagesPrinted
        {
            get;
            set;
        }

        internal FrameworkElement Header
        {
            get;
            private set;
        }

        public FrameworkElement VisualToPrint
        {
            get;
            private set;
        }

        private Image VisualImage
        {
            get;
            set;
        }

        internal IManagedPrintItem PrintItem
        {
            get;
            private set;
        }

        public ManagedPrintOptions PrintOptions
        {
            get;
            private set;
        }

        public Size VisualToPrintSize
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        public override DocumentPage GetPage(Int32 pageNumber)
        {
            // The margins sit on the panel itself, so its size is the page size less the margins
            // on each side.
            var documentPanel = new DockPanel() { Margin = this.PrintOptions.Margin };
            documentPanel.Height = this.PageSize.Height - (documentPanel.Margin.Top + documentPanel.Margin.Bottom);
            documentPanel.Width = this.PageSize.Width - (documentPanel.Margin.Left + documentPanel.Margin.Right);

            if (!this.PrintOptions.ExcludeFooter)
            {
                var footer = this.GetFooter(pageNumber + 1);
                DockPanel.SetDock(footer, Dock.Bottom);
                documentPanel.Children.Add(footer);
            }

            //Forcing it to hit the parent property, which should always exist, even if it is only a PrintPreviewPage
            PrintManager.RemoveFromParent(Header);

            if (this.PrintOptions.HeaderPlacement == PrintHeaderPlacement.AllPages || (this.PrintOptions.HeaderPlacement == PrintHeaderPlacement.FirstPageRow && this._nextVerticalOffset == 0))
            {
                DockPanel.SetDock(Header, Dock.Top);
                documentPanel.Children.Add(Header);
            }

            var pageRectangle = this.GetPageRectangle();

            var toPrintPanel = new Canvas();
            toPrintPanel.Height = pageRectangle.Height;
            toPrintPanel.Width = pageRectangle.Width;
            toPrintPanel.HorizontalAlignment = HorizontalAlignment.Left;
            toPrintPanel.VerticalAlignment = VerticalAlignment.Top;

            // Each page shows only the pageRectangle part of the single stored image, set as an
            // absolute Viewbox with no stretching.
            var rectangleBrush = new VisualBrush(VisualImage);
            rectangleBrush.Stretch = Stretch.None;

            rectangleBrush.ViewboxUnits = BrushMappingMode.Absolute;

            rectangleBrush.TileMode = TileMode.None;

            rectangleBrush.Viewbox = pageRectangle;

            DockPanel.SetDock(toPrintPanel, Dock.Top);
            toPrintPanel.Background = rectangleBrush;
            documentPanel.Children.Add(toPrintPanel);
            // On a shorter page, for instance one cut by a custom break or the last one, a
            // placeholder child is added to the canvas.
            if (toPrintPanel.Height != this.EffectivePageHeight)
            {
                toPrintPanel.Children.Add(new Label());
            }
            documentPanel.Measure(PageSize);
            documentPanel.Arrange(new Rect(new Point(0, 0), documentPanel.DesiredSize));
            return new DocumentPage(documentPanel, PageSize, new Rect(), new Rect());
        }

        /// <summary>
        /// This might be wrong!  The code I found was to get an image of a sub-set of a visual. I changed it to drop in a new standard UIElement,
        /// then created a Visual Brush from a Image using that Visual
        /// </summary>
        public BitmapSource GetVisualImageFromElement(FrameworkElement element)
        {
            GC.Collect();
            var documentDpi = PrintOptions.EffectiveDpi;

            double scalingFactor = documentDpi / 96.0;
            var elementSize = new Rect(0, 0, element.ActualWidth, element.ActualHeight);

            // The pixel size is scaled from WPF's 96 units per inch to the print DPI, so at 300
            // DPI an element 960 wide gives 3000 pixels.
            var bitmap = new RenderTargetBitmap((int)(element.ActualWidth * scalingFactor), (int)(element.ActualHeight * scalingFactor), documentDpi, documentDpi, PixelFormats.Pbgra32);
            bitmap.Render(element);
            var bitmapEncoder = new PngBitmapEncoder();
            bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmap));
            var ms = new MemoryStream();
            bitmapEncoder.Save(ms);

            var bitmapImage = new Bitmap(ms);

            BitmapSource returnMe = null;

            // GetHbitmap creates a GDI handle that the managed wrapper does not own, so it is
            // freed with DeleteObject once copied.
            IntPtr intPtr = bitmapImage.GetHbitmap();
            returnMe = Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero,
                            Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(intPtr);
            
            //If we're printing grayscale, then convert the bitmap using appropriate methodology.  By default, the 'rawest' conversion with every piece
            //of color information is going to be used, because it uses less CPU and actually prints quite a bit faster than the other solution.
            if (PrintOptions.PrintGrayScale)
            {
                var colorBitmap = new FormatConvertedBitmap();
                colorBitmap.BeginInit();
                colorBitmap.Source = returnMe;
                // A gray format is applied only when grayscale is requested, and it replaces the
                // color bitmap that is returned.
                colorBitmap.DestinationFormat = PixelFormats.Gray32Float;
                colorBitmap.EndInit();

                returnMe = colorBitmap;
            }

            ms.Close();
            ms.Dispose();
            bitmapImage.Dispose();

            return returnMe;
        }

        #endregion

        #region Non-Public Methods

        private void GenerateVisualBitmap()
        {
            var printGrid = new Grid();

            // VisualToPrint is added to a temporary grid only for rendering, and removed
            // afterwards so it can still be placed elsewhere.
            printGrid.Children.Add(VisualToPrint);

            //NEW BEHAVIOR: The user can either explicitly state the x,y or just call it fit to a single page, and it will figure out the aspect ratio
            if (PrintOptions.FitToSinglePage)
            {
                printGrid.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            else
            {
                printGrid.Measure(VisualToPrintSize);
            }
            
            printGrid.Arrange(new Rect(new Point(0, 0), printGrid.DesiredSize));
            printGrid.UpdateLayout();

            var source = GetVisualImageFromElement(printGrid);

            printGrid.Children.Remove(VisualToPrint);

            var image = new Image();
            image.Source = source;
            image.Measure(VisualToPrintSize);
            image.Arrange(new Rect(new Point(0, 0), image.DesiredSize));
            VisualImage = image;
        }

        /// <summary>
        /// The page height less the margins, the footer height and the header height, where the
        /// header is not counted on pages after the first when it shows only there.
        /// </summary>
        private double GetEffectivePageHeight(double verticalOffset)
        {
            return PageSize.Height - (PrintOptions.Margin.Bottom + PrintOptions.Margin.Top + (PrintOptions.ExcludeFooter ? 0 : FooterHeight) + ((PrintOptions.HeaderPlacement == PrintHeaderPlacement.None || (PrintOptions.HeaderPlacement == PrintHeaderPlacement.FirstPageRow && verticalOffset != 0)) ? 0 : HeaderHeight));
        }

        private FrameworkElement GetFooter(Int32 pageNumber)
        {
            // The constructor calls this with page 0 only to measure the footer, and that text is
            // never printed.
            return new PrintFooter() { PageString = this.PageCount == 1 ? "Page 1" : String.Format("Page {0} of {1}", pageNumber, this.PageCount) };
        }

        /// <summary>
        /// Returns the source area for the next page and moves the shared offsets forward, so every
        /// call uses up one page.
        /// </summary>
        private Rect GetPageRectangle()
        {
            double effectivePageHeight, effectivePageWidth;
            effectivePageHeight = this.EffectivePageHeight;
            effectivePageWidth = this.EffectivePageWidth;

            //Code to handle horizontal and vertical page breaks.
            if (this.PrintItem.HasCustomPageBreaks)
            {
                double? nextBreak = this.PrintItem.GetSuggestedVerticalPageBreak(
                    _nextVerticalOffset, effectivePageHeight);
                effectivePageHeight = nextBreak.HasValue ?
                    nextBreak.Value - _nextVerticalOffset : effectivePageHeight;

                nextBreak = this.PrintItem.GetSuggestedHorizontalPageBreak(
                    _nextHorizontalOffset, effectivePageWidth);
                effectivePageWidth = nextBreak.HasValue ?
                    nextBreak.Value - _nextHorizontalOffset : effectivePageWidth;

            }

            var pageRectangle = new Rect(new Point(_nextHorizontalOffset, _nextVerticalOffset), new Size(effectivePageWidth, effectivePageHeight));

            //we need to lock around these two fields because to actually use them, the UI thread cannot have changed them out from underneath us
            lock (_pageSizeLock)
            {
                _nextHorizontalOffset += effectivePageWidth;
                // Once the width is covered, the next page starts a new row at the left, one page
                // height lower.
                if (_nextHorizontalOffset >= VisualToPrintSize.Width)
                {
                    _nextHorizontalOffset = 0;
                    _nextVerticalOffset += effectivePageHeight;
                }
                PagesPrinted++;
            }

            return pageRectangle;
        }

        #endregion

        //Something happened that made the need for this cleanup fire off!
        internal void Cleanup()
        {
            //This mangled hell is the only way to get GC to clean this up, don't know why.
            var image = VisualImage;
            // The property and the image's Source are both cleared so neither keeps the large
            // bitmap alive.
            VisualImage = null;
            image.Source = null;
        }
    }
}
