using System;
using System.Collections.Generic;
using System.IO;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Serialization;

namespace MelsaFen {
    /// <summary>
    /// Shape leaves DefiningGeometry abstract, so each subclass must build its own geometry from
    /// Points for it to be drawn.
    /// </summary>
    public abstract class StructureShapeBase : Shape
    {
        protected List<Point> Points;
        protected readonly PathGeometry Pg;
        protected List<int> SplineStops;

        // Create a PathGeometry to contain the figures.
    
        protected StructureShapeBase()
        {
            Points = new List<Point>();
            SplineStops = new List<int>();
            // Nonzero fill keeps overlapping or self-crossing parts of a figure filled, where
            // EvenOdd would leave holes.
            Pg = new PathGeometry {FillRule = FillRule.Nonzero};
            Stroke = Brushes.Black;
            StrokeThickness = 2;
        }

        // xml serialization
        public string SerializeObject()
        {
            var memoryStream = new MemoryStream();
            var xs = new XmlSerializer(typeof(List<Point>));
            var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlTextWriter.WriteRaw("");
            xs.Serialize(xmlTextWriter, Points);
            return App.UTF8ByteArrayToString(((MemoryStream)xmlTextWriter.BaseStream).ToArray());
        }

        // xml deserialization
        public void DeserializeObject(string pXmlizedString)
        {
            var xs = new XmlSerializer(typeof(List<Point>));
            var memoryStream = new MemoryStream(App.StringToUTF8ByteArray(pXmlizedString));
            var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlTextWriter.WriteRaw("");
            // Replaces Points with a new list instance and does not redraw, so callers must call
            // InvalidateVisual. References to the old list stop tracking the shape.
            Points = (List<Point>)xs.Deserialize(memoryStream);
        }

        // xml serialization og SplineStops
        public string SerializeSplineStopsObject()
        {
            var memoryStream = new MemoryStream();
            var xs = new XmlSerializer(typeof(List<int>));
            var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlTextWriter.WriteRaw("");
            xs.Serialize(xmlTextWriter, SplineStops);
            return App.UTF8ByteArrayToString(((MemoryStream)xmlTextWriter.BaseStream).ToArray());
        }

        // xml deserialization for SplineStops
        public void DeserializeSplineStopsObject(string pXmlizedString)
        {
            var xs = new XmlSerializer(typeof(List<int>));
            var memoryStream = new MemoryStream(App.StringToUTF8ByteArray(pXmlizedString));
            var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xmlTextWriter.WriteRaw("");
            // Replaces SplineStops with a new list; nothing is redrawn here.
            SplineStops = (List<int>)xs.Deserialize(memoryStream);
        }

        // returns the point that is asked for, if no pointn are present it returns 0,0
        public Point GetPoint(int index)
        {
            // Any failure yields (0,0), including an index outside 0..Count-1. A real point at the
            // origin therefore looks the same as a miss.
            try
            {
                return Points[index];
            }
            catch (Exception)
            {
                return new Point(0, 0);
            }
        }

        // returns the total number of points
        public int GetPointCount()
        {
            return Points.Count;
        }

        // change the a current the point coordinates, certain shapes like a circle or line only has a few points
        public virtual void ChangePoint(int index, Point newpoint)
        {
            // Index must lie within 0..Count-1 or RemoveAt throws. Removing and then inserting at
            // the same index leaves the count unchanged.
            Points.RemoveAt(index);
            Points.Insert(index, newpoint);

            InvalidateVisual();
        }

        // transform from index and onwards according ot the specified matrix
        public void TransformMe(int pointindex, GeneralTransform transform)
        {
            // Only points from pointindex to the end move. For example, pointindex 2 on 5 points
            // transforms points 2, 3 and 4. A pointindex at or past Count moves nothing.
            for (var n = pointindex; n < Points.Count; n++)
            {
                Points[n] = transform.Transform(Points[n]);
            }


            InvalidateVisual();
        }

        // add a point, only regular shapes (poly, spline etc.) can add new points
        public void AddPoint(Point newpoint)
        {
            if (Points.Count == 0)
            {
                Points.Add(newpoint);
            }
				
            // Drops the placeholder left by the previous call so the new point takes its place;
            // once a placeholder exists, each call grows the list by exactly one.
            if (Points.Count > 1)
            {
                Points.RemoveAt(Points.Count - 1);
            }
				
            Points.Add(newpoint);

            // Empty point for the mouse to use when drawing
            Points.Add(newpoint);

            InvalidateVisual();
        }
    }
}
