using System.Windows;
using System.Windows.Media;

namespace MelsaFen
{
    /// <summary>
    /// Landmarks that lie off a structure's outline, such as the centre of the sella turcica. Each
    /// point is drawn as a small cross whose arms grow with the stroke thickness.
    /// </summary>
    public class PhantomPoint : StructureShapeBase
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                Pg.Figures.Clear();
                double arm = StrokeThickness * 3;
                foreach (Point point in Points)
                {
                    Pg.Figures.Add(new PathFigure(new Point(point.X - arm, point.Y), new[] { new LineSegment(new Point(point.X + arm, point.Y), true) }, false));
                    Pg.Figures.Add(new PathFigure(new Point(point.X, point.Y - arm), new[] { new LineSegment(new Point(point.X, point.Y + arm), true) }, false));
                }
                return Pg;
            }
        }
    }
}
