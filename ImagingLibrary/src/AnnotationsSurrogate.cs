using Dorvolor.Client.Libraries.ArrowLibrary;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Shapes;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    /// <summary>
    /// Annotations Surrogate for serialization.
    /// </summary>
    [KnownType(typeof(AnnotationLabelSurrogate))]
    [KnownType(typeof(ArrowSurrogate))]
    [KnownType(typeof(EllipseSurrogate))]
    [KnownType(typeof(TextBlockSurrogate))]
    [KnownType(typeof(AdjustableLineSurrogate))]
    [KnownType(typeof(LineSurrogate))]
    public class AnnotationsSurrogate
    {
        /// <summary>
        /// Gets or sets the strokes.
        /// </summary>
        public System.Collections.Generic.List<StrokeSurrogate> Strokes { get; set; }
        /// <summary>
        /// Gets or sets the shapes.
        /// </summary>
        public List<IUISurrogate> Shapes { get; set; }
        /// <summary>
        /// Gets or sets the measurement resolution that will be used to convert measurements to real life values.
        /// </summary>
        public double MeasurementResolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationsSurrogate"/> class.
        /// </summary>
        public AnnotationsSurrogate()
        {
            Strokes = new List<StrokeSurrogate>();
            Shapes = new List<IUISurrogate>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationsSurrogate"/> class.
        /// </summary>
        /// <param name="annotations">The annotations.</param>
        public AnnotationsSurrogate(Annotations annotations)
            : this()
        {
            // Stroke surrogates hold the stroke's own StylusPoints and DrawingAttributes objects,
            // not copies.
            foreach (var stroke in annotations.Strokes)
                Strokes.Add(new StrokeSurrogate(stroke));
            // Elements of any type not listed here are dropped without notice. Line is tested
            // before ArrowLine, so an ArrowLine that derives from Line would be saved as a plain
            // Line.
            foreach(var element in annotations.Shapes)
            {
                if (element is Line)
                    Shapes.Add(new LineSurrogate(element as Line));
                else if (element is ArrowLine)
                    Shapes.Add(new ArrowSurrogate(element as ArrowLine));
                else if (element is Ellipse)
                    Shapes.Add(new EllipseSurrogate(element as Ellipse));
                else if (element is TextBlock)
                    Shapes.Add(new TextBlockSurrogate(element as TextBlock));
                else if (element is AnnotationLabel)
                    Shapes.Add(new AnnotationLabelSurrogate(element as AnnotationLabel));
                else if (element is AdjustableLine)
                    Shapes.Add(new AdjustableLineSurrogate(element as AdjustableLine));
            }
        }

        /// <summary>
        /// Converts the Annotations Surrogate to an Annotations.
        /// </summary>
        /// <returns>An Annotations.</returns>
        public Annotations ToAnnotations()
        {
            Annotations annotations = new Annotations();
            foreach (StrokeSurrogate stroke in Strokes)
                annotations.Strokes.Add(stroke.ToStroke());
            // Shapes come back in their saved order, which keeps the z-order when they are added
            // to a canvas in list order.
            foreach (var element in Shapes)
                annotations.Shapes.Add(element.ToUIElement());
            annotations.MeasurementResolution = this.MeasurementResolution;
            return annotations;
        }

    }
}
