namespace Dorvolor.DataTypes.Helpers
{
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;
    using System;

    /// <summary>
    /// This class provides Mouse related utilities such as current mouse coordinates.
    /// </summary>
    public class MouseUtilities
    {
        /// <summary>
        /// This struct is used to interop the native methods and provides the Point,
        /// which specifies the current mouse cursor position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            /// <summary>
            /// X coordinate of the current mouse cursor position.
            /// </summary>
            public Int32 X;

            /// <summary>
            /// Y coordinate of the current mouse cursor position.
            /// </summary>
            public Int32 Y;
        };

        /// <summary>
        /// This native method provides the global mouse coordinates.
        /// These coordinates are not relative to the WPF application window.
        /// </summary>
        /// <param name="pt"> Win32Point parameter which specifies the coordinates of the current mouse position.</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// Reads the cursor in screen pixels and converts it into the coordinate space of
        /// relativeTo. If the visual has no presentation source, PointFromScreen throws
        /// InvalidOperationException, and (0,0) is returned instead.
        /// </summary>
        public static Point GetMousePosition(Visual relativeTo)
        {
            Win32Point point = new Win32Point();

            // GetCursorPos gives screen coordinates, so they must pass through PointFromScreen
            // before they can be compared with WPF layout values.
            GetCursorPos(ref point);
            try
            {
                return relativeTo.PointFromScreen(new Point(point.X, point.Y));
            }
            catch (InvalidOperationException)
            {
                return new Point(0, 0); // point is not currently over a WPF window
            }
        }

        /// <summary>
        /// GetDescendantBounds is in target's own coordinate space, so the mouse position has to be
        /// taken relative to that same target.
        /// </summary>
        public static bool IsMouseOver(Visual target)
        {
            Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
            Point mousePos = GetMousePosition(target);
            return bounds.Contains(mousePos);
        }

        /// <summary>
        /// This native method converts the coordinates MSLL coordinates to the client co-ordinates.
        /// </summary>
        /// <param name="hwnd">Pointer to window resource object.</param>
        /// <param name="pt">Win32Point parameter which specifies the MSLL coordinates.</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool ScreenToClient(IntPtr hwnd, ref Win32Point pt);

        /// <summary>
        /// Hit-tests at the mouse position, then walks up the visual tree to the first ancestor (or
        /// the hit element itself) of targetType. Returns null when nothing is hit, no match is
        /// found, or the match is not a UIElement.
        /// </summary>
        public static UIElement GetHoverTarget(UIElement containerElement, Type targetType)
        {
            Point mousePos = GetMousePosition(containerElement);
            DependencyObject target = (DependencyObject)containerElement.InputHitTest(mousePos);

            while (target != null && !targetType.IsInstanceOfType(target))
            {
                // Each step moves one visual parent up. The loop ends at the root, where GetParent
                // yields null.
                target = VisualTreeHelper.GetParent(target);
            }

            return target as UIElement;
        }
    }
}
