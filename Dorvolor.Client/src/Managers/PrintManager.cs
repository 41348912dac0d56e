/*
 * Prints a visual supplied by an IManagedPrintItem through the WPF PrintDialog. PrintVisual asks
 * the user for a printer and gets the visual. It then works out the space left after the user
 * margin and measures the header and footer heights so the item can size itself. Everything is
 * then handed to PrintManagerPaginator for printing. Cleanup in the finally block restores the
 * cursor, detaches the header from its parent panel, notifies the item and forces a garbage
 * collection.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.Client.Controls;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.Client.Managers
{
    public static class PrintManager
    {
        /// <summary>
        /// A null element or one with no parent is a no-op. Only Panel parents are handled; any
        /// other parent type throws NotImplementedException.
        /// </summary>
        public static void RemoveFromParent(FrameworkElement header)
        {
            if (header == null || header.Parent == null)
            {
                return;
            }

            if (header.Parent is Panel)
            {
                (header.Parent as Panel).Children.Remove(header);
                return;
            }

            throw new NotImplementedException("This parent type has not been implemented for content removal.");
        }

        private static Thickness GetPrinterMargin(PrintDialog printDialog)
        {
            PrintCapabilities printCapabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);
            return new Thickness
            {
                Left = printCapabilities.PageImageableArea.OriginWidth,
                Top = printCapabilities.PageImageableArea.OriginHeight,
                Right = printDialog.PrintableAreaWidth - printCapabilities.PageImageableArea.ExtentWidth - printCapabilities.PageImageableArea.OriginWidth,
                Bottom = printDialog.PrintableAreaHeight - printCapabilities.PageImageableArea.ExtentHeight - printCapabilities.PageImageableArea.OriginHeight
            };
        }
        public static void PrintVisual(IManagedPrintItem printItem, ManagedPrintOptions printOptions = default(ManagedPrintOptions))
        {
            // Saved so the finally block can restore it on every exit path, including
            // cancellation.
            Cursor originalCursor = Mouse.OverrideCursor;

            PrintManagerPaginator paginator = null;
            try
            {
                // Every return after this point still runs the finally block, so OnPrintComplete
                // is called even when the user cancels or the item supplies no visual.
                if (printItem == null)
                {
                    return;
                }

                PrintDialog printDialog = new PrintDialog();
                // ShowDialog returns bool?, and both false and null (dialog closed) end the print.
                if (printDialog.ShowDialog() != true)
                {
                    return;
                }

                FrameworkElement visual = printItem.GetPrintVisual();
                if (visual == null)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;

                //baseline is no padding pagination
                Thickness baseMargin = new Thickness();
                //add on any user defined margin
                Thickness userMargin = new Thickness(
                    baseMargin.Left + printOptions.Margin.Left,
                    baseMargin.Top + printOptions.Margin.Top,
                    baseMargin.Right + printOptions.Margin.Right,
                    baseMargin.Bottom + printOptions.Margin.Bottom
                );

                //clone the printer provided page values to obtain the page size (use printer, not user margin)
                Size pageSize = new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
                //switch page size to represent the actual printable space after removing the user defined margin
                Size printerSize = new Size(pageSize.Width - userMargin.Left - userMargin.Right, pageSize.Height - userMargin.Top - userMargin.Bottom);

                // With placement None, no header is requested, and a null header measures as
                // height 0.
                FrameworkElement header = printOptions.HeaderPlacement == PrintHeaderPlacement.None ? null : printItem.GetHeader();
                double headerHeight = GetHeaderHeight(header);
                double footerHeight = GetFooterHeight(pageSize);

                // The item may pick its own size from the usable space and the header and footer
                // heights. If it returns null, the visual is laid out at its natural,
                // unconstrained size, and the paginator receives a 0x0 size.
                Size? desiredSize = printItem.GetDesiredSize(printerSize, headerHeight, footerHeight);
                if (desiredSize == null)
                {
                    visual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    visual.Arrange(new Rect(new Point(0, 0), visual.DesiredSize));
                }

                paginator = new PrintManagerPaginator(visual, header, pageSize, printItem, desiredSize ?? default(Size), printOptions);

                // A blank or whitespace job name falls back to the fixed default name.
                printDialog.PrintDocument(paginator, string.IsNullOrWhiteSpace(printOptions.PrintJobName) ? "Edge Print Job" : printOptions.PrintJobName);

                // Reached only when printing returns normally. Header removal in the finally block
                // happens in every case.
                paginator.Cleanup();
            }
            finally
            {
                Mouse.OverrideCursor = originalCursor;
                if (paginator != null)
                {
                    RemoveFromParent(paginator.Header);
                }
                if (printItem != null)
                {
                    printItem.OnPrintComplete();
                }
                // Forces a full collection after every call that gets past the null check, whether
                // or not anything was printed.
                GC.Collect();
            }
        }

        private static double GetHeaderHeight(FrameworkElement header)
        {
            double height = 0;
            if (header != null)
            {
                //measure the desired height without any size constraint
                header.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                height = header.DesiredSize.Height;
            }
            return height;
        }
        /// <summary>
        /// Lays out a sample footer reading "Page 1 of 1", docked at the bottom of a page-sized
        /// DockPanel. The trailing Label is the panel's last child and fills the remaining space.
        /// The footer's arranged height is returned.
        /// </summary>
        private static double GetFooterHeight(Size pageSize)
        {
            PrintFooter footer = new PrintFooter
            {
                PageString = "Page 1 of 1"
            };

            DockPanel dummyPanel = new DockPanel
            {
                Height = pageSize.Height,
                Width = pageSize.Width,
            };
            DockPanel.SetDock(footer, Dock.Bottom);
            dummyPanel.Children.Add(footer);
            dummyPanel.Children.Add(new Label());

            dummyPanel.Measure(pageSize);
            dummyPanel.Arrange(new Rect(new Point(0, 0), pageSize));

            double height = footer.ActualHeight;
            // Clearing the panel detaches the sample footer after its height has been read.
            dummyPanel.Children.Clear();
            dummyPanel = null;
            footer = null;
            return height;
        }
    }
}
