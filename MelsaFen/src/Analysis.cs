/*
 * Turns one analysis definition into measured values, norm ranges, screen overlays and a saved XML
 * report for one traced image. The constructor reads the definition's name, Structure texts and
 * Measurement list, then runs LoadVisualsAndData. That method turns landmark positions from the
 * Trace into distances, angles and ratios, builds dashed or solid WPF lines and colored labels,
 * and fills AnalysisData. Mean and SD for each measurement are then resolved through
 * GetLookupValue, which may read values from that first pass, and a second pass recomputes
 * everything against them before range texts are filled, NOSHOW entries are dropped and
 * WriteAnalysis saves the file. The lines and labels stay in private lists until SetCanvas puts
 * them on a canvas; RemoveCanvas takes them off again and ChangeColor restrokes the lines.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Media.Effects;

namespace MelsaFen
{
    /// <summary>
    /// Holds one computed analysis. The constructor does every calculation and the file write, so
    /// an instance is complete as soon as it exists; the public methods afterwards only move,
    /// recolor or read the visuals already built.
    /// </summary>
    public class Analysis
    {
        /// <summary>
        /// Canvas last passed to SetCanvas, or null after RemoveCanvas; only those two methods
        /// touch it.
        /// </summary>
        Canvas thecanvas;

        /// <summary>
        /// Lines built by LoadVisualsAndData and emptied at the start of each pass. They appear
        /// nowhere until SetCanvas adds them, and ChangeColor restrokes every one.
        /// </summary>
        List<Shape> theshapes = new List<Shape>();
        /// <summary>
        /// Label blocks made by CreateTextBlock, emptied together with the lines on each pass.
        /// </summary>
        List<TextBlock> textblocks = new List<TextBlock>();
        
        Trace thetrace;
        /// <summary>
        /// Joined straight onto the file name in WriteAnalysis with no separator added, so a folder
        /// path needs its trailing separator.
        /// </summary>
        string SavePath;

        /// <summary>
        /// InnerXml of every Structure element anywhere in the definition, in document order.
        /// </summary>
        public List<string> Structures = new List<string>();
        /// <summary>
        /// Replaced in the constructor by Measurement.LoadMeasurements. The constructor indexes it
        /// with the Name stored in each AnalysisData entry, so both dictionaries must use the same
        /// names.
        /// </summary>
        public Dictionary<string, Measurement> Measurements = new Dictionary<string, Measurement>();
        /// <summary>
        /// One result per measurement, keyed by measurement name and rebuilt by each
        /// LoadVisualsAndData pass. Dictionary.Add throws on a second entry with the same name, and
        /// the derived types MEASUREMENTDIFFERENCE and DISTANCERATIOMEASUREMENTTOMEASUREMENT read
        /// entries added earlier in the same pass.
        /// </summary>
        public Dictionary<string, AnalysisDataStruct> AnalysisData = new Dictionary<string, AnalysisDataStruct>();

        /// <summary>
        /// Stroke brush for every line; labels use the deviation colors from
        /// ReturnColorForMeasurement instead.
        /// </summary>
        Brush AnalysisColor = Brushes.DarkBlue;
        string Name = "";
        string FirstName = "";
        string LastName = "";
        string Gender = "";
        string Timepoint = "";
        string TimepointDate = "";
        string DateOfBirth = "";
        /// <summary>
        /// Tolerance under which LANDMARKTOLANDMARKONPLANEDISTANCE treats a plane's two points as
        /// level.
        /// </summary>
        const double Epsilon = 0.0000001;
                
        /// <summary>
        /// Slope dy/dx of the line from Porion to Orbitale, passed to every GetLandmarkPosition
        /// call and used by the XINTERCEPT and YINTERCEPT extensions. It keeps its previous value
        /// when either landmark equals App.ZeroPoint.
        /// </summary>
        public double HorizontalSlope = 0;
        /// <summary>
        /// Set only after the report has been written and closed; stays null when writing failed.
        /// </summary>
        public string AnalysisSavedFilepath;
        /// <summary>
        /// The order of steps matters. The first LoadVisualsAndData pass runs with whatever SD and
        /// Mean LoadMeasurements gave, so that AnalysisData holds values for lookups keyed by a
        /// measurement. The lookups then set SD and Mean, and the second pass recomputes lines,
        /// labels and colors against them, also using the HorizontalSlope found in the first pass.
        /// Range texts, NOSHOW removal and the file write come last.
        /// </summary>
        public Analysis(XmlDocument xmlDefinition, XmlDocument xmlDocLookups, Trace trace, string savePath, 
            string firstname, string lastname, string gender, string timepoint, string timepointDate, string dateOfBirth)
        {
            SavePath = savePath;
            thetrace = trace;
            FirstName = firstname;
            LastName = lastname;
            Gender = gender;
            Timepoint = timepoint;
            TimepointDate = timepointDate;
            DateOfBirth = dateOfBirth;

            // SelectSingleNode returns null when there is no Analysis/Name element, and reading
            // InnerXml then throws, so the definition must contain one.
            XmlNode node = xmlDefinition.SelectSingleNode("Analysis/Name");
            Name = node.InnerXml;

            XPathNavigator Navigator = xmlDefinition.CreateNavigator();
            // The descendant axis from the document node matches Structure elements at any depth.
            XPathNodeIterator StructureIterator = Navigator.Select("descendant::Structure");
            while (StructureIterator.MoveNext())
            {
                Structures.Add(StructureIterator.Current.InnerXml);
            }

            XPathNodeIterator MeasurementIterator = Navigator.Select("descendant::Measurement");
            Measurements = Measurement.LoadMeasurements(MeasurementIterator);

            // First pass: its values matter only to lookups that key on a measurement; its lines,
            // labels and colors are cleared by the second pass.
            LoadVisualsAndData();
            foreach (KeyValuePair<string, Measurement> pair in Measurements)
            {
                // Each setting is either a plain number or a LOOKUP reference; an unparsable
                // number or a missing table cell both give 0.
                pair.Value.SD = GetLookupValue(xmlDefinition, xmlDocLookups, pair.Value.SDLookup);
                pair.Value.Mean = GetLookupValue(xmlDefinition, xmlDocLookups, pair.Value.MeanLookup);
            }
            // Second pass: AnalysisData, theshapes and textblocks are cleared and rebuilt, so only
            // objects from this pass remain.
            LoadVisualsAndData();

            // pair.Value is changed in place, which compiles only because AnalysisDataStruct is a
            // reference type; no dictionary entry is replaced.
            foreach (KeyValuePair<string, AnalysisDataStruct> pair in AnalysisData)
            {
                pair.Value.SD = Measurements[pair.Value.Name].SD;
                pair.Value.Mean = Measurements[pair.Value.Name].Mean;

                pair.Value.Color = pair.Value.Color;
                // Plane-angle results already carry a 'Mean ± SD°' text from
                // DeterminePlaneToPlaneAngle and keep it; every other type stores an empty range,
                // which is filled here from the Display setting.
                if (String.IsNullOrWhiteSpace(pair.Value.RangeOutput))
                {
                    switch (Measurements[pair.Value.Name].Display.ToUpper())
                    {
                        case "NONE":
                        case "NOSHOW":
                            pair.Value.RangeOutput = "";
                            break;
                        case "RANGE":
                            // Example: Mean 82, SD 3.5 and unit mm give '78.5-85.5 mm'. The
                            // numbers are formatted with the current culture.
                            pair.Value.RangeOutput = (Measurements[pair.Value.Name].Mean - Measurements[pair.Value.Name].SD).ToString() + "-" + (Measurements[pair.Value.Name].Mean + Measurements[pair.Value.Name].SD).ToString() + " " + pair.Value.Unit;
                            break;
                        case "PLUSMINUS":
                            // Example: Mean 82, SD 3.5 and unit mm give '82 ± 3.5 mm'.
                            pair.Value.RangeOutput = Measurements[pair.Value.Name].Mean.ToString() + " ± " + Measurements[pair.Value.Name].SD.ToString() + " " + pair.Value.Unit;
                            break;
                        case "LINEONLY":
                            // LINEONLY stores the literal text None instead of a range.
                            pair.Value.RangeOutput = "None";
                            break;
                        default:
                            // Any other Display value, an empty one included, uses the same form
                            // as PLUSMINUS.
                            pair.Value.RangeOutput = Measurements[pair.Value.Name].Mean.ToString() + " ± " + Measurements[pair.Value.Name].SD.ToString() + " " + pair.Value.Unit;
                            break;
                    }
                }
            }

            // Walks backward so that removing an entry cannot shift the positions still to be
            // visited. NOSHOW entries are removed only now, after both passes, so derived
            // measurements could still read their values; they are left out of the saved report.
            for (int i = AnalysisData.Count - 1; i >= 0; i--)
            {
                string measurementName = AnalysisData.ElementAt(i).Value.Name;
                if (Measurements[measurementName].Display.ToUpper() == "NOSHOW")
                {
                    AnalysisData.Remove(measurementName);
                }
            }

            // Runs last so the report holds the filled range texts and no NOSHOW entries.
            WriteAnalysis();
        }

        /// <summary>
        /// Only lines change color; labels keep their deviation colors. The brush is kept for any
        /// lines built afterwards.
        /// </summary>
        public void ChangeColor(Brush theBrush)
        {
            AnalysisColor = theBrush;

            foreach (Shape theshape in theshapes)
            {
                theshape.Stroke = AnalysisColor;
            }

         }

        public Brush GetColor()
        {
            return AnalysisColor;
        }

        private double GetLookupValue(XmlDocument xmlDoc, XmlDocument xmlDocLookups, string lookuptext)
        {
            XmlNode node;
            string[] namesplit = lookuptext.Split(':');
            
            if(namesplit[0].ToUpper()=="LOOKUP")
            {

                // determine the category of the lookup table
                if (namesplit[2].ToUpper() == "GENDER")
                {
                    // GENDER rows are keyed by the patient's gender in upper case.
                    namesplit[2] = Gender?.ToUpper();
                }
                else if(namesplit[2].ToUpper().Substring(0, 3) == "AGE")
                {
                    // AGE|min,max keys the row by whole years of age clamped into min..max; with
                    // AGE|6,18 an age of 20 years reads row _18.
                    string[] range = namesplit[2].Split('|')[1].Split(',');

                    int years = 0, months = 0, days = 0;
                    // App.Age fills years, months and days between birth and the timepoint date;
                    // only years is used.
                    App.Age(DateOfBirth, TimepointDate, ref years, ref months, ref days);

                    if (years < Convert.ToInt32(range[0]))
                        years = Convert.ToInt32(range[0]);
                    if (years > Convert.ToInt32(range[1]))
                        years = Convert.ToInt32(range[1]);

                    namesplit[2] = years.ToString();

                }
                else // this is a measurement
                {
                    // Any other key names a measurement from the current AnalysisData, which is
                    // why the constructor runs a pass before these lookups.
                    string[] measRange = namesplit[2].Split('|');

                    if (measRange.Count() == 1)
                    {
                        // A plain name keys the row by that value cast to int, which truncates:
                        // 84.7 gives '84'. A name not in AnalysisData, or any other failure, gives
                        // row '0'.
                        try { namesplit[2] = ((int)AnalysisData[namesplit[2]].Value).ToString(); } catch { namesplit[2] = "0"; }
                    }
                    else
                    {
                        // Name|t1,t2,... picks the first threshold not below the value, or the
                        // last one when the value exceeds all. Convert.ToInt32 rounds to the
                        // nearest integer (ties to even) rather than truncating. Example with
                        // thresholds 0,2,4: 2.6 becomes 3 and reads row _4, 1.2 becomes 1 and
                        // reads _2, 7 reads _4. This path has no try, so an unknown name throws
                        // KeyNotFoundException.
                        string[] ranges = measRange[1].Split(',');
                        int myvalue = Convert.ToInt32(AnalysisData[measRange[0]].Value);

                        bool found = false;
                        for (int i = 0; i < ranges.Count(); i++)
                        {
                            if (myvalue <= Convert.ToInt32(ranges[i]))
                            {
                                namesplit[2] = Convert.ToInt32(ranges[i]).ToString();
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            namesplit[2] = Convert.ToInt32(ranges[ranges.Count()-1]).ToString();
                            
                        }
                    }

                }

                // The definition's own lookups are searched first and the separate lookup document
                // only when that finds nothing. The underscore prefix lets numeric row keys such
                // as ages form element names, since XML names cannot start with a digit.
                node = xmlDoc.SelectSingleNode("Analysis/Lookups/Lookup[@name='" + namesplit[1] + "']/_" + namesplit[2] + "/" + namesplit[3]);
                if (node == null)
                    node = xmlDocLookups.SelectSingleNode("Analysis/Lookups/Lookup[@name='" + namesplit[1] + "']/_" + namesplit[2] + "/" + namesplit[3]);

                // No matching cell in either document gives 0.
                if (node == null) { return 0; }
                // A cell may itself hold a LOOKUP reference, which is resolved recursively against
                // the same two documents.
                if (node.InnerXml.Split(':')[0].ToUpper() == "LOOKUP")
                {
                    return GetLookupValue(xmlDoc, xmlDocLookups, node.InnerXml);                
                }
                else
                {
                    try
                    {
                        // Invariant culture makes '3.5' parse with a dot on every machine; text
                        // that is not a number gives 0.
                        return Convert.ToDouble(node.InnerXml, CultureInfo.InvariantCulture);                        
                    }
                    catch
                    {
                            return 0;
                    }
                }
            }
            else
            {
                    try
                    {
                        // Same parsing for a literal setting; an empty setting also ends in 0
                        // through the catch.
                        return Convert.ToDouble(lookuptext, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Writes the results to SavePath + 'Analysis-' + Timepoint + '-' + Name + '.xml'; for
        /// Timepoint T1 and Name Basic the file name ends in Analysis-T1-Basic.xml. Patient fields
        /// come first, then one Measurement element per AnalysisData entry in dictionary order. Any
        /// exception shows a message box and leaves AnalysisSavedFilepath unchanged.
        /// </summary>
        private void WriteAnalysis()
        {
            try
            {
                string newFilepath = SavePath + "Analysis-" + Timepoint + "-" + Name + ".xml";
                XmlWriter xmlWriter = XmlWriter.Create(newFilepath, App.xmlwritersettings);
                xmlWriter.WriteStartElement("Analysis");

                xmlWriter.WriteElementString("FirstName", FirstName);
                xmlWriter.WriteElementString("LastName", LastName);
                xmlWriter.WriteElementString("Gender", Gender);

                xmlWriter.WriteElementString("AnalysisName", Name);
                xmlWriter.WriteElementString("Timepoint", Timepoint);
                xmlWriter.WriteElementString("TimepointDate", TimepointDate);
                // Age text comes from App.FormatAge using the same two dates as the AGE lookups.
                xmlWriter.WriteElementString("PatientAge", App.FormatAge(DateOfBirth, TimepointDate));

                xmlWriter.WriteStartElement("Measurements");
                foreach (KeyValuePair<string, AnalysisDataStruct> pair in AnalysisData)
                {
                    xmlWriter.WriteStartElement("Measurement");

                    xmlWriter.WriteElementString("Name", pair.Value.Name);
                    xmlWriter.WriteElementString("Abbr", pair.Value.Abbr);
                    // Numbers are written with the current culture's ToString, unlike the
                    // invariant-culture parsing in GetLookupValue and ExecuteCalc, so the decimal
                    // separator depends on the machine.
                    xmlWriter.WriteElementString("Value", pair.Value.Value.ToString());
                    xmlWriter.WriteElementString("Unit", pair.Value.Unit);
                    xmlWriter.WriteElementString("SD", pair.Value.SD.ToString());
                    xmlWriter.WriteElementString("Mean", pair.Value.Mean.ToString());
                    xmlWriter.WriteElementString("RangeOutput", pair.Value.RangeOutput);
                    xmlWriter.WriteElementString("Group", pair.Value.Group);
                    // Color is the name string from ReturnColorForMeasurement or the responder
                    // override, not a brush.
                    xmlWriter.WriteElementString("Color", pair.Value.Color);

                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                // Flush pushes buffered output before Close; the path is recorded only after both
                // succeed.
                xmlWriter.Flush();
                xmlWriter.Close();
                AnalysisSavedFilepath = newFilepath;
            }
            catch (Exception)
            {
                MessageBox.Show("The file '" + SavePath + "Analysis-" + Timepoint + "-" + Name + ".xml' could not be saved.  Please check the permission and make sure the file is not marked as read only.", "MelsaFen");
            }
        }

        /// <summary>
        /// Recomputes every measurement from the trace. Each run clears AnalysisData and both
        /// visual lists, updates HorizontalSlope, then handles measurements in the enumeration
        /// order of Measurements, one switch case per Type. A Type not listed adds nothing to
        /// AnalysisData. Only PLANETOLANDMARKDISTANCE catches its own errors; an exception in any
        /// other case leaves this method and the constructor.
        /// </summary>
        private void LoadVisualsAndData()
        {
            AnalysisData.Clear();
            theshapes.Clear();
            textblocks.Clear();

            // Both positions are requested with the slope as it stands, which is 0 on the first
            // pass from the constructor.
            Point mypoint = thetrace.GetLandmarkPosition("Porion", HorizontalSlope);
            Point myendpoint = thetrace.GetLandmarkPosition("Orbitale", HorizontalSlope);

            if (mypoint != App.ZeroPoint && myendpoint != App.ZeroPoint)
            {
                // Example: Porion at (100,200) and Orbitale at (300,210) give 10/200 = 0.05. Equal
                // X with different Y gives an infinite slope, not NaN; only two identical points
                // give 0/0 = NaN, which becomes 0.
                HorizontalSlope = (myendpoint.Y - mypoint.Y) / (myendpoint.X - mypoint.X);
                if(Double.IsNaN(HorizontalSlope))
                {
                    HorizontalSlope = 0;
                }
            }


            foreach (KeyValuePair<string, Measurement> pair in Measurements)
            {
                Measurement measurement = pair.Value;
                // NOSHOW measurements are still computed and stored so others can use them, but
                // get no lines or labels.
                bool setDisplay = true;
                if (measurement.Display.ToUpper() == "NOSHOW")
                {
                    setDisplay = false;
                }

                switch (measurement.Type.ToUpper())
                {
                    case "PLANETOPLANEANGLE":
                        // No responder threshold here, so the label shows only the degree sign.
                        DeterminePlaneToPlaneAngle(measurement, setDisplay);
                        break;

                    case "PLANETOPLANEANGLEWITHRESPONDERINDICATION":
                        // The Mean setting doubles as the responder threshold, which is applied
                        // only when above 0.
                        DeterminePlaneToPlaneAngle(measurement, setDisplay, measurement.Mean);
                        break;

                    case "PLANETOLANDMARKDISTANCE":
                        // Perpendicular distance from a landmark to a plane. Any exception in this
                        // block stores a value of 0 instead, colored against the norms like a
                        // measured value.
                        try
                        {
                            // Get the points
                            Point p1p1 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark1, HorizontalSlope);
                            Point p1p2 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark2, HorizontalSlope);
                            Point p2p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[0], HorizontalSlope);

                            // A SlopeCalc may move p1p1 vertically so the plane is turned by the
                            // given angle around p1p2; without one both points stay. The drawn
                            // ends p1d1 and p1d2 come from the DrawExtend settings, while the
                            // distance uses the unextended points.
                            ExecuteSlopeCalc(p1p2, ref p1p1, measurement.Planes[0].SlopeCalc);

                            //point set point followed by the end point for extending the line as a point
                            Point p1d1 = GetPlanePoint(p1p1,p1p2,measurement.Planes[0].DrawExtend1);
                            Point p1d2 = GetPlanePoint(p1p2, p1p1, measurement.Planes[0].DrawExtend2);

                            // Create the Line
                            Line myline = new Line();
                            // Thickness is App.strokethickness scaled by App.structurecalibration
                            // / Calibration, the same factor used below for label font size,
                            // shadow and offsets.
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = p1d1.X;
                            myline.Y1 = p1d1.Y;
                            myline.X2 = p1d2.X;
                            myline.Y2 = p1d2.Y;
                            // Two equal entries give an even dash and gap; WPF multiplies dash
                            // entries by StrokeThickness.
                            DoubleCollection dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            // The line is built even when hidden; only displayed measurements keep
                            // it.
                            if (setDisplay) theshapes.Add(myline);

                            double ycord = p2p1.Y;
                            double xcord = p2p1.X;

                            // point3 lies on the line through the landmark perpendicular to the
                            // plane: straight below the landmark when the plane is level, else on
                            // x = 0. The plane has slope dy/dx and the perpendicular -dx/dy, so y at
                            // x = 0 is ycord + (dx/dy)·xcord.
                            Point point3 = new Point();
                            // Exactly level plane: the perpendicular is vertical, so its second
                            // point is one pixel below the landmark.
                            if ((p1p1.Y - p1p2.Y) == 0)
                            {
                                point3.Y = ycord + 1;
                                point3.X = xcord;
                            }
                            else
                            {
                                double line2slope = (p1p1.X - p1p2.X) / (p1p1.Y - p1p2.Y);
                                point3.Y = ycord + line2slope * xcord;
                                point3.X = 0;
                            }

                            // find the intersection of the two lines 
                            Point Intersection = LineIntersection(p1p1, p1p2, p2p1, point3);
                            //Calculate the Distance here

                            Vector vectorbetween = p2p1 - Intersection;
                            // Intersection is the foot of the perpendicular from the landmark;
                            // LineIntersection returns (0,0) when the lines do not cross.
                            // Calibration converts the pixel length into the mm shown in the label
                            // and the report.
                            double distance = vectorbetween.Length * thetrace.Calibration;

                            // Specify if we need to take the distance as a negative
                            if (Intersection.X > xcord)
                            {
                                // Negative when the foot lies to the right of the landmark, e.g.
                                // landmark at x = 120 and foot at x = 130.
                                distance = distance * -1;
                            }

                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            // Any Calc adjustment runs before rounding to one decimal, so 4.26
                            // after Calc is stored as 4.3.
                            distance = Math.Round(distance, 1);


                            // Create the Line
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = p2p1.X;
                            myline.Y1 = p2p1.Y;
                            myline.X2 = Intersection.X;
                            myline.Y2 = Intersection.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay)  theshapes.Add(myline);


                            // Item1 is the color name stored in the report; Item2 is the brush for
                            // the label.
                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay) CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            // The empty range text is filled afterwards by the constructor from
                            // the Display setting.
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));

                            }
                            catch
                            {
                                // Stores a value of 0 so that derived measurements still find an
                                // entry under this name.
                                AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, 0, "mm", measurement.SD, measurement.Mean, "", measurement.Group, ReturnColorForMeasurement(0, measurement.SD, measurement.Mean).Item1));
                            }
                        
                        break;

                    // Distance along one plane between the feet of the perpendiculars dropped from
                    // two landmarks onto it.
                    case "LANDMARKTOLANDMARKONPLANEDISTANCE":
                    {

                            Point l1p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[0], HorizontalSlope);
                            Point l1p2 = new Point(0, 0);
                            Point l2p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[1], HorizontalSlope);
                            Point l2p2 = new Point(0, 0);

                            Point p2p1 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark1, HorizontalSlope);
                            Point p2p2 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark2, HorizontalSlope);
                            
                            
                            // NaN arises only when both plane points coincide (0/0); the
                            // perpendicular points then stay at the origin. A zero dy with nonzero
                            // dx gives Infinity, not NaN, and falls to the level case.
                            if (Double.IsNaN((p2p1.X-p2p2.X)/(p2p1.Y-p2p2.Y)))
                            {
                                l1p2.Y = 0;
                                l1p2.X = 0;
                                l2p2.Y = 0;
                                l2p2.X = 0;
                            }
                            else if (Math.Abs(p2p1.Y - p2p2.Y) < Epsilon)
                            {
                                // Level plane: each perpendicular is vertical, so its second point
                                // sits one pixel below its landmark.
                                l1p2 = new Point(l1p1.X, l1p1.Y + 1);
                                l2p2 = new Point(l2p1.X, l2p1.Y + 1);
                            }
                            else
                            {
                                // Find the intersection of the slope extensions
                                Double lineslope = (p2p1.X - p2p2.X) / (p2p1.Y - p2p2.Y);
                                // Same construction as point3 in the plane-to-landmark case, once
                                // per landmark. Example: plane (0,0)-(100,50) gives lineslope
                                // (0-100)/(0-50) = 2; landmark (40,80) gets l1p2 = (0,160), and
                                // the line from (40,80) to (0,160) meets the plane y = x/2 at
                                // (64,32).
                                l1p2.Y = l1p1.Y + lineslope * l1p1.X;
                                l1p2.X = 0;
                                l2p2.Y = l2p1.Y + lineslope * l2p1.X;
                                l2p2.X = 0;
                            }

                            // l1i and l2i are the two feet on the plane; the measured distance
                            // runs between them.
                            Point l1i = LineIntersection(l1p1, l1p2, p2p1, p2p2);
                            Point l2i = LineIntersection(l2p1, l2p2, p2p1, p2p2);

                            // Find the extensions of the plane
                            Point exl1p1 = l1p1;
                            Point exl1p2 = l1i;

                            Point exl2p1 = l2p1;
                            Point exl2p2 = l2i;

                            // The extension ends change only the drawn plane, not the feet or the
                            // distance.
                            Point exp2p1 = GetPlanePoint(p2p1, p2p2, measurement.Planes[0].DrawExtend1);
                            Point exp2p2 = GetPlanePoint(p2p2, p2p1, measurement.Planes[0].DrawExtend2);

                            // Draw Line 1
                            Line myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exl1p1.X;
                            myline.Y1 = exl1p1.Y;
                            myline.X2 = exl1p2.X;
                            myline.Y2 = exl1p2.Y;
                            DoubleCollection dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Draw Line 2
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration /thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exl2p1.X;
                            myline.Y1 = exl2p1.Y;
                            myline.X2 = exl2p2.X;
                            myline.Y2 = exl2p2.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Draw the plane extention
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exp2p1.X;
                            myline.Y1 = exp2p1.Y;
                            myline.X2 = exp2p2.X;
                            myline.Y2 = exp2p2.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);


                            // Example: feet at (64,32) and (104,52) are 44.7 pixels apart; with
                            // Calibration 0.1 that is 4.47 mm before Calc and rounding, positive
                            // because the first foot is left of the second.
                            Vector vectorbetween = l2i - l1i;

                            // Calculate the distance of a line
                            double distance = vectorbetween.Length * thetrace.Calibration;

                            // Specify if we need to take the distance as a negative
                            if (l1i.X > l2i.X)
                            {
                                // The sign follows the left-to-right order of the two feet.
                                distance = distance * -1;
                            }

                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 1);

                            // Create the Line
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = l1i.X;
                            myline.Y1 = l1i.Y;
                            myline.X2 = l2i.X;
                            myline.Y2 = l2i.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay) CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));

                        }
                        break;

                    // Distance between two landmarks measured across a plane's direction: a line
                    // parallel to the plane runs through each landmark, and both are cut by the
                    // perpendicular through the plane's first point.
                    case "LANDMARKTOLANDMARKONPERPENDICULARPLANEDISTANCE":
                    {

                            Point l1p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[0], HorizontalSlope);
                            Point l1p2 = new Point(0, 0);
                            Point l2p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[1], HorizontalSlope);
                            Point l2p2 = new Point(0, 0);

                            Point p2p1 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark1, HorizontalSlope);
                            Point p2p2 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark2, HorizontalSlope);

                            // Get the slope of the line of the plane
                            double slope = ExecuteSlopeCalc(p2p2, ref p2p1, measurement.Planes[0].SlopeCalc);
                            // The slope comes from ExecuteSlopeCalc: with a SlopeCalc it is the
                            // turned slope and p2p1 is moved; without one it is the plain dy/dx,
                            // infinite for a vertical plane and NaN for identical points.
                            if (Double.IsNaN(slope) || Double.IsInfinity(slope))
                            {
                                // A NaN or infinite (vertical) slope is replaced by 1e11, which
                                // treats the plane as nearly vertical, and a level plane's 0 by
                                // 1e-11. Both keep the divisions below finite.
                                slope = 100000000000;
                            }
                            else if (slope == 0)
                            {
                                slope = 0.00000000001;
                            }

                            // Find the intersection of the vertical
                            l1p2.X = (0 - l1p1.Y) / slope + l1p1.X;

                            // Each second point is where the parallel through its landmark crosses
                            // y = 0, its Y staying 0. Example: slope 0.5 and landmark (40,80) give
                            // x = -80/0.5 + 40 = -120, so the parallel runs through (40,80) and
                            // (-120,0).
                            l2p2.X = (0 - l2p1.Y) / slope + l2p1.X;

                            //find the perpendicular slope of plane and get the drawextend point
                            double perpendicularslope = -1 / slope;
                            if (Double.IsNaN(perpendicularslope))
                            {
                                perpendicularslope = 100000000000;
                            }
                            Point perpendicularPoint = new Point(0, 0);
                            // perpendicularPoint lies at y = 0 on the perpendicular through p2p1.
                            // l1i and l2i are where the parallels cross it, so the distance runs along
                            // that perpendicular.
                            perpendicularPoint.X = (0 - p2p1.Y) / perpendicularslope + p2p1.X;

                            ExecuteSlopeCalc(l1p2, ref l1p1, "");
                            ExecuteSlopeCalc(l2p2, ref l2p1, "");

                            // The perpendicular is the line through p2p1 and perpendicularPoint;
                            // each parallel crosses it once.
                            Point l1i = LineIntersection(l1p1, l1p2, p2p1, perpendicularPoint);
                            Point l2i = LineIntersection(l2p1, l2p2, p2p1, perpendicularPoint);

                            // Find the extensions of the plane

                            Point exl1p1 = l1p1;
                            Point exl1p2 = l1i;

                            Point exl2p1 = l2p1;
                            Point exl2p2 = l2i;

                            // As in the plane case, the extensions only shape the drawn plane.
                            Point exp2p1 = GetPlanePoint(p2p1, p2p2, measurement.Planes[0].DrawExtend1);
                            Point exp2p2 = GetPlanePoint(p2p2, p2p1, measurement.Planes[0].DrawExtend2);

                            // Draw Line 1
                            Line myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exl1p1.X;
                            myline.Y1 = exl1p1.Y;
                            myline.X2 = exl1p2.X;
                            myline.Y2 = exl1p2.Y;
                            DoubleCollection dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Draw Line 2
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exl2p1.X;
                            myline.Y1 = exl2p1.Y;
                            myline.X2 = exl2p2.X;
                            myline.Y2 = exl2p2.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Draw the plane extention
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = exp2p1.X;
                            myline.Y1 = exp2p1.Y;
                            myline.X2 = exp2p2.X;
                            myline.Y2 = exp2p2.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);


                            // The length between the two crossings is the distance across the
                            // plane's direction, scaled to mm by Calibration below.
                            Vector vectorbetween = l2i - l1i;

                            // Calculate the distance of a line
                            double distance = vectorbetween.Length * thetrace.Calibration;

                            // Specify if we need to take the distance as a negative
                            if (l1i.X > l2i.X)                            
                            {
                                // Negative when the first landmark's crossing lies to the right of
                                // the second's.
                                distance = distance * -1;
                            }

                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 1);

                            // Create the Line
                            myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = l1i.X;
                            myline.Y1 = l1i.Y;
                            myline.X2 = l2i.X;
                            myline.Y2 = l2i.Y;
                            dashes = new DoubleCollection();
                            dashes.Add(0.5 / thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Create the display data
                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Black results are drawn orange by CreateTextBlock, while the report
                            // still records Black.
                            if (setDisplay) CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;
                    
                    // Difference of two earlier results: Landmarks here holds measurement names.
                    // Both must already be in AnalysisData from this pass, or the indexer throws
                    // KeyNotFoundException, so they must come earlier in Measurements. Example:
                    // 12.4 - 8.1 = 4.3; the unit is always mm.
                    case "MEASUREMENTDIFFERENCE":
                    {
                            AnalysisDataStruct d1 = AnalysisData[measurement.Landmarks[0]];
                            AnalysisDataStruct d2 = AnalysisData[measurement.Landmarks[1]];


                            // Operands hidden by NOSHOW still work, because their entries are
                            // removed only after both passes.
                            double distance = d1.Value - d2.Value;


                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 1);


                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay) CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;
                    
                    // Straight distance between two landmarks.
                    case "LANDMARKTOLANDMARKDISTANCE":
                    {
                            // Get the points
                            Point p1p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[0], HorizontalSlope);
                            Point p1p2 = thetrace.GetLandmarkPosition(measurement.Landmarks[1], HorizontalSlope);

                            // Calculate the distance of a line
                            Vector vectorbetween = p1p2 - p1p1;

                            // Example: (0,0) and (30,40) are 50 pixels apart, which is 5.0 mm with
                            // Calibration 0.1.
                            double distance = vectorbetween.Length * thetrace.Calibration;

                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 1);

                            // Create the Line
                            Line myline = new Line();
                            myline.StrokeThickness = App.strokethickness * App.structurecalibration /thetrace.Calibration;
                            myline.Stroke = this.AnalysisColor;
                            myline.X1 = p1p1.X;
                            myline.Y1 = p1p1.Y;
                            myline.X2 = p1p2.X;
                            myline.Y2 = p1p2.Y;
                            DoubleCollection dashes = new DoubleCollection();
                            dashes.Add(0.5/thetrace.Calibration);
                            dashes.Add(0.5 / thetrace.Calibration);
                            myline.StrokeDashArray = dashes;
                            if (setDisplay) theshapes.Add(myline);

                            // Create the display data
                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay && measurement.Display.ToUpper() != "LINEONLY") CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            // Stored even for LINEONLY, whose label was skipped just above.
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;
                    // Length of the first plane as a percentage of the second plane's length,
                    // rounded to a whole number. Calibration cancels out in the quotient, so it is
                    // not applied.
                    case "DISTANCERATIO":
                        {
                            Point p1p1 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark1, HorizontalSlope);
                            Point p1p2 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark2, HorizontalSlope);

                            Point p2p1 = thetrace.GetLandmarkPosition(measurement.Planes[1].Landmark1, HorizontalSlope);
                            Point p2p2 = thetrace.GetLandmarkPosition(measurement.Planes[1].Landmark2, HorizontalSlope);

                            //create te vector lenth for plane 1
                            Vector v1 = p1p2 - p1p1;
                            // Example: lengths of 45 and 60 pixels give 45 / 60 × 100 = 75 %.
                            Vector v2 = p2p2 - p2p1;
                            //Calculate Distance

                            double distance = (v1.Length / v2.Length) * 100;


                            //Execute calculation on the measurement if necessary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 0);

                            // Create the display data
                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay) CreateTextBlock(distance.ToString() + " %", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "%", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;

                    // Percentage of one earlier result over another, rounded to a whole number;
                    // 4.3 over 8.6 gives 50 %. The operands follow the same ordering rule as
                    // MEASUREMENTDIFFERENCE.
                    case "DISTANCERATIOMEASUREMENTTOMEASUREMENT":
                    {
                            AnalysisDataStruct d1 = AnalysisData[measurement.Landmarks[0]];
                            AnalysisDataStruct d2 = AnalysisData[measurement.Landmarks[1]];

                            double distance = (d1.Value / d2.Value) * 100;

                            //Execute calculation on the measurement if necissary
                            distance = ExecuteCalc(distance, measurement.Calc);
                            distance = Math.Round(distance, 0);

                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            // Create the display data
                            if (setDisplay) CreateTextBlock(distance.ToString() + " %", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "%", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;

                    // Signed horizontal offset, first landmark X minus second, negative when the
                    // first lies to the left. Example: X 150 and 100 with Calibration 0.1 give
                    // 5.0.
                    case "ABSOLUTEHORIZONTALDISTANCE":
                    {
                            // Get the points
                            Point p1p1 = thetrace.GetLandmarkPosition(measurement.Landmarks[0], HorizontalSlope);
                            Point p1p2 = thetrace.GetLandmarkPosition(measurement.Landmarks[1], HorizontalSlope);

                            // Calculate the distance of a line                          
                            double distance = (p1p1.X - p1p2.X) * thetrace.Calibration;                          
                            // No Calc is applied to this type, only rounding to one decimal.
                            distance = Math.Round(distance, 1);

                            // Create the Line
                            Line myline = new Line
                            {
                                StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration,
                                Stroke = this.AnalysisColor,
                                X1 = p1p1.X,
                                Y1 = p1p1.Y,
                                X2 = p1p2.X,
                                Y2 = p1p1.Y
                            };
                            DoubleCollection dashes = new DoubleCollection{ 0.5 / thetrace.Calibration, 0.5 / thetrace.Calibration };
                            myline.StrokeDashArray = dashes;
                            // The line is drawn level at the first landmark's height, ending at
                            // the second landmark's X.
                            if (setDisplay) theshapes.Add(myline);

                            // Create the display data
                            var mycolor = ReturnColorForMeasurement(distance, measurement.SD, measurement.Mean);

                            if (setDisplay) CreateTextBlock(distance.ToString() + " mm", measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
                            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, distance, "mm", measurement.SD, measurement.Mean, "", measurement.Group, mycolor.Item1));
                        }
                        break;
                }
            }
            
        }

        /// <summary>
        /// Builds solid lines for two planes, takes their angle from FindAngle, then stores the
        /// label and the AnalysisData entry. With responderAngle above 0 the deviation color is
        /// replaced: angles over the threshold become red and marked ' PR', the rest black and '
        /// GR'. Example: threshold 30 and angle 32.5 give '32.5 ° PR' in red. The stored unit is
        /// this indicator text and the range is 'Mean ± SD°', so the constructor leaves that range
        /// alone.
        /// </summary>
        private void DeterminePlaneToPlaneAngle(Measurement measurement, bool drawMeasurement, double responderAngle = 0)
        {

            // Get the points
            Point p1p1 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark1, HorizontalSlope);
            Point p1p2 = thetrace.GetLandmarkPosition(measurement.Planes[0].Landmark2, HorizontalSlope);
            Point p2p1 = thetrace.GetLandmarkPosition(measurement.Planes[1].Landmark1, HorizontalSlope);
            Point p2p2 = thetrace.GetLandmarkPosition(measurement.Planes[1].Landmark2, HorizontalSlope);

            // A SlopeCalc may turn each plane around its second landmark before the lines are
            // drawn and the angle is taken.
            ExecuteSlopeCalc(p1p2, ref p1p1, measurement.Planes[0].SlopeCalc);
            ExecuteSlopeCalc(p2p2, ref p2p1, measurement.Planes[1].SlopeCalc);

            //Find the extension of the plane point

            Point p1d1 = GetPlanePoint(p1p1, p1p2, measurement.Planes[0].DrawExtend1);
            Point p1d2 = GetPlanePoint(p1p2, p1p1, measurement.Planes[0].DrawExtend2);
            Point p2d1 = GetPlanePoint(p2p1, p2p2, measurement.Planes[1].DrawExtend1);
            Point p2d2 = GetPlanePoint(p2p2, p2p1, measurement.Planes[1].DrawExtend2);

            // Create the Line for the first slope
            Line myline = new Line();
            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
            myline.Stroke = this.AnalysisColor;
            myline.X1 = p1d1.X;
            myline.Y1 = p1d1.Y;
            myline.X2 = p1d2.X;
            myline.Y2 = p1d2.Y;
            // These lines get no dash array, so plane angles draw solid while distances draw
            // dashed.
            if (drawMeasurement) theshapes.Add(myline);

            // Create the Line for the second slope
             myline = new Line();
            myline.StrokeThickness = App.strokethickness * App.structurecalibration / thetrace.Calibration;
            myline.Stroke = this.AnalysisColor;
            myline.X1 = p2d1.X;
            myline.Y1 = p2d1.Y;
            myline.X2 = p2d2.X;
            myline.Y2 = p2d2.Y;
            if (drawMeasurement) theshapes.Add(myline);

            // Find the angle between the planes, also over 180 degrees
            double planeangle = FindAngle(p1p1, p1p2, p2p1, p2p2);
            //Execute calculation on the measurement if necissary
            planeangle = ExecuteCalc(planeangle, measurement.Calc);
            // Calc runs before rounding to one decimal, as for distances.
            planeangle = Math.Round(planeangle, 1);

            // Create the display data
            var mycolor = ReturnColorForMeasurement(planeangle, measurement.SD, measurement.Mean);
            string Measureindication = "°";
            // A threshold of 0 or below keeps the deviation color and the bare degree sign.
            if (responderAngle > 0)
            {
                Measureindication = Measureindication + ((planeangle > responderAngle) ?  " PR" : " GR");
                if (planeangle > responderAngle)
                {
                    mycolor = new Tuple<string, Brush>("Red", Brushes.Red);
                }
                else
                {
                    // CreateTextBlock draws this black as orange, so a GR result shows orange on
                    // screen while the report says Black.
                    mycolor = new Tuple<string, Brush>("Black", Brushes.Black);

                }

            }
            if (drawMeasurement) CreateTextBlock(string.Format("{0} {1}", planeangle, Measureindication), measurement.Name, measurement.LabelPosition, measurement.LabelPositionAdjust, mycolor.Item2);
            string range = measurement.Mean + " ± " + measurement.SD + "°";

            AnalysisData.Add(measurement.Name, new AnalysisDataStruct(measurement.Name, measurement.Abbr, planeangle, Measureindication, measurement.SD, measurement.Mean, range, measurement.Group, mycolor.Item1));

        }

              
        /// <summary>
        /// Gives the signed angle in degrees from the first line to the second. Each direction
        /// vector's angle against the reference (100,0) comes from the law of cosines, which here
        /// reduces to the cosine of the angle between the two vectors; the cosine is clamped to
        /// [-1,1] before Acos to absorb rounding. Acos yields 0..180, so vectors in quadrants 3 and
        /// 4, which point down on screen, are mirrored to 360 minus that, giving angles counted
        /// counterclockwise as seen.
        /// </summary>
        private Double FindAngle(Point p1p1, Point p1p2, Point p2p1, Point p2p2)
        {
            //using law of cosines
            Vector p1Create = p1p2 - p1p1;
            const int graph = 100;
            Vector graphLine = new Point(graph, 0) - new Point(0, 0);
            Vector distancebetween = new Point(p1Create.X, p1Create.Y) - new Point(graph, 0);
            // Example: the vector (100,-100) points up-right, quadrant 1, with cosine 0.7071 and
            // slope1 = 45; (100,100) points down-right, quadrant 4, so its 45 becomes 315.
            double slope1 = Math.Acos( Math.Max(Math.Min((Math.Pow(distancebetween.Length,2) - Math.Pow(graphLine.Length,2) - Math.Pow(p1Create.Length,2)) / (-2 * graphLine.Length * p1Create.Length), 1),-1))*180/ Math.PI;
            //need to factor in the negative or positive quadrant
            int quad = FindQuadrant(p1Create);
            if ((quad == 3) || (quad == 4))
            {
                slope1 = 360 - slope1;

            }


            Vector p2Create = p2p2 - p2p1;
            Vector distancebetween2 = new Point(p2Create.X, p2Create.Y) - new Point(graph, 0);
            // Same calculation for the second line against the same reference.
            double slope2 = Math.Acos(Math.Max(Math.Min((Math.Pow(distancebetween2.Length,2) - Math.Pow(graphLine.Length,2) - Math.Pow(p2Create.Length,2)) / (-2 * graphLine.Length * p2Create.Length), 1),-1)) * 180 / Math.PI;
            //need to factor in the negative or positive quadrant
            int quad2nd = FindQuadrant(p2Create);
            if ((quad2nd == 3) || (quad2nd == 4))
            {
                slope2 = 360 - slope2;

            }
            //now determine the appropriate angle from the lines being used
            double Measurement = 0;
            double Measurementnex = 0;



            // Measurementnex is the unsigned gap, counted across 0° when one line is in quadrant 1
            // and the other in quadrant 4.
            if ((quad == 1) && (quad2nd == 4))
            {
                Measurementnex = ((360 - slope2) + slope1) ;

            }

            else if ((quad == 4) && (quad2nd == 1))
            {
                Measurementnex = (360 - slope1) + slope2;
            }

            else if ((slope2 >= slope1))
            {

                Measurementnex = slope2 - slope1;
               
            }
            else
            {

                Measurementnex = slope1 - slope2;
            }

 
            // Gaps up to 45° get a sign that follows the short way round; larger gaps use slope2 -
            // slope1 directly, which can exceed 180 or be negative. Examples: 10° then 350° gives
            // a gap of 20 and a result of -20; 350° then 10° gives 20; 30° then 60° gives 30; 100°
            // then 300° gives 200.
            if (Measurementnex <= 45)
            {
                if ((quad == 1) && (quad2nd == 4))
                {
                    Measurement =  (((360 - slope2) + slope1)) * -1;
                }
                else if ((quad == 4) && (quad2nd == 1))
                {
                    Measurement = (360 - slope1) + slope2;
                }
                else
                {
                    Measurement = (slope2 - slope1);
                }
            }
            else
            {
                Measurement = (slope2 - slope1);
            }

            return Measurement;
        }


        // Angle of a line against the horizontal axis
        private Double FindAngle(Point p2p1, Point p2p2)
        {
            // The reference vector (100,0) lies in quadrant 4 by FindQuadrant's rules, so its own
            // angle comes out as 360. A line at 30° then gives 30 through the short-gap rule,
            // while one at 60° gives 60 - 360 = -300, which has the same tangent as 60°, the only
            // way ExecuteSlopeCalc uses it.
            Point origin = new Point(0, 0);
            Point horizontal = new Point(100, 0);
            return FindAngle(origin, horizontal, p2p1, p2p2);
        }

        /// <summary>
        /// Maps a direction to a quadrant as seen on screen, where Y grows downward: 1 up-right, 2
        /// up-left, 3 down-left, 4 down-right. The comparisons put straight up in 1, straight right
        /// in 4, straight left in 2 and straight down in 3; the zero vector falls through to the
        /// default 1.
        /// </summary>
        private int FindQuadrant(Vector v)
        {

            int theQuadrant = 1;

            if ((v.X >= 0) && (v.Y < 0))
            {
                //1st Quadrant
                return theQuadrant;
            }
            if ((v.X > 0) && (v.Y >= 0))
            {
                //4 Quadrant is lower right
                return 4;
            }

            if ((v.X < 0) && (v.Y <= 0))
            {
                //2nd Quadrant
                return 2;
            }

            if ((v.X <= 0) && (v.Y > 0))
            {
                //3 Quadrant lower left
                return 3;
            }

            return theQuadrant;
        }
         
        /// <summary>
        /// Grades a value by its distance from the mean in SD units and returns both a color name
        /// for the report and a brush for the label. An SD of 0 always grades black. The deviation
        /// is rounded to two decimals before comparing.
        /// </summary>
        private Tuple<string, Brush> ReturnColorForMeasurement(double value, double sd, double mean)
        {
            if (sd == 0)
            {
                return new Tuple<string, Brush>("Black", Brushes.Black);
            }

            var distance = Math.Round(Math.Abs(mean - value), 2);

            // Example with mean 82 and SD 3: 88.5 is 6.5 away, over 6, so red; 86 is 4 away, so
            // green; 85 is exactly 3 away, not over SD, so black.
            if (distance > Math.Abs(sd*2))                        
            {
                return new Tuple<string,Brush>("Red", Brushes.Red);
            }
            if (distance > Math.Abs(sd))
            {
                return new Tuple<string, Brush>("Green", Brushes.Green);
            }
            return new Tuple<string, Brush>("Black", Brushes.Black);

        }

        private double ExecuteCalc(double thevalue, string CalcString)
        {
            string[] CalcArray = CalcString.Split(':');
            if (CalcArray.Length < 2)
                return thevalue;

            switch (CalcArray[0].ToUpper())
            {
                case "ADD":
                    return thevalue + Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                case "SUBTRACT":
                    return thevalue - Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                case "SUBTRACTFROM":
                    return Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture) - thevalue;
                case "MULTIPLY":
                    return thevalue * Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                case "DIVIDE":
                    // Dividing by 0 gives an infinite or NaN result rather than an exception,
                    // since these are doubles.
                    return thevalue / Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                default:
                    return thevalue;

            }
        }

        /// <summary>
        /// Returns a plane's slope and can turn the plane by an angle. Without a calc it returns
        /// dy/dx from p1 to p2 and leaves both points alone. With one it takes the angle of the
        /// line from p2 to p1 through FindAngle, adjusts it, converts it back to a slope, and moves
        /// p1 vertically onto the turned line through p2.
        /// </summary>
        private double ExecuteSlopeCalc(Point p2, ref Point p1, string CalcString)
        {
            // The default return value for no change
            string[] CalcArray = CalcString.Split(':');
            if (CalcArray.Length < 2)
            {
                return ((p2.Y - p1.Y) / (p2.X - p1.X));
            }

            // Example: p2 (0,0) and p1 (100,0) give angle 0 by the quadrant rules in FindAngle;
            // 'ADD:10' then makes it 10.
            double angle = FindAngle(p2, p1);

            switch (CalcArray[0].ToUpper())
            {
                case "ADD":
                    angle = angle + Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                    break;
                case "SUBTRACT":
                    angle = angle - Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                    break;
                case "SUBTRACTFROM":
                    angle = Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture) - angle;
                    break;
                case "MULTIPLY":
                    angle = angle * Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                    break;
                case "DIVIDE":
                    angle = angle / Convert.ToDouble(CalcArray[1], CultureInfo.InvariantCulture);
                    break;
                default:
                    break;

            }

            // Negated because screen Y grows downward while FindAngle counts angles
            // counterclockwise as seen; 10° gives about -0.1763.
            double tanslope = -(Math.Tan(angle * (Math.PI / 180)));
            // NaN arises only from a NaN angle, for example a zero-length line; it is replaced by
            // a near-vertical 1e11.
            if (Double.IsNaN(tanslope))
            {
                tanslope = 100000000000;
            }
            // p1 keeps its X and takes the Y on the turned line; with tanslope -0.1763 and p1.X -
            // p2.X = 100, p1 moves to 17.63 pixels above p2.
            p1.Y = (tanslope * (p1.X - p2.X)) + p2.Y;

            return (tanslope);
        }
       
        /// <summary>
        /// Builds one label and queues it in textblocks; nothing is added to a canvas here.
        /// </summary>
        private void CreateTextBlock(string msg, string toolTip, string LabelPosition, string LabelPositionAdjust, Brush color)
        {
            // ReturnColorForMeasurement and the responder override both hand back Brushes.Black
            // for in-range results, which this reference comparison matches and draws orange.
            if(color == Brushes.Black)
            {
                color = Brushes.Orange;
            }

            // Create the text block of the measurement
            TextBlock theTextBlock = new TextBlock();
            theTextBlock.Text = msg;
            // Font size, shadow blur and depth, and the 16-unit gaps below all scale by
            // App.structurecalibration / Calibration, like line thickness.
            theTextBlock.FontSize = 26 * App.structurecalibration / thetrace.Calibration;
            theTextBlock.FontWeight = FontWeights.SemiBold;
            theTextBlock.Foreground = color;           

            DropShadowEffect myDrop = new DropShadowEffect();
            myDrop.BlurRadius = 5 * App.structurecalibration / thetrace.Calibration;
            myDrop.ShadowDepth = 2 * App.structurecalibration / thetrace.Calibration;

            theTextBlock.Effect = myDrop;
            // FormattedText measures the text with the block's font family and size so the
            // alignments can offset by its width and height; the brush passed here has no effect
            // on size.
            FormattedText formattedText = new FormattedText(
                                                                theTextBlock.Text,
                                                                CultureInfo.GetCultureInfo("en-us"),
                                                                FlowDirection.LeftToRight,
                                                                new Typeface(theTextBlock.FontFamily.ToString()),
                                                                theTextBlock.FontSize,
                                                                Brushes.Black);

            //Get the width and height of the string for later to help with placing it
            double textWidth = formattedText.Width;
            double textHeight = formattedText.Height;

            Point p1 = GetPlanePoint(LabelPosition);
            // An empty or unknown LabelPosition yields (0,0), and the label is then dropped while
            // the caller still stores the value.
            if (p1.X == 0 && p1.Y == 0)
            {
                return;
            }

            // Without a listed adjustment the label's top-left corner sits on the anchor. Example:
            // an 80-wide label with LEFTALIGN at anchor X 500 and a scale factor of 1 starts at
            // 500 - 80 - 16 = 404, ending 16 left of the anchor.
            switch(LabelPositionAdjust.ToUpper())
            {
                case "LEFTALIGN":
                    p1.X -= textWidth + 16 * App.structurecalibration / thetrace.Calibration;
                    break;

                case "RIGHTALIGN":
                    p1.X += 16 * App.structurecalibration / thetrace.Calibration;
                    break;

                case "TOPLEFT":
                    p1.X -= textWidth + 16 * App.structurecalibration / thetrace.Calibration;
                    p1.Y -= textHeight;
                    break;

                case "TOPRIGHT":
                    p1.X += 16 * App.structurecalibration / thetrace.Calibration;
                    p1.Y -= textHeight;
                    break;

                case "TOPALIGN":
                    p1.X -= textWidth / 2;
                    p1.Y -= textHeight;
                    break;

                case "BOTTOMLEFT":
                    p1.X -= textWidth + 16 * App.structurecalibration / thetrace.Calibration;
                    p1.Y += textHeight;
                    break;

                case "BOTTOMRIGHT":
                    p1.X += 16 * App.structurecalibration / thetrace.Calibration;
                    p1.Y += textHeight;
                    break;

                case "BOTTOMALIGN":
                    p1.X -= textWidth / 2;
                    p1.Y += textHeight;
                    break;
            }
            // Placement uses a RenderTransform, so the block's layout position stays at the canvas
            // origin and only its rendering is moved.
            theTextBlock.RenderTransform = new TranslateTransform(p1.X, p1.Y);
            theTextBlock.ToolTip = toolTip;
            
            textblocks.Add(theTextBlock);

            
        }


        /// <summary>
        /// Resolves a label anchor command of the form 'KIND:name:...' into a point. null, empty or
        /// unknown commands give (0,0), which CreateTextBlock treats as no label.
        /// </summary>
        private Point GetPlanePoint(string theCommand)
        {
            if (theCommand == null || theCommand.Length == 0)
            {
                return new Point(0, 0);
            }


            string[] CommandArray = theCommand.Split(':');
            switch (CommandArray[0].ToUpper())
            {
                // PLANEINTERSECTION:a:b:c:d anchors at the crossing of line a-b with line c-d.
                case "PLANEINTERSECTION":

                    Point somepoint1 = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    Point somepoint2 = thetrace.GetLandmarkPosition(CommandArray[2], HorizontalSlope);
                    Point somepoint3 = thetrace.GetLandmarkPosition(CommandArray[3], HorizontalSlope);
                    Point somepoint4 = thetrace.GetLandmarkPosition(CommandArray[4], HorizontalSlope);

                    Point intersect = LineIntersection(somepoint1, somepoint2, somepoint3, somepoint4);
                    // LineIntersection reports non-crossing lines as (0,0); when the result equals
                    // App.ZeroPoint the first landmark is used instead.
                    if (intersect == App.ZeroPoint)
                    {
                        return somepoint1;
                    }

                    return intersect;


                case "LANDMARK":

                    return thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);

                // XINTERCEPTANDPLANE:l:a:b anchors on plane a-b at landmark l's X. Example: plane
                // (0,0)-(100,50) has slope 0.5, so a landmark at X 40 gives (40,20).
                case "XINTERCEPTANDPLANE":

                    Point plane1 = thetrace.GetLandmarkPosition(CommandArray[2], HorizontalSlope);
                    Point plane2 = thetrace.GetLandmarkPosition(CommandArray[3], HorizontalSlope);
                    // Only two identical points give NaN, taken as level; equal X with different Y
                    // gives an infinite slope.
                    double planeslope = (plane1.Y - plane2.Y) / (plane1.X - plane2.X);
                    if (Double.IsNaN(planeslope))
                    {
                        planeslope = 0;
                    }

                    Point p3 = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    return new Point(p3.X, planeslope * (p3.X - plane1.X) + plane1.Y);


                // YINTERCEPTANDPLANE:l:a:b anchors on plane a-b at landmark l's Y.
                case "YINTERCEPTANDPLANE":

                    Point planes1 = thetrace.GetLandmarkPosition(CommandArray[2], HorizontalSlope);
                    Point planes2 = thetrace.GetLandmarkPosition(CommandArray[3], HorizontalSlope);
                    double planesslope = (planes1.Y - planes2.Y) / (planes1.X - planes2.X);
                    if (Double.IsNaN(planesslope))
                    {
                        planesslope = 0;
                    }


                    Point p4 = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    // Solves the plane for X at the landmark's height. Example: plane
                    // (0,0)-(100,50) and landmark Y 20 give X = 20 / 0.5 + 0 = 40.
                    return new Point(((p4.Y) - planes1.Y) / planesslope + planes1.X, (p4.Y));



                default:

                    return new Point(0, 0);          

            }
        }

        /// <summary>
        /// Chooses where one drawn end of a plane stops, starting from thepoint, with thepoint2
        /// giving the plane's direction. An empty setting keeps thepoint; otherwise 'KIND:names'
        /// selects a line to meet, and an intersection equal to App.ZeroPoint also keeps thepoint.
        /// Only drawing uses the result, never a measured value.
        /// </summary>
        private Point GetPlanePoint(Point thepoint, Point thepoint2, string DrawExtend)
        {
            if (DrawExtend.Length == 0)
            {
                return thepoint;
            }
            string[] CommandArray = DrawExtend.Split(':');

            
            switch (CommandArray[0].ToUpper())
            {
                // XINTERCEPT:l ends the plane where it meets the line through landmark l
                // perpendicular to the horizontal, which is vertical when HorizontalSlope is 0.
                case "XINTERCEPT":
                    Point templandmark = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    double x_intercep;
                    if (HorizontalSlope != 0)
                    {
                        //we calculate the new perpendicular slope here
                        double new_perpendicular_slope = -(1 / HorizontalSlope);
                        if (Double.IsNaN(new_perpendicular_slope))
                        {
                            new_perpendicular_slope = 100000000000;
                        }
                        // The perpendicular's second point is where it crosses y = 0. Example:
                        // HorizontalSlope 0.05 gives a perpendicular slope of -20, and landmark
                        // (200,300) gives x = -300 / -20 + 200 = 215.
                        x_intercep = (0 - templandmark.Y) / new_perpendicular_slope + templandmark.X;
                    }
                    else
                    {
                        x_intercep = templandmark.X;
                    }
                    Point xInterceptPoint = new Point(x_intercep, 0);
                    Point finalx = LineIntersection(templandmark, xInterceptPoint, thepoint, thepoint2);
                    if (finalx != App.ZeroPoint)
                    {
                        return finalx;
                    }
                    break;

                // YINTERCEPT:l ends the plane where it meets the line through landmark l parallel
                // to the horizontal.
                case "YINTERCEPT":

                    Point templandmarky = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    double y_intercep;
                    if (HorizontalSlope != 0)
                    {
                        // That parallel crosses x = 0 at landmark Y minus HorizontalSlope ×
                        // landmark X; slope 0.05 and landmark (200,300) give (0,290).
                        y_intercep = HorizontalSlope * (0 - templandmarky.X) + templandmarky.Y;
                    }
                    else
                    {
                        y_intercep = templandmarky.Y;
                    }
                    Point yInterceptPoint = new Point(0, y_intercep);
                    Point finaly = LineIntersection(templandmarky, yInterceptPoint, thepoint, thepoint2);
                    if (finaly != App.ZeroPoint)
                    {
                        return finaly;
                    }
                   
                    break;

                // PLANE:a:b ends the plane where it meets the line through landmarks a and b.
                case "PLANE":
                    Point ptest = thetrace.GetLandmarkPosition(CommandArray[1], HorizontalSlope);
                    Point ptest2 = thetrace.GetLandmarkPosition(CommandArray[2], HorizontalSlope);
                    Point intersection = LineIntersection(ptest, ptest2, thepoint, thepoint2);
                    if (intersection != App.ZeroPoint)
                    {
                        return intersection;
                    }
                    break;

                default:

                    return thepoint;
            }
            // A failed intersection in any of the three cases leaves the end unchanged.
            return thepoint;
        }


        /// <summary>
        /// Intersects the infinite lines through each pair of points, writing each as A·x + B·y = C
        /// and solving the pair by Cramer's rule. A zero denominator, meaning parallel lines or a
        /// pair of identical points, returns (0,0), so a real crossing at the origin looks the same
        /// as no crossing.
        /// </summary>
        public static Point LineIntersection(Point Plane1P1, Point Plane1P2, Point Plane2P1, Point Plane2P2)
        {
            double A1 = Plane1P2.Y - Plane1P1.Y;
            double B1 = Plane1P1.X - Plane1P2.X;
            double C1 = A1 * Plane1P1.X + B1 * Plane1P1.Y;

            double A2 = Plane2P2.Y - Plane2P1.Y;
            double B2 = Plane2P1.X - Plane2P2.X;
            double C2 = A2 * Plane2P1.X + B2 * Plane2P1.Y;

            double denominator = A1 * B2 - A2 * B1;
            if (denominator == 0)
            {
                return new Point(0, 0);
            }

            // Example: (0,0)-(2,2) and (0,2)-(2,0) give A1 = 2, B1 = -2, C1 = 0, A2 = -2, B2 = -2,
            // C2 = -4 and denominator -8, so x = -8 / -8 = 1 and y = -8 / -8 = 1.
            double double_x = (B2 * C1 - B1 * C2) / denominator;
            double double_y = (A1 * C2 - A2 * C1) / denominator;

            return new Point(double_x, double_y);
        }

        private double DotProduct(Vector p1, Vector p2)
        {
            return (p1.X * p2.X) + (p1.Y * p2.Y);
        }

        private double LineLength(Point p1, Point p2)
        {
            double x_diff = Math.Abs(p1.X - p2.X);
            double y_diff = Math.Abs(p1.Y - p2.Y);
            return Math.Sqrt(x_diff * x_diff + y_diff * y_diff);
        }

        /// <summary>
        /// Puts this analysis's lines and then its labels on the canvas, so labels come later in
        /// Children and render above the lines. The Contains check skips elements already on this
        /// canvas. A WPF element can have only one parent, so RemoveCanvas must run on any previous
        /// canvas before these elements go on another. A null canvas is stored and nothing is
        /// added.
        /// </summary>
        public void SetCanvas(Canvas ourCanvas)
        {
            thecanvas = ourCanvas;

            if (thecanvas == null)
            {
                return;
            }

            foreach (Shape theshape in theshapes)
            {
                if (!ourCanvas.Children.Contains(theshape))
                {
                    ourCanvas.Children.Add(theshape);
                }
            }

            foreach (TextBlock textblock in textblocks)
            {
                if (!ourCanvas.Children.Contains(textblock))
                {
                    ourCanvas.Children.Add(textblock);
                }
            }
        }

        /// <summary>
        /// Takes the labels and lines off the given canvas, touching only those actually present.
        /// The stored canvas is cleared even when the argument is null.
        /// </summary>
        public void RemoveCanvas(Canvas ourCanvas)
        { 
            thecanvas = null;

            if (ourCanvas == null)
            {
                return;
            }

            foreach (TextBlock textblock in textblocks)
            {
                if (ourCanvas.Children.Contains(textblock))
                {
                    ourCanvas.Children.Remove(textblock);
                }
            }

            foreach (Shape theshape in theshapes)
            {
                if (ourCanvas.Children.Contains(theshape))
                {
                    ourCanvas.Children.Remove(theshape);
                }
            }
        }
    }
}
