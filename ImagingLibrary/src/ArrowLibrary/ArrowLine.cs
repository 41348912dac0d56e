using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorvolor.Client.Libraries.ArrowLibrary
{
    /// <summary>
    /// A straight line from (X1, Y1) to (X2, Y2) with an arrow head at either or both ends. Each
    /// head is two strokes of ArrowLength that open ArrowAngle degrees around the line; a closed
    /// head is a triangle that Fill paints.
    /// </summary>
    public class ArrowLine : Shape
    {
        public static readonly DependencyProperty X1Property = RegisterGeometryProperty("X1", 0.0);
        public static readonly DependencyProperty Y1Property = RegisterGeometryProperty("Y1", 0.0);
        public static readonly DependencyProperty X2Property = RegisterGeometryProperty("X2", 0.0);
        public static readonly DependencyProperty Y2Property = RegisterGeometryProperty("Y2", 0.0);
        public static readonly DependencyProperty ArrowAngleProperty = RegisterGeometryProperty("ArrowAngle", 45.0);
        public static readonly DependencyProperty ArrowLengthProperty = RegisterGeometryProperty("ArrowLength", 12.0);
        public static readonly DependencyProperty ArrowEndsProperty = RegisterGeometryProperty("ArrowEnds", ArrowEnds.End);
        public static readonly DependencyProperty IsArrowClosedProperty = RegisterGeometryProperty("IsArrowClosed", false);

        private static DependencyProperty RegisterGeometryProperty(string name, object defaultValue)
        {
            return DependencyProperty.Register(name, defaultValue.GetType(), typeof(ArrowLine),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public double X1 { get { return (double)GetValue(X1Property); } set { SetValue(X1Property, value); } }
        public double Y1 { get { return (double)GetValue(Y1Property); } set { SetValue(Y1Property, value); } }
        public double X2 { get { return (double)GetValue(X2Property); } set { SetValue(X2Property, value); } }
        public double Y2 { get { return (double)GetValue(Y2Property); } set { SetValue(Y2Property, value); } }

        /// <summary>
        /// Opening of the head in degrees, between its two strokes.
        /// </summary>
        public double ArrowAngle { get { return (double)GetValue(ArrowAngleProperty); } set { SetValue(ArrowAngleProperty, value); } }
        public double ArrowLength { get { return (double)GetValue(ArrowLengthProperty); } set { SetValue(ArrowLengthProperty, value); } }
        public ArrowEnds ArrowEnds { get { return (ArrowEnds)GetValue(ArrowEndsProperty); } set { SetValue(ArrowEndsProperty, value); } }
        public bool IsArrowClosed { get { return (bool)GetValue(IsArrowClosedProperty); } set { SetValue(IsArrowClosedProperty, value); } }

        protected override Geometry DefiningGeometry
        {
            get
            {
                Point start = new Point(X1, Y1);
                Point end = new Point(X2, Y2);
                PathGeometry geometry = new PathGeometry();
                PathFigure line = new PathFigure { StartPoint = start, IsFilled = false };
                line.Segments.Add(new LineSegment(end, true));
                geometry.Figures.Add(line);

                if ((ArrowEnds & ArrowEnds.Start) == ArrowEnds.Start)
                    geometry.Figures.Add(GetArrowHead(start, end));
                if ((ArrowEnds & ArrowEnds.End) == ArrowEnds.End)
                    geometry.Figures.Add(GetArrowHead(end, start));
                return geometry;
            }
        }

        /// <summary>
        /// The head at tip, pointing away from the other end of the line. A line of zero length has
        /// no direction and gets no head.
        /// </summary>
        private PathFigure GetArrowHead(Point tip, Point from)
        {
            PathFigure head = new PathFigure { StartPoint = tip, IsClosed = IsArrowClosed, IsFilled = IsArrowClosed };
            Vector back = from - tip;
            if (back.Length == 0)
                return head;
            back.Normalize();
            back *= ArrowLength;

            double halfAngle = ArrowAngle / 2;
            Matrix rotation = new Matrix();
            rotation.Rotate(halfAngle);
            Point side1 = tip + back * rotation;
            rotation.Rotate(-2 * halfAngle);
            Point side2 = tip + back * rotation;

            head.StartPoint = side1;
            head.Segments.Add(new LineSegment(tip, true));
            head.Segments.Add(new LineSegment(side2, true));
            return head;
        }
    }
}
