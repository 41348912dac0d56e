using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ImagingLibrary
{
    /// <summary>
    /// Ellipse Surrogate for serialization.
    /// </summary>
    public class EllipseSurrogate : IUISurrogate
    {
        /// <summary>
        /// Gets or sets the canvas left.
        /// </summary>
        public double CanvasLeft { get; set; }
        /// <summary>
        /// Gets or sets the canvas top.
        /// </summary>
        public double CanvasTop { get; set; }
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double Height { get; set; }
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
        /// Initializes a new instance of the <see cref="EllipseSurrogate"/> class.
        /// </summary>
        public EllipseSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EllipseSurrogate"/> class.
        /// </summary>
        /// <param name="ellipse">The ellipse.</param>
        public EllipseSurrogate(Ellipse ellipse)
        {
            // The unboxing cast needs Canvas.Left and Canvas.Top to hold doubles. If they are
            // unset they read as NaN, and NaN is then stored.
            this.CanvasLeft = (double)ellipse.GetValue(Canvas.LeftProperty);
            this.CanvasTop = (double)ellipse.GetValue(Canvas.TopProperty);
            this.Width = ellipse.Width;
            this.Height = ellipse.Height;
            this.StrokeThickness = ellipse.StrokeThickness;
            if (ellipse.Stroke is SolidColorBrush)
                this.StrokeColor = (ellipse.Stroke as SolidColorBrush).Color;
            else
                this.StrokeColor = Colors.Black;
            if (ellipse.Fill is SolidColorBrush)
                this.FillColor = (ellipse.Fill as SolidColorBrush).Color;
            else
                this.FillColor = Colors.Transparent;
        }

        /// <summary>
        /// Converts the Ellipse Surrogate to UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // Only size and position are kept. Any render transform or rotation on the original
            // ellipse is not saved.
            Ellipse ellipse = new Ellipse()
            {
                Width = this.Width,
                Height = this.Height,
                StrokeThickness = this.StrokeThickness,
                Stroke = new SolidColorBrush(this.StrokeColor),
                Fill = new SolidColorBrush(this.FillColor),
            };
            // The position goes back as Canvas attached properties, so the ellipse only lands in
            // place inside a Canvas.
            ellipse.SetValue(Canvas.LeftProperty, this.CanvasLeft);
            ellipse.SetValue(Canvas.TopProperty, this.CanvasTop);
            return ellipse;
        }
    }
}
