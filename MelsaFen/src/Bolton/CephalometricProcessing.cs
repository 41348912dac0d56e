/*
 * Loads a Bolton standard tracing from a binary .std file chosen by race, sex, view and age, draws
 * it as WPF polylines on a canvas, and can write its point lists back out. The static constructor
 * fixes the standards folder, and Util.ReturnFileName turns the four enum values into the file's
 * base name. The instance constructor then reads either a chain of ptlist segments or flat
 * coordinate arrays. Draw uses only the ptlist chain and replaces any earlier grid on the canvas;
 * Remove and ChangeColor act on the grid and polylines from the last Draw.
 */
namespace MelsaFen.Bolton
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public class cephstd
    {
        /// <summary>
        /// Holds the polylines from the last Draw and carries the scale, rotate and translate
        /// transform, so the whole tracing moves as one.
        /// </summary>
        public Grid BoltonGrid;
        /// <summary>
        /// Canvas the grid was last added to; null until the first Draw, which is why Remove tests
        /// BoltonGrid first.
        /// </summary>
        private Canvas TheCanvas;
        /// <summary>
        /// Folder prefix shared by all instances, ending in a backslash so a base name can be
        /// appended directly; set once by the static constructor.
        /// </summary>
        private static string _pathname;        // path name
        /// <summary>
        /// Becomes true only after the constructor has read the whole file; stays false when the
        /// file is missing.
        /// </summary>
        private bool _flag = false;             // whether it is available
        /// <summary>
        /// Zero selects the segment-list format; any other value is the length of the flat
        /// coordinate arrays.
        /// </summary>
        private long _numPoints;                // number of points
        private short _xcenter;                 // x of center
        private short _ycenter;                 // y of center
        private short[] _xcoords;               // x coordinate of points
        private short[] _ycoords;               // y coordinate of points
        private Age _age = Age.end_age;         // age value
        private Sex _sex = Sex.end_sex;         // sex value
        private pView _view = pView.end_view;   // view value
        private Race _race = Race.end_race;     // race value
        private string _filename = "";          // file name
        /// <summary>
        /// Head of the segment chain in file order; null when the file used the flat format or held
        /// no segments.
        /// </summary>
        private ptlist _pList;
        /// <summary>
        /// Segment count written to the file header when saving; the chain is not counted there, so
        /// callers that replace pList must set numList to match.
        /// </summary>
        private int _numList;

        /// <summary>
        /// Polylines from the last Draw, kept so ChangeColor can restroke them; cleared at the
        /// start of each Draw.
        /// </summary>
        List<Polyline> polylines = new List<Polyline>();

        public bool flag
        {
            get { return _flag; }
        }

        public long numpts
        {
            get { return _numPoints; }
        }

        public short xcen
        {
            get { return _xcenter; }
        }

        public short ycen
        {
            get { return _ycenter; }
        }

        public Age age
        {
            get { return _age; }
        }

        public Sex sex
        {
            get { return _sex; }
        }

        public pView view
        {
            get { return _view; }
        }

        public Race race
        {
            get { return _race; }
        }

        public short[] xco
        {
            get { return _xcoords; }
        }

        public short[] yco
        {
            get { return _ycoords; }
        }

        public ptlist pList
        {
            get { return _pList; }
            set { _pList = value; }
        }

        public int numList
        {
            // Write-only; read back only as the header count when saving.
            set { _numList = value; }
        }

        /// <summary>
        /// Writes the point lists into the standards file
        /// </summary>
        public void _saveTracePointsintoFile()
        {
            // Opens the same path the constructor reads, built from this instance's race, sex,
            // view and age.
            FileStream fh = File.OpenWrite(_pathname + Util.ReturnFileName(_race, _sex, _view, _age) + ".std");
            if (fh != null)
            {
                BinaryWriter bw = new BinaryWriter(fh);
                long numPoints = 0;
                // A zero Int64 header marks the segment-list format, so the constructor takes the
                // list branch when reading this file back.
                bw.Write(numPoints);
                // Int32 segment count, then each segment as a UInt16 point count (numPts is
                // ushort, matching ReadUInt16 on load) followed by Int16 X,Y pairs.
                bw.Write(_numList);
                for (ptlist list = _pList; list != null; list = list.next)
                {
                    bw.Write(list.numPts);
                    for (int j = 0; j < list.numPts; j++)
                    {
                        // Convert.ToInt16 rounds the double to the nearest integer with halves
                        // going to even, and throws OverflowException outside -32768..32767; e.g.
                        // 12.5 is written as 12.
                        bw.Write(Convert.ToInt16(list.pts[j].X));
                        bw.Write(Convert.ToInt16(list.pts[j].Y));
                    }
                }
                // Closing the FileStream flushes its buffered bytes to disk.
                fh.Close();
            }
        }

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="race"></param>
        /// <param name="sex"></param>
        /// <param name="view"></param>
        /// <param name="age"></param>
        public cephstd(Race race, Sex sex, pView view, Age age)
        {
            _race = race;
            _sex = sex;
            _view = view;
            _age = age;
            // The static constructor has already run, so _pathname is set; e.g. Caucasian, Female,
            // Lateral, Age12 gives the folder plus CFL12.std.
            _filename = _pathname + Util.ReturnFileName(race, sex, view, age) + ".std";
            if (File.Exists(_filename))
            {
                if (File.Exists(_filename))
                {
                    FileStream fh = File.OpenRead(_filename);
                    if (fh != null)
                    {
                        BinaryReader br = new BinaryReader(fh);
                        // The file starts with an Int64 count: 0 means segment lists follow, and
                        // anything else means a center point and two planar coordinate arrays.
                        _numPoints = br.ReadInt64();
                        if (_numPoints == 0)
                        {
                            // Segments follow as a UInt16 point count then Int16 X,Y pairs; a
                            // truncated file makes the reader throw EndOfStreamException out of
                            // the constructor.
                            _numList = br.ReadInt32();

                            _pList = null;

                            ptlist list = null;

                            for (int i = 0; i < _numList; i++)
                            {
                                ushort np = br.ReadUInt16();
                                Point[] points = new Point[np];
                                for (int j = 0; j < np; j++)
                                {
                                    points[j].X = br.ReadInt16();
                                    points[j].Y = br.ReadInt16();
                                }
                                // This ptlist constructor links the new node after the previous
                                // one, so the chain keeps file order while _pList stays on the
                                // first node.
                                list = new ptlist(list, np, points);
                                if (_pList == null)
                                {
                                    _pList = list;
                                }
                            }
                        }
                        else
                        {
                            // Flat format: center, then all X values, then all Y values, each
                            // Int16. _pList stays null in this branch, so Draw adds no lines for
                            // such a file.
                            _xcenter = br.ReadInt16();
                            _ycenter = br.ReadInt16();
                            _xcoords = new short[_numPoints];
                            _ycoords = new short[_numPoints];
                            for (int i = 0; i < _numPoints; i++)
                            {
                                _xcoords[i] = br.ReadInt16();
                            }
                            for (int i = 0; i < _numPoints; i++)
                            {
                                _ycoords[i] = br.ReadInt16();
                            }
                        }
                        fh.Close();
                        // Set only after a full read; a missing file goes to the message box below
                        // instead.
                        _flag = true;
                    }
                }
            }
            else
            {
                // Shows a modal box and returns normally, so callers must check flag rather than
                // expect an exception.
                System.Windows.MessageBox.Show(string.Format("The Bolton Standards file {0} could not be found.  Please contact support for information on how to obtain this file.", _filename), "Bolton File Missing", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        static cephstd()
        {
            // Runs once before the first instance is built; the trailing backslashes let file
            // names be concatenated onto the folder, and the Std subfolder is used whenever it
            // exists.
            _pathname = System.IO.Path.Combine(App.ApplicationDirectory, @"BoltonStandards\");
            string subfolder = System.IO.Path.Combine(_pathname, @"Std\");
            if (Directory.Exists(subfolder))
                _pathname = subfolder;
        }
        
        /// <summary>
        /// Removes the Bolton grid from the canvas it was drawn on
        /// </summary>
        public void Remove()
        {
            // BoltonGrid is checked first, so TheCanvas, which is null before any Draw, is not
            // touched; the grid reference itself is kept.
            if (BoltonGrid != null && TheCanvas.Children.Contains(BoltonGrid))
                TheCanvas.Children.Remove(BoltonGrid);
        }

        public void ChangeColor(Brush theBrush)
        {
            // Affects only the polylines of the most recent Draw; a later Draw resets them to the
            // sex-based colour.
            foreach (Polyline line in polylines)
                line.Stroke = theBrush;
        }

        /// <summary>
        /// Draw Bolton Standards as Grid with Polylines
        /// </summary>
        /// <param name="theCanvas"></param>
        /// <param name="calibration"></param>
        /// <param name="boltonoffset"></param>
        /// <param name="boltonrotate"></param>
        /// <param name="boltonscale"></param>
        public void Draw(Canvas theCanvas, double calibration, Point boltonoffset, double boltonrotate, double boltonscale)
        {
            // Removing and clearing first makes repeated Draw calls replace the tracing instead of
            // stacking grids on the canvas.
            Remove();
            polylines.Clear();
            TheCanvas = theCanvas;

            BoltonGrid = new Grid();
            BoltonGrid.Name = "BoltonGrid";
            TheCanvas.Children.Add(BoltonGrid);

            Point CenterPoint = new Point(0, 0);

            // Children of a TransformGroup apply in order: scale and rotate about the grid origin
            // (0,0), then the offset shifts the result.
            TransformGroup group = new TransformGroup();
            group.Children.Add(new ScaleTransform(boltonscale, boltonscale, CenterPoint.X, CenterPoint.Y));
            group.Children.Add(new RotateTransform(boltonrotate, CenterPoint.X, CenterPoint.Y));
            group.Children.Add(new TranslateTransform(boltonoffset.X, boltonoffset.Y));

            BoltonGrid.RenderTransform = group;

            // Converts stored integer coordinates to canvas units; e.g. calibration 0.0846666…
            // gives ratio 1, and half that calibration doubles every point.
            double ratio = 0.08466666666666667 / calibration;

            // Returns after the empty grid is already on the canvas, so Remove still finds it
            // later.
            if (_pList == null)
                return;

            ptlist tmp = _pList;
            int i = 0;

            while (tmp != null)
            {

                Polyline nPolyline = new Polyline();
                nPolyline.StrokeLineJoin = PenLineJoin.Bevel;
                // Female standards are stroked hot pink; Male, Average and any other sex use
                // dodger blue.
                if (sex == Sex.Female)
                    nPolyline.Stroke = Brushes.HotPink;
                else
                    nPolyline.Stroke = Brushes.DodgerBlue;
                // Thickness is also divided by calibration, so line width follows the same
                // calibration as the points.
                nPolyline.StrokeThickness = App.strokethickness * App.structurecalibration / calibration;

                System.Windows.Media.PointCollection pcol = new PointCollection();
                for (int j = 0; j < tmp.numPts; j++)
                {
                    Point point = new Point();
                    point.X = tmp.pts[j].X * ratio;
                    point.Y = tmp.pts[j].Y * ratio;
                    pcol.Add(point);
                }
                nPolyline.Points = pcol;
                BoltonGrid.Children.Add(nPolyline);
                polylines.Add(nPolyline);
                tmp = tmp.next;
                i++;
            }
         
        }
    }

    /// <summary>
    /// Singly linked segment of a tracing: a point array, its count, and a link to the next
    /// segment.
    /// </summary>
    public class ptlist
    {
        private ushort _numPts;
        private Point[] _pts;
        protected ptlist _next;
        public ushort numPts
        {
            get { return _numPts; }
        }

        public Point[] pts
        {
            get { return _pts; }
        }

        public ptlist next
        {
            get { return _next; }
            set { _next = value; }
        }

        /// <summary>
        /// Prepends: the new node points at list, so list follows it.
        /// </summary>
        public ptlist(ushort npts, Point[] pts, ptlist list)
        {
            _numPts = npts;
            _pts = pts;
            _next = list;
        }

        /// <summary>
        /// Appends: the new node ends the chain, and list, if given, now points to it; passing null
        /// starts a new chain.
        /// </summary>
        public ptlist(ptlist list, ushort npts, Point[] pts)
        {
            _numPts = npts;
            _pts = pts;
            _next = null;
            if (list != null)
                list.next = this;
        }
    }

    /// <summary>
    /// Builds standard file base names from the four enum values; all members used are static.
    /// </summary>
    public class Util
    {
        public Util()
        {
        }

        public static string ReturnFileName(Race race, Sex sex, pView view, Age age)
        {
            // Codes join in race, sex, view, age order, e.g. African, Male, Frontal, Age3 gives
            // "AMF03"; unmapped race, sex or view add nothing.
            return ReturnRace(race) + ReturnSex(sex) + ReturnView(view) + ReturnAge(age);
        }

        private static string ReturnRace(Race race)
        {
            string result = "";

            switch (race)
            {
                case Race.African:
                    result = "A";
                    break;
                case Race.Caucasian:
                    result = "C";
                    break;
                default:
                    result = "";
                    break;
            }
            return result;
        }

        private static string ReturnView(pView view)
        {
            string result = "";
            switch (view)
            {
                case pView.Lateral:
                    result = "L";
                    break;
                case pView.Frontal:
                    result = "F";
                    break;
                default:
                    result = "";
                    break;
            }
            return result;
        }

        private static string ReturnSex(Sex sex)
        {
            string result = "";

            switch (sex)
            {
                case Sex.Average:
                    result = "A";
                    break;
                case Sex.Female:
                    result = "F";
                    break;
                case Sex.Male:
                    result = "M";
                    break;
                default:
                    break;
            }
            return result;
        }

        private static string ReturnAge(Age age)
        {
            string result = "";

            switch (age)
            {
                // Age1..Age18 give two-digit codes 01..18, and any other value falls back to 00,
                // so the age part is always two characters.
                case Age.Age1:
                    result = "01";
                    break;
                case Age.Age2:
                    result = "02";
                    break;
                case Age.Age3:
                    result = "03";
                    break;
                case Age.Age4:
                    result = "04";
                    break;
                case Age.Age5:
                    result = "05";
                    break;
                case Age.Age6:
                    result = "06";
                    break;
                case Age.Age7:
                    result = "07";
                    break;
                case Age.Age8:
                    result = "08";
                    break;
                case Age.Age9:
                    result = "09";
                    break;
                case Age.Age10:
                    result = "10";
                    break;
                case Age.Age11:
                    result = "11";
                    break;
                case Age.Age12:
                    result = "12";
                    break;
                case Age.Age13:
                    result = "13";
                    break;
                case Age.Age14:
                    result = "14";
                    break;
                case Age.Age15:
                    result = "15";
                    break;
                case Age.Age16:
                    result = "16";
                    break;
                case Age.Age17:
                    result = "17";
                    break;
                case Age.Age18:
                    result = "18";
                    break;
                default:
                    result = "00";
                    break;
            }
            return result;
        }

    }
}
