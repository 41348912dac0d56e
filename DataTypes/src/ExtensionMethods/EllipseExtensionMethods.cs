/*
 * Adds a Clone extension that builds a new Ellipse from the source's size, stroke thickness,
 * Canvas position and solid brush colours, so the copy can be placed independently.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class EllipseExtensionMethods
    {
        public static Ellipse Clone(this Ellipse ellipse)
        {
            // Only these properties and the two Canvas offsets are copied. Anything else on the
            // source keeps its default on the copy.
            var returnValue = new Ellipse
                              {
                                  Width = ellipse.Width,
                                  Height = ellipse.Height,
                                  StrokeThickness = ellipse.StrokeThickness
                              };
            returnValue.SetValue(Canvas.LeftProperty, ellipse.GetValue(Canvas.LeftProperty));
            returnValue.SetValue(Canvas.TopProperty, ellipse.GetValue(Canvas.TopProperty));

            // Deal with brushes
            if (ellipse.Stroke is SolidColorBrush)
            {
                returnValue.Stroke = new SolidColorBrush((ellipse.Stroke as SolidColorBrush).Color);
            }
            else
            {
                // Any stroke that is not a solid colour, including a gradient or a null stroke,
                // becomes black instead of being copied.
                returnValue.Stroke = new SolidColorBrush(Colors.Black);
            }

            if (ellipse.Fill is SolidColorBrush)
            {
                returnValue.Fill = new SolidColorBrush((ellipse.Fill as SolidColorBrush).Color);
            }
            else
            {
                // Fills that are not solid colours are dropped, so the copy has no fill.
                returnValue.Fill = null;
            }

            return returnValue;
        }
    }
}
