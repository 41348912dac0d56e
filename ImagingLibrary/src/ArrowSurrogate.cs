using Dorvolor.Client.Libraries.ArrowLibrary;
using System.Windows;
using System.Windows.Media;

namespace ImagingLibrary
{
    /// <summary>
    /// Arrow Surrogate for serialization.
    /// </summary>
    public class ArrowSurrogate : IUISurrogate
    {
        /// <summary>
        /// Gets or sets the x1.
        /// </summary>
        public double X1 { get; set; }

        /// <summary>
        /// Gets or sets the x2.
        /// </summary>
        public double X2 { get; set; }

        /// <summary>
        /// Gets or sets the y1.
        /// </summary>
        public double Y1 { get; set; }

        /// <summary>
        /// Gets or sets the y2.
        /// </summary>
        public double Y2 { get; set; }

        /// <summary>
        /// Gets or sets the arrow angle.
        /// </summary>
        public double ArrowAngle { get; set; }

        /// <summary>
        /// Gets or sets the length of the arrow.
        /// </summary>
        public double ArrowLength { get; set; }

        /// <summary>
        /// Gets or sets the arrow ends type.
        /// </summary>
        public ArrowEnds ArrowEnds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the arrow is closed.
        /// </summary>
        public bool IsArrowClosed { get; set; }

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
        /// Initializes a new instance of the <see cref="ArrowSurrogate"/> class.
        /// </summary>
        public ArrowSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrowSurrogate"/> class.
        /// </summary>
        /// <param name="arrow">The arrow.</param>
        public ArrowSurrogate(ArrowLine arrow)
        {
            this.X1 = arrow.X1;
            this.Y1 = arrow.Y1;
            this.X2 = arrow.X2;
            this.Y2 = arrow.Y2;
            // Arrow head angle, length, ends and closed state are copied along with the endpoints,
            // so the head is rebuilt the same shape.
            this.ArrowAngle = arrow.ArrowAngle;
            this.ArrowLength = arrow.ArrowLength;
            this.ArrowEnds = arrow.ArrowEnds;
            this.IsArrowClosed = arrow.IsArrowClosed;
            this.StrokeThickness = arrow.StrokeThickness;
            // A stroke brush that is not a solid colour becomes black, and the same kind of fill
            // becomes transparent.
            if (arrow.Stroke is SolidColorBrush)
                this.StrokeColor = (arrow.Stroke as SolidColorBrush).Color;
            else
                this.StrokeColor = Colors.Black;
            if (arrow.Fill is SolidColorBrush)
                this.FillColor = (arrow.Fill as SolidColorBrush).Color;
            else
                this.FillColor = Colors.Transparent;
        }

        /// <summary>
        /// Converts the Arrow Surrogate to UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // The restored arrow always gets solid-colour brushes, even where the original had
            // none.
            ArrowLine line = new ArrowLine
            {
                X1 = this.X1,
                Y1 = this.Y1,
                X2 = this.X2,
                Y2 = this.Y2,
                ArrowAngle = this.ArrowAngle,
                ArrowLength = this.ArrowLength,
                ArrowEnds = this.ArrowEnds,
                IsArrowClosed = this.IsArrowClosed,
                StrokeThickness = this.StrokeThickness,
                Stroke = new SolidColorBrush(this.StrokeColor),
                Fill = new SolidColorBrush(this.FillColor)
            };
            return line;
        }
    }
}
