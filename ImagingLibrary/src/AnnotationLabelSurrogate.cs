using Dorvolor.DataTypes.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ImagingLibrary
{
    /// <summary>
    /// Annotation LAbel for serialization.
    /// </summary>
    public class AnnotationLabelSurrogate : IUISurrogate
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
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationLabelSurrogate"/> class.
        /// </summary>
        public AnnotationLabelSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationLabelSurrogate"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        public AnnotationLabelSurrogate(AnnotationLabel label)
        {
            // Only text, size, colour and position are saved. The constructor rebuilds the font
            // size, radius and text colour from these.
            this.CanvasLeft = (double)label.GetValue(Canvas.LeftProperty);
            this.CanvasTop = (double)label.GetValue(Canvas.TopProperty);
            this.Text = label.Text;
            this.Size = label.Size;
            this.Color = label.Color;
        }

        /// <summary>
        /// Converts the Annotation Label Surrogate to an UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // A new label gets a fresh Guid, so Id is not kept across saving and restoring.
            AnnotationLabel label = new AnnotationLabel(this.Text, this.Size, this.Color);
            label.SetValue(Canvas.LeftProperty, this.CanvasLeft);
            label.SetValue(Canvas.TopProperty, this.CanvasTop);
            return label;
        }
    }
}
