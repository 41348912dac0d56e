using System.Collections.Generic;
using System.Xml.XPath;

namespace MelsaFen
{
    /// <summary>
    /// One measurement of an analysis definition, read from a Measurement element in the layout
    /// DockWindowCreateAnalysis writes: Name, Group, Abbr, Type, StandardDeviation, Mean, Display,
    /// Calc, LabelPosition (with an optional Adjust attribute), Planes and Landmarks. Mean and SD
    /// are filled by the analysis from the MeanLookup and SDLookup specs.
    /// </summary>
    public class Measurement
    {
        public string Name { get; set; } = "";
        public string Abbr { get; set; } = "";
        public string Type { get; set; } = "";
        public string Display { get; set; } = "";
        public string Group { get; set; } = "";
        public string MeanLookup { get; set; } = "";
        public string SDLookup { get; set; } = "";
        public string Calc { get; set; } = "";
        public string LabelPosition { get; set; } = "";
        public string LabelPositionAdjust { get; set; } = "";
        public double Mean { get; set; }
        public double SD { get; set; }
        public List<string> Landmarks { get; set; } = new List<string>();
        public List<Plane> Planes { get; set; } = new List<Plane>();
        public bool Changed { get; set; }

        /// <summary>
        /// Reads every Measurement the iterator yields, keyed by name in document order, so a
        /// measurement that reads others comes after them. A repeated name keeps the last one.
        /// </summary>
        public static Dictionary<string, Measurement> LoadMeasurements(XPathNodeIterator iterator)
        {
            var measurements = new Dictionary<string, Measurement>();
            while (iterator.MoveNext())
            {
                XPathNavigator node = iterator.Current;
                var measurement = new Measurement
                {
                    Name = Text(node, "Name"),
                    Abbr = Text(node, "Abbr"),
                    Type = Text(node, "Type"),
                    Display = Text(node, "Display"),
                    Group = Text(node, "Group"),
                    MeanLookup = Text(node, "Mean"),
                    SDLookup = Text(node, "StandardDeviation"),
                    Calc = Text(node, "Calc"),
                    LabelPosition = Text(node, "LabelPosition")
                };
                XPathNavigator label = node.SelectSingleNode("LabelPosition");
                if (label != null)
                    measurement.LabelPositionAdjust = label.GetAttribute("Adjust", "");

                XPathNodeIterator planes = node.Select("Planes/Plane");
                while (planes.MoveNext())
                {
                    var plane = new Plane { SlopeCalc = planes.Current.GetAttribute("SlopeCalc", "") };
                    XPathNodeIterator ends = planes.Current.Select("Landmark");
                    if (ends.MoveNext())
                    {
                        plane.Landmark1 = ends.Current.Value;
                        plane.DrawExtend1 = ends.Current.GetAttribute("DrawExtend", "");
                    }
                    if (ends.MoveNext())
                    {
                        plane.Landmark2 = ends.Current.Value;
                        plane.DrawExtend2 = ends.Current.GetAttribute("DrawExtend", "");
                    }
                    measurement.Planes.Add(plane);
                }

                XPathNodeIterator landmarks = node.Select("Landmarks/Landmark");
                while (landmarks.MoveNext())
                    measurement.Landmarks.Add(landmarks.Current.Value);

                measurements[measurement.Name] = measurement;
            }
            return measurements;
        }

        private static string Text(XPathNavigator node, string element)
        {
            XPathNavigator child = node.SelectSingleNode(element);
            return child == null ? "" : child.Value;
        }
    }

    /// <summary>
    /// A line through two landmarks. DrawExtend1 and DrawExtend2 say where each drawn end stops
    /// ("XINTERCEPT:x", "YINTERCEPT:x", "PLANE:a:b"); SlopeCalc turns the line ("ADD:15", ...).
    /// </summary>
    public class Plane
    {
        public string Landmark1 { get; set; } = "";
        public string Landmark2 { get; set; } = "";
        public string DrawExtend1 { get; set; } = "";
        public string DrawExtend2 { get; set; } = "";
        public string SlopeCalc { get; set; } = "";
    }
}
