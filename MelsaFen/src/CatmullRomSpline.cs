using System.Windows;
using System.Windows.Media;

namespace MelsaFen
{
    /// <summary>
    /// A smooth outline through Points[1] to Points[Count - 2]; the first and last points only
    /// steer the tangents at the ends, as AddPoint's duplicated end points expect. Each piece
    /// between two points is the Catmull-Rom segment drawn as a cubic Bezier. A point listed in
    /// SplineStops is a corner: the tangents on either side of it take no account of the point
    /// beyond it. A filled spline is closed.
    /// </summary>
    public class CatmullRomSpline : StructureFillableShapeBase
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                Pg.Figures.Clear();
                if (Points.Count < 4)
                    return Pg;

                var figure = new PathFigure { StartPoint = Points[1], IsClosed = FillSpline, IsFilled = FillSpline };
                for (int i = 1; i < Points.Count - 2; i++)
                {
                    Point before = SplineStops.Contains(i) ? Points[i] : Points[i - 1];
                    Point after = SplineStops.Contains(i + 1) ? Points[i + 1] : Points[i + 2];
                    figure.Segments.Add(new BezierSegment(
                        Points[i] + (Points[i + 1] - before) / 6,
                        Points[i + 1] - (after - Points[i]) / 6,
                        Points[i + 1], true));
                }
                Pg.Figures.Add(figure);
                return Pg;
            }
        }
    }
}
