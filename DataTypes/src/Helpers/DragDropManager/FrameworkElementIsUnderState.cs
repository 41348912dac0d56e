/*
 * Defines the attached boolean IsUnderDragCursor, false by default, which DragDropManager sets on
 * the element a drag is over; the getter returns false for a null element and the setter ignores
 * one.
 */
using System.Windows;

namespace Dorvolor.DataTypes.Helpers.DragDropManager
{
    public static class FrameworkElementIsUnderState
    {
        public static readonly DependencyProperty IsUnderDragCursorProperty =
            DependencyProperty.RegisterAttached(
                "IsUnderDragCursor",
                typeof(bool),
                typeof(FrameworkElementIsUnderState),
                new UIPropertyMetadata(false)
            );

        public static bool GetIsUnderDragCursor(FrameworkElement element)
        {
            if (element == null)
                return false;

            return (bool)element.GetValue(FrameworkElementIsUnderState.IsUnderDragCursorProperty);
        }

        public static void SetIsUnderDragCursor(FrameworkElement element, bool value)
        {
            if (element == null)
                return;

            element.SetValue(FrameworkElementIsUnderState.IsUnderDragCursorProperty, value);
        }
    }
}
