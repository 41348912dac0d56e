/*
 * Lets stack entries be dragged onto tree items and dropped into a stack category. A drag is
 * accepted when its data object carries the DragElement format. That same object supplies the
 * feedback element, the pointer offset and the StackEntryId read on drop. On drop, the target
 * TreeViewItem's bound row yields a category id, and the enclosing StacksViewer moves the entry
 * there.
 */
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Helpers.DragDropManager;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Dorvolor.Client.Globals;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class StacksDropTargetAdvisor : IDropTargetAdvisor
    {
        /// <summary>
        /// Fetched once for the type; IsValidDataObject tests for it by its name.
        /// </summary>
        static DataFormat SupportedFormat = DataFormats.GetDataFormat("DragElement");

        public bool IsValidDataObject(IDataObject obj)
        {
            return obj.GetDataPresent(SupportedFormat.Name);
            
        }

        public void OnDropCompleted(IDataObject obj, FrameworkElement targetElement, DropTargetLocation dropTargetLocation)
        {
            FrameworkElement targetEntry = targetElement as TreeViewItem;
            if (targetEntry == null)
                return;

            // The item's DataContext must be a DataRowView, and its table name picks the column
            // that holds the category id.
            DataRowView rowView = targetEntry.DataContext as DataRowView;
            if (targetEntry is TreeViewItem && rowView != null)
            {
                int scId;
                // A category row gives its own scid, while an entry row gives its seSCid, so
                // dropping onto an entry moves the dragged entry into that entry's category.
                if (rowView.Row.Table.TableName == "StackCategory")
                {
                    scId = Convert.ToInt32(rowView["scid"]);
                }
                else if (rowView.Row.Table.TableName == "StackEntry")
                {
                    scId =  Convert.ToInt32(rowView["seSCid"]);
                }
                else
                {
                    // Rows from any other table end the drop without a move.
                    return;
                }

                int seId = Convert.ToInt32(obj.GetData("StackEntryId"));
                // Walks up the visual tree from the drop target to the StacksViewer that holds it.
                var tree = VisualElementHelper.GetParentElement(targetElement, typeof(StacksViewer)) as StacksViewer;
                tree.MoveStackEntry(seId, scId);
            }
        }

        public System.Windows.UIElement GetVisualFeedback(IDataObject obj)
        {
            return ExtractElement(obj);
        }

        private UIElement ExtractElement(IDataObject obj)
        {
            return obj.GetData("DragElement") as UIElement;
        }

        public DropTargetInsertionType GetDropTargetInsertionType(System.Windows.FrameworkElement targetElement)
        {
            return DropTargetInsertionType.BeforeAfter;
        }

        public Type GetTargetElementType()
        {
            return typeof(TreeViewItem);
        }

        public bool GetTargetAdornerIsSeperatorHorizontal()
        {
            return true;
        }

        public System.Windows.Thickness GetInsertionAdornerMargin(System.Windows.FrameworkElement targetElement)
        {
            return new Thickness(0);
        }

        public Size GetInsertionTargetSize(FrameworkElement targetElement)
        {
            return targetElement.RenderSize;
        }

        public Point GetOffsetPoint(IDataObject obj)
        {
            // The data object must hold a Point under Offset, or this unboxing cast throws.
            return (Point)obj.GetData("Offset");
        }

        public bool UpdateAdornerPosition(DropPreviewAdorner previewAdorner, Point position, Point offsetPoint, Point dragStartPoint)
        {
            return false;
        }
    }
}
