/*
 * Defines the contracts a drag-and-drop manager works through. A source advisor decides what can
 * be dragged, packages it as a DataObject and is told the final effect. A target advisor validates
 * incoming data, supplies preview visuals, offsets and adorner placement, and receives the drop
 * along with the section of the target where it landed. The two enums describe that section and
 * which insertion positions a target accepts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorvolor.DataTypes.Helpers.DragDropManager
{
    public enum DropTargetLocation
    {
        /// <summary>
        /// Numbering starts at 1, so default(DropTargetLocation) is 0 and matches no named member.
        /// </summary>
        FirstSection = 1,
        MiddleSection,
        LastSection,
    }

    public enum DropTargetInsertionType
    {
        None = 1,
        BeforeAfter,
        BeforeAfterInside,
        BeforeInside,
        Inside,
    }

    public interface IDragSourceAdvisor
    {
        UIElement SourceUI { get; set; }
        DragDropEffects SupportedEffects { get; }
        DataObject GetDataObject(UIElement draggedElt, Point offsetPoint);
        void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects);
        bool IsDraggable(UIElement dragElt);
    }

    public interface IDropTargetAdvisor
    {
        bool IsValidDataObject(IDataObject obj);
        void OnDropCompleted(IDataObject obj, FrameworkElement targetElement, DropTargetLocation dropTargetLocation);
        UIElement GetVisualFeedback(IDataObject obj);
        Point GetOffsetPoint(IDataObject obj);
        DropTargetInsertionType GetDropTargetInsertionType(FrameworkElement targetElement);
        bool GetTargetAdornerIsSeperatorHorizontal();
        Type GetTargetElementType();
        Thickness GetInsertionAdornerMargin(FrameworkElement targetElement);
        Size GetInsertionTargetSize(FrameworkElement targetElement);
        bool UpdateAdornerPosition(DropPreviewAdorner previewAdorner, Point position, Point offsetPoint, Point dragStartPoint);
    }
}
