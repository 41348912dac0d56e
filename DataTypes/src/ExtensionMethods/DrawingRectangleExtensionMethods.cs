/*
 * Tests a WPF point against a System.Drawing rectangle with inclusive edges, so points on Right or
 * Bottom count as inside.
 */
using System.Drawing;
using System.Windows;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class DrawingRectangleExtensionMethods
    {
        public static bool ContainsPoint(this System.Drawing.Rectangle rectangle, System.Windows.Point point)
        {
            return rectangle.Left <= point.X && point.X <= rectangle.Right && rectangle.Top <= point.Y && point.Y <= rectangle.Bottom;
        }
    }
}
