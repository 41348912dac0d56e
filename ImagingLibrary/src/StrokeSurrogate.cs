using System.Windows.Ink;
using System.Windows.Input;

namespace ImagingLibrary
{
    /// <summary>
    /// Stroke Surrogate for serialization.
    /// </summary>
    public class StrokeSurrogate
    {
        /// <summary>
        /// Gets or sets the stylus points.
        /// </summary>
        public StylusPointCollection StylusPoints { get; set; }
        /// <summary>
        /// Gets or sets the drawing attributes.
        /// </summary>
        public DrawingAttributes DrawingAttributes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrokeSurrogate"/> class.
        /// </summary>
        public StrokeSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StrokeSurrogate"/> class.
        /// </summary>
        /// <param name="stroke">The stroke.</param>
        public StrokeSurrogate(Stroke stroke)
        {
            this.StylusPoints = stroke.StylusPoints;
            this.DrawingAttributes = stroke.DrawingAttributes;
        }

        /// <summary>
        /// Converts the Stroke Surrogate to Stroke.
        /// </summary>
        /// <returns>A stroke.</returns>
        public Stroke ToStroke()
        {
            // A Stroke needs at least one stylus point. An empty point collection makes this
            // throw, and the caller in Annotations swallows that.
            return new Stroke(this.StylusPoints, this.DrawingAttributes);
        }
    }
}
