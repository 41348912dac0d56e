using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ImagingLibrary
{
    /// <summary>
    /// Line Surrogate for serialization.
    /// </summary>
    public class LineSurrogate : IUISurrogate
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
        /// Initializes a new instance of the <see cref="LineSurrogate"/> class.
        /// </summary>
        public LineSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineSurrogate"/> class.
        /// </summary>
        /// <param name="line">The line.</param>
        public LineSurrogate(Line line)
        {
            this.X1 = line.X1;
            this.Y1 = line.Y1;
            this.X2 = line.X2;
            this.Y2 = line.Y2;
            this.StrokeThickness = line.StrokeThickness;
            // A brush that is not a solid colour is saved as black for the stroke and transparent
            // for the fill, so gradients and images are lost.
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
        /// Converts the Line Surrogate to UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // The fill is always restored as a brush, even a transparent one, and never as null as
            // on the original.
            Line line = new Line()
            {
                X1 = this.X1,
                Y1 = this.Y1,
                X2 = this.X2,
                Y2 = this.Y2,
                StrokeThickness = this.StrokeThickness,
                Stroke = new SolidColorBrush(this.StrokeColor),
                Fill = new SolidColorBrush(this.FillColor)
            };
            return line;
        }
    }
}
