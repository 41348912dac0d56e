/*
 * Makes a new Line that copies the endpoints and stroke thickness of another and gives it its own
 * brushes, so changing a brush on the clone leaves the original untouched.
 */
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class LineExtensionMethods
    {
        public static Line Clone(this Line line)
        {
            Line newLine = new Line() {
                X1 = line.X1,
                Y1 = line.Y1,
                X2 = line.X2,
                Y2 = line.Y2,
                StrokeThickness = line.StrokeThickness,
                
            };
            // Only solid brushes carry over, by their color. A gradient or other brush, or no
            // stroke at all, becomes black; Fill in the same cases becomes null.
            if (line.Stroke is SolidColorBrush)
            {
                newLine.Stroke = new SolidColorBrush((line.Stroke as SolidColorBrush).Color);
            }
            else
            {
                newLine.Stroke = new SolidColorBrush(Colors.Black);
            }
            if (line.Fill is SolidColorBrush)
            {
                newLine.Fill = new SolidColorBrush((line.Fill as SolidColorBrush).Color);
            }
            else
            {
                newLine.Fill = null;
            }
            return newLine;
        }
    }
}
