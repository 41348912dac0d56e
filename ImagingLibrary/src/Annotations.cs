using System.Collections.Generic;
using System.Windows.Ink;
using System.Windows;

namespace ImagingLibrary
{
    /// <summary>
    /// Provides common annotation objects collection.
    /// </summary>
    public class Annotations
    {
        /// <summary>
        /// Gets or sets the strokes.
        /// </summary>
        public System.Windows.Ink.StrokeCollection Strokes { get; set; }
        /// <summary>
        /// Gets or sets the shapes.
        /// </summary>
        public List<UIElement> Shapes { get; set; }
        /// <summary>
        /// Gets or sets the measurement resolution that will be used to convert measurements to real life values.
        /// </summary>
        public double MeasurementResolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Annotations"/> class.
        /// </summary>
        public Annotations()
        {
            Strokes = new System.Windows.Ink.StrokeCollection();
            Shapes = new List<UIElement>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Annotations"/> class.
        /// </summary>
        /// <param name="serializedString">Compressed serialized string.</param>
        public Annotations(string serializedString) 
            : this()
        {
            // A null or empty string leaves the empty collections made by the default constructor.
            if (serializedString == null || serializedString == "")
                return;

            // Any failure while decompressing or rebuilding is swallowed, leaving an empty set of
            // annotations with a resolution of 0.
            try
            {
                AnnotationsSurrogate obj = Dorvolor.DataTypes.Helpers.Compression.Decompress<AnnotationsSurrogate>(serializedString);
                if (obj == null) 
                    return;

                Annotations annotation = obj.ToAnnotations();
                Strokes = annotation.Strokes;
                Shapes = annotation.Shapes;
                MeasurementResolution = annotation.MeasurementResolution;
            }
            catch { }
        }

        /// <summary>
        ///  Converts value of this Annotations object to a string of serialized objects.
        /// </summary>
        /// <returns>A string of serialzed objects.</returns>
        public override string ToString()
        {
            try
            {
                // With no strokes and no shapes the result is "", even when MeasurementResolution
                // is set, so a resolution alone is not saved. An empty string round-trips to an
                // empty Annotations.
                if (Strokes.Count == 0 && Shapes.Count == 0) 
                    return "";
                return Dorvolor.DataTypes.Helpers.Compression.CompressToString(new AnnotationsSurrogate(this), Dorvolor.DataTypes.Helpers.CompressionType.GZip);
            }
            catch { return ""; }
        }
    }
}
