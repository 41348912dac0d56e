using System.Linq;
using System.Windows.Media;

namespace MelsaFen
{
    /// <summary>
    /// A plane placed by hand, such as the occlusal plane: straight lines through Points[1] to
    /// Points[Count - 2]. The first and last points are the spline's end controls and are not drawn.
    /// </summary>
    public class ManualPlane : StructureShapeBase
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                Pg.Figures.Clear();
                if (Points.Count < 4)
                    return Pg;

                var figure = new PathFigure { StartPoint = Points[1], IsFilled = false };
                figure.Segments.Add(new PolyLineSegment(Points.Skip(2).Take(Points.Count - 3), true));
                Pg.Figures.Add(figure);
                return Pg;
            }
        }
    }
}
