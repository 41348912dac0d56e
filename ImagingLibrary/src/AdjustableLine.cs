using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace ImagingLibrary
{
    /// <summary>
    /// Includes a routed event for moving the line.
    /// </summary>
    public class AdjustableLine : Shape
    {
        /// <summary>
        /// Occurs when the <see cref="AdjustableLine"/> has been moved.
        /// </summary>
        public event RoutedEventHandler Moved
        {
            add { AddHandler(MovedEvent, value); }
            remove { RemoveHandler(MovedEvent, value); }
        }

        /// <summary>
        /// Defines the <see cref="AdjustableLine.Moved"/> routed event.
        /// </summary>
        public static readonly RoutedEvent MovedEvent = EventManager.RegisterRoutedEvent("Moved", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AdjustableLine));

        /// <summary>
        /// Gets or sets the points coordinate pair collection used to draw the line.
        /// </summary>
        public List<Point> Points { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the line is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(AdjustableLine.IsSelectedProperty); }
            set { SetValue(AdjustableLine.IsSelectedProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AdjustableLine.IsSelectedProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(AdjustableLine),
            new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsSelectedChanged)));

        /// <summary>
        /// IsSelectedProperty property changed handler.
        /// </summary>
        /// <param name="d"><see cref="AdjustableLine"/> (control) that changed its IsSelected.</param>
        /// <param name="e">Event arguments that contains the old and new values.</param>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Sender is always an AdjustableLine because the property is registered with that
            // owner type, so the cast cannot fail here.
            AdjustableLine sender = (AdjustableLine)d;
            sender.OnIsSelectedChanged(e);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes to the IsSelected property.
        /// </summary>
        /// <param name="e">Event data that contains information about which property changed, and the old and new values.</param>
        protected virtual void OnIsSelectedChanged(DependencyPropertyChangedEventArgs e)
        {
            // Selected lines are drawn blue and more opaque, unselected ones dark green and
            // fainter. The default value of IsSelected is true, so this runs only after a change
            // to false or back.
            if (IsSelected)
            {
                Opacity = 0.6;
                Stroke = new SolidColorBrush(Colors.Blue);
            }
            else
            {
                Opacity = 0.4;
                Stroke = new SolidColorBrush(Colors.DarkGreen);
            }
        }

        /// <summary>
        /// Gets the group index to which this shape belongs.
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustableLine"/> class.
        /// </summary>
        public AdjustableLine()
        {
            // Hit testing is off because GetCursor, GetHandleIndexByLocation and IsWithinShape do
            // the hit logic by hand. WPF hit tests on this shape would never reach it.
            Opacity = 0.6;
            Points = new List<Point>();
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Adds the specified point to the end of the list.
        /// </summary>
        /// <param name="point">The point to add.</param>
        public void AddPoint(Point point)
        {
            // Stores a fresh Point value, so later edits to the caller's variable do not move this
            // vertex.
            Points.Add(new Point(point.X, point.Y));
            InvalidateVisual();
        }

        /// <summary>
        /// Updates the end point of the line.
        /// </summary>
        /// <param name="point">The end point of the line.</param>
        public void UpdateLastPoint(Point point)
        {
            // The list must not be empty, or the index -1 throws ArgumentOutOfRangeException.
            Points[Points.Count - 1] = new Point(point.X, point.Y);
            InvalidateVisual();
        }

        /// <summary>
        /// Removes the last point in the list.
        /// </summary>
        public void RemoveLastPoint()
        {
            // Throws ArgumentOutOfRangeException when the list is empty.
            Points.RemoveAt(Points.Count - 1);
            InvalidateVisual();
        }

        /// <summary>
        /// Updates the position.
        /// </summary>
        /// <param name="handleIndex">Index of the handle.</param>
        /// <param name="startPosition">The current position of the handle.</param>
        /// <param name="newPosition">The new position.</param>
        public void UpdatePosition(int handleIndex, Point startPosition, Point newPosition)
        {
            // A handleIndex of -1 matches the "no handle" result of GetHandleIndexByLocation, so a
            // drag that starts off any handle translates every point. For example, start (10,10)
            // and new (15,8) shift each point by (5,-2).
            if (handleIndex == -1) // -1 means move the whole shape
            {
                Point diff = new Point(newPosition.X - startPosition.X, newPosition.Y - startPosition.Y);
                for (int i = 0; i < Points.Count; i++)
                {
                    Point currentPoint = Points[i];
                    Points[i] = new Point(currentPoint.X + diff.X, currentPoint.Y + diff.Y);
                }
            }
            else
            {
                // Any other index must be a valid point index, or this throws.
                Points[handleIndex] = newPosition;
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Gets the cursor based on the position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>The cursor type.</returns>
        public Cursor GetCursor(Point position)
        {
            if (IsSelected)
            {
                // SizeAll is returned when the mouse is over a handle, and the ScrollAll branch is
                // checked only when it is not over one.
                if (GetHandleIndexByLocation(position) != -1)
                    return Cursors.SizeAll;
                else if (IsWithinShape(position, false))
                    return Cursors.ScrollAll;
            }
            else if (IsWithinShape(position, true))
                return Cursors.Hand;
            return Cursors.Arrow;
        }

        /// <summary>
        /// Gets the index of the handle that contains the position.
        /// </summary>
        /// <param name="position">The mous position.</param>
        /// <returns>The handle index, or -1 if no handle contains the position.</returns>
        public int GetHandleIndexByLocation(Point position)
        {
            for (int i = 0; i < Points.Count; i++)
            {
                Point currentPoint = Points[i];
                // Each handle's hit area is a square of side 2 × StrokeThickness centred on the
                // point. For example, thickness 4 at (100,50) covers x 96–104 and y 46–54.
                Rect hitArea = new Rect(currentPoint.X - StrokeThickness, Points[i].Y - StrokeThickness, 2 * StrokeThickness, 2 * StrokeThickness);
                if (hitArea.Contains(position))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Determines whether the mouse down position is within the shape.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>True or false.</returns>
        public bool IsWithinShape(Point position, bool isHandlesChecked = true)
        {
            // With isHandlesChecked, a position on a handle counts as inside even when it is past
            // the stroke.
            if (isHandlesChecked && GetHandleIndexByLocation(position)!=-1)
                return true;
            // Squared distances are compared so that no square root is needed. The hit band is
            // StrokeThickness on each side of the centreline; thickness 3 gives a threshold of 9.
            double thresholdDistance = StrokeThickness * StrokeThickness;
            //Start by checking every segment of the line between adjacent control points.
            //If one of the segments is under the mouseDown point, then return true.
            DirectionalLineSegment segment = new DirectionalLineSegment(); //Segment of the line being checked.

            //For each segment in the line... 
            for(int i = 1; i < Points.Count; i++)
            {
                segment.StartX = Points[i - 1].X;
                segment.StartY = Points[i - 1].Y;
                segment.EndX = Points[i].X;
                segment.EndY = Points[i].Y;
                double distanceSquared = GetDistanceSquared(segment, position);
                //...If the mouse down point is within the line, return true.
                if (distanceSquared <= thresholdDistance) return true;
            }
            // A line with fewer than two points has no segments, so only its handles can be hit.
            return false;
        }

        /// <summary>
        /// Gets the squared distance between a point and a line segment. 
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="point">The point.</param>
        /// <returns>The squared distance.</returns>
        public static Double GetDistanceSquared(DirectionalLineSegment segment, Point point)
        {
            // Projects the point onto segment A→B. dotProduct is (P−A)·(B−A) and is compared with
            // |B−A|² to tell whether the foot of the perpendicular lies before A, beyond B, or
            // between them.
            double xb_xa = segment.EndX - segment.StartX;
            double yb_ya = segment.EndY - segment.StartY;
            double xa_x = segment.StartX - point.X;
            double ya_y = segment.StartY - point.Y;
            double square_xb_xa_yb_ya = xb_xa * xb_xa + yb_ya * yb_ya;
            double dotProduct = -xa_x * xb_xa + -ya_y * yb_ya;
            if (dotProduct < 0)
            {
                //Perpendicular point is located "outside" the line segment,
                //near the point of the start of the segment.
                return (segment.StartX - point.X) * (segment.StartX - point.X) + (segment.StartY - point.Y) * (segment.StartY - point.Y);
            }
            // When the segment has zero length, dotProduct and the squared length are both 0, so
            // neither end branch runs and the division below gives NaN. NaN <= threshold is false,
            // so such a segment is never hit.
            if (dotProduct > square_xb_xa_yb_ya)
            {
                //Perpendicular point is located "outside" the line segment,
                //near the point of the end of the segment.
                return (segment.EndX - point.X) * (segment.EndX - point.X) + (segment.EndY - point.Y) * (segment.EndY - point.Y);
            }
            // The squared perpendicular distance is cross² / |B−A|². For example, A(0,0), B(4,0)
            // and P(2,3) give cross = −12 and 144 / 16 = 9, which is 3 squared.
            double cross = xb_xa * ya_y - yb_ya * xa_x;
            return (cross * cross) / square_xb_xa_yb_ya;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public AdjustableLine Clone()
        {
            // Copies the Guid through its string form, so the clone keeps the same Id. Setting
            // IsSelected also resets Stroke through the change callback, so Stroke is assigned
            // again below and the clone takes the source colour.
            AdjustableLine currentLine = new AdjustableLine()
                {
                    StrokeThickness = this.StrokeThickness,
                    GroupIndex = this.GroupIndex,
                    Id = new Guid(this.Id.ToString()),
                    IsSelected = this.IsSelected
                };
            foreach (Point point in Points)
                currentLine.Points.Add(new Point(point.X, point.Y));

            // Only solid colours carry over. Any other brush becomes black for the stroke, and
            // null for the fill.
            if (this.Stroke is SolidColorBrush)
                currentLine.Stroke = new SolidColorBrush((this.Stroke as SolidColorBrush).Color);
            else
                currentLine.Stroke = new SolidColorBrush(Colors.Black);
            if (this.Fill is SolidColorBrush)
                currentLine.Fill = new SolidColorBrush((this.Fill as SolidColorBrush).Color);
            else
                currentLine.Fill = null;

            return currentLine;
        }

        #region Overriden Methods
        /// <summary>
        /// When overridden in a derived class, gets a <see cref="T:System.Windows.Media.Geometry"/> value that represents the defining geometry of this shape object.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // Create a StreamGeometry to use to specify myShape.
                StreamGeometry geometry = new StreamGeometry();
                // Each rebuild makes a new frozen geometry from the current Points, so vertex
                // edits show only after InvalidateVisual.
                geometry.FillRule = FillRule.EvenOdd;

                // Open a StreamGeometryContext that can be used to describe this StreamGeometry 
                // object's contents.
                using (StreamGeometryContext context = geometry.Open())
                {
                    // The first point opens an open figure and the rest join it with straight
                    // segments. An empty list yields an empty geometry.
                    for (int i = 0; i < Points.Count; i++)
                    {
                        if (i == 0)
                            context.BeginFigure(Points[i] , true /* is filled */, false /* is closed */);
                        else
                            context.LineTo(Points[i], true /* is stroked */, true /* is smooth join */);
                    }
                }

                // Freeze the geometry (make it unmodifiable)
                // for additional performance benefits.
                geometry.Freeze();

                return geometry;
            }
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
        /// </summary>
        /// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Draws a filled circle of radius StrokeThickness at every vertex, in the stroke
            // brush, as the drag handles. Its size matches the hit square used in
            // GetHandleIndexByLocation.
            base.OnRender(drawingContext);
            // Draw the handles for resizing.
            foreach (Point point in Points)
                drawingContext.DrawEllipse(this.Stroke, null, point, StrokeThickness, StrokeThickness);
        }
        #endregion
    }
}
