namespace ImagingLibrary
{
    /// <summary>
    /// A line segment from a start point to an end point.
    /// </summary>
    public class DirectionalLineSegment
    {
        public double StartX { get; set; }
        public double StartY { get; set; }
        public double EndX { get; set; }
        public double EndY { get; set; }
    }
}
