using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ImagingLibrary
{
    /// <summary>
    /// AdjustableLine Surrogate for serialization.
    /// </summary>
    public class AdjustableLineSurrogate : IUISurrogate
    {
        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        public List<Point> Points { get; set; }

        /// <summary>
        /// Gets or sets the index of the set.
        /// </summary>
        public int SetIndex { get; set; }

        /// <summary>
        /// Gets or sets the width of the stroke.
        /// </summary>
        public double StrokeThickness { get; set; }
        /// <summary>
        /// Gets or sets the color of the stroke.
        /// </summary>
        public Color StrokeColor { get; set; }
        /// <summary>
        /// Gets or sets the color of the fill.
        /// </summary>
        public Color FillColor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustableLineSurrogate"/> class.
        /// </summary>
        public AdjustableLineSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustableLineSurrogate"/> class.
        /// </summary>
        /// <param name="line">The line.</param>
        public AdjustableLineSurrogate(AdjustableLine line)
        {
            // GroupIndex is stored under the name SetIndex. Renaming either side breaks existing
            // saved strings.
            this.SetIndex = line.GroupIndex;
            this.Points = new List<Point>();
            // Points are copied one by one, so later edits to the line do not change the
            // surrogate.
            foreach (Point point in line.Points)
                this.Points.Add(new Point(point.X, point.Y));
            this.StrokeThickness = line.StrokeThickness;
            // A stroke brush that is not a solid colour is saved as black, and the same kind of
            // fill as transparent.
            if (line.Stroke is SolidColorBrush)
                this.StrokeColor = (line.Stroke as SolidColorBrush).Color;
            else
                this.StrokeColor = Colors.Black;
            if (line.Fill is SolidColorBrush)
                this.FillColor = (line.Fill as SolidColorBrush).Color;
            else
                this.FillColor = Colors.Transparent;
        }

        /// <summary>
        /// Converts the AdjustableLine Surrogate to UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // IsSelected is not saved, so restored lines start at the default of true. Because the
            // constructor sets that value without raising the change callback, the Stroke set here
            // stays.
            AdjustableLine line = new AdjustableLine()
            {
                GroupIndex = this.SetIndex,
                StrokeThickness = this.StrokeThickness,
                Stroke = new SolidColorBrush(this.StrokeColor),
                Fill = new SolidColorBrush(this.FillColor)
            };
            // A null Points list, from data with no points field, would throw here.
            line.Points = new List<Point>();
            foreach (Point point in this.Points)
                line.Points.Add(new Point(point.X, point.Y));
            return line;
        }
    }
}
