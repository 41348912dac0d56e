/*
 * Builds an editable WPF outline from a Structure XML fragment. The constructor reads the name,
 * type, landmarks and point data, creates a ManualPlane or a CatmullRomSpline, and adds orange
 * abbreviation labels and draggable ellipse markers. A static registry holds one scaled,
 * red-stroked clone for each name not yet in it. Later structures with that name copy their type,
 * fill, landmark dictionaries and shape from that clone instead of parsing them. After SetCanvas
 * places the visuals, marker drags and ChangeLandmark move, translate or rotate points, and each
 * change ends with ResetAllTextboxes and ResetAllMarkers. WriteXml writes the state back and
 * clears Dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MelsaFen
{
	public class Structure
	{
		/// <summary>
		/// The XML this instance was built from; Clone builds a new Structure from it rather than
		/// copying fields.
		/// </summary>
		private readonly string origxml;
		/// <summary>
		/// The drawn shape holding the points; assigned only in the XML constructor, either as a
		/// XAML copy of a registry entry's shape or as a new ManualPlane or CatmullRomSpline.
		/// </summary>
		private readonly StructureShapeBase _spline;
		/// <summary>
		/// Copied from a registry entry, or read from the Fill element only when the shape is
		/// fillable; WriteXml writes it as 1 or 0.
		/// </summary>
		private readonly bool Fill;
		/// <summary>
		/// Set by SetCanvas and cleared by RemoveCanvas; the marker mouse handlers read pointer
		/// positions relative to it.
		/// </summary>
		private Canvas thecanvas;
		private bool showAbbreviations;
		/// <summary>
		/// Stays null unless the phantom data has a point and some landmark uses PhantomPointIndex
		/// 0, so every use checks for null.
		/// </summary>
		private readonly Ellipse markerPhantomPoint;

		public string Name { set; get; }
		/// <summary>
		/// Holds points off the spline; a landmark with PointIndex -1 refers to one of them through
		/// PhantomPointIndex.
		/// </summary>
		private readonly PhantomPoint _phantompoint = new PhantomPoint();
		/// <summary>
		/// Abbreviation labels keyed by landmark name, one per plotted landmark.
		/// </summary>
		private readonly Dictionary<string, TextBlock> textblocks = new Dictionary<string, TextBlock>();
		/// <summary>
		/// Edit markers keyed by spline point index; the same index is stored in each marker's Tag
		/// so the handlers can find the point.
		/// </summary>
		private readonly Dictionary<int, Ellipse> markers = new Dictionary<int, Ellipse>();
		private bool showStructure = true;
		/// <summary>
		/// Process-wide registry of clones, re-sorted by Name after each XML construction; the
		/// constructor looks names up here before parsing landmarks.
		/// </summary>
		private static readonly List<Structure> AllStructures = new List<Structure>();
		public string StructureType { get; set; }
		public bool TraceNotCompleted { get; set; }
		/// <summary>
		/// Overwritten by the XML constructor; sizes and point scales use the ratio
		/// App.structurecalibration / Calibration.
		/// </summary>
		double Calibration = App.structurecalibration;

		public static Structure ByName(string name)
		{
			// Returns the first entry with that name, or null.
			return AllStructures.Where(s => s.Name == name).FirstOrDefault();
		}

		public static Structure[] ByStructureType(string type)
		{
			return AllStructures.Where(s => s.StructureType == type).ToArray();
		}

		public static IEnumerable<string> StructureNames
		{
			// A deferred query over the live list, so it reflects the registry when enumerated,
			// and adding a structure during enumeration makes the List enumerator throw.
			get { return AllStructures.Select(s => s.Name); }
		}

		public List<string> LandmarkNames
		{
			get { return Landmarks.Keys.ToList(); }
		}

		/// <summary>
		/// Plotted landmarks: PointIndex names a spline point, or is -1 with PhantomPointIndex
		/// naming a phantom point.
		/// </summary>
		public SerializableDictionary<string, Landmark> Landmarks = new SerializableDictionary<string, Landmark>();
		/// <summary>
		/// Maps a name to a spline point index; these get no label, but GetLandmarkPosition
		/// resolves them.
		/// </summary>
		public SerializableDictionary<string, int> LandmarksNonPlotted = new SerializableDictionary<string, int>();

		private bool visible = true;

		/// <summary>
		/// Returns a shallow copy, so callers can reorder or change the list without touching the
		/// registry.
		/// </summary>
		public static List<Structure> GetStructures
		{
			get { return AllStructures.ToList(); }
		}


		public bool Visible
		{
			get { return visible; }
			// Showing restores labels and markers only where their own flags allow it, while
			// hiding hides all of them; the phantom marker is not changed here.
			set
			{
				this.visible = value;
				if (visible)
				{
					this._spline.Visibility = Visibility.Visible;
					this._spline.InvalidateVisual();
					this._phantompoint.Visibility = Visibility.Visible;
					this._phantompoint.InvalidateVisual();

					foreach (var tb in textblocks)
					{
						if (showAbbreviations)
							tb.Value.Visibility = Visibility.Visible;
					}
					foreach (var tb in markers)
					{
						if (showMarkers)
							tb.Value.Visibility = Visibility.Visible;
					}
				}
				else
				{
					this._spline.Visibility = Visibility.Hidden;
					this._spline.InvalidateVisual();
					this._phantompoint.Visibility = Visibility.Hidden;
					this._phantompoint.InvalidateVisual();

					foreach (var tb in textblocks)
					{
						tb.Value.Visibility = Visibility.Hidden;
					}
					foreach (var tb in markers)
					{
						tb.Value.Visibility = Visibility.Hidden;
					}
				}

			}
		}


		/// <summary>
		/// Builds a fresh Structure from origxml and scales every spline and phantom point by
		/// App.structurecalibration / Calibration; with 1 and 0.5, a point (10, 20) becomes (20,
		/// 40). It also overwrites this instance's Calibration with the argument. The clone is
		/// marked TraceNotCompleted, so WriteXml skips it; it is also Dirty and stroked red.
		/// </summary>
		public Structure Clone(double calibration)
		{
			this.Calibration = calibration;
			Structure s = new Structure(this.origxml, this._spline.Stroke, this.Calibration, true);
			s.TraceNotCompleted = true;
			s.ShowAbbbreviations = Dorvolor.Client.SettingsWrapper.Default.MelsaFenSettings.DisplayAbbreviations;
			for (int ind = 0; ind < s._spline.GetPointCount(); ind++)
			{
				Point p = s._spline.GetPoint(ind);
				p.X = App.structurecalibration / Calibration * p.X;
				p.Y = App.structurecalibration / Calibration * p.Y;
				s._spline.ChangePoint(ind, p);
			}
			for (int ind = 0; ind < s._phantompoint.GetPointCount(); ind++)
			{
				Point p = s._phantompoint.GetPoint(ind);
				p.X = App.structurecalibration / Calibration * p.X;
				p.Y = App.structurecalibration / Calibration * p.Y;
				s._phantompoint.ChangePoint(ind, p);
			}
			s.ShowMarkers = this.ShowMarkers;
			s.EditModePoint = this.EditModePoint;
			s.Dirty = true;
			// EditModePoint also sets ShowMarkers, so after the two lines above the clone's
			// markers follow this.EditModePoint rather than this.ShowMarkers.
			s.Visible = this.Visible;
			s._spline.Stroke = Brushes.Red;
			s._phantompoint.Stroke = Brushes.Red;
			return s;
		}

		/// <summary>
		/// These pass through to the shape's own string serialization; WriteXml embeds the getters
		/// raw, and the constructor feeds element InnerXml to the setters.
		/// </summary>
		private string PointData
		{
			get => this._spline.SerializeObject();
			set => this._spline.DeserializeObject(value);
		}
		private string SplineStops
		{
			get => this._spline.SerializeSplineStopsObject();
			set => this._spline.DeserializeSplineStopsObject(value);
		}
		private string PhantomPointData
		{
			get => _phantompoint.SerializeObject();
			set => _phantompoint.DeserializeObject(value);
		}

		/// <summary>
		/// Chained by the XML constructor; used alone it leaves _spline null.
		/// </summary>
		public Structure() { }

		private bool showMarkers = false;
		public bool ShowMarkers
		{
			get
			{
				return showMarkers;
			}
			// Edge markers follow the flag alone, but the phantom marker is shown only when the
			// structure is also Visible.
			set
			{
				this.showMarkers = value;
				foreach (var item in markers)
				{
					if (showMarkers)
						item.Value.Visibility = Visibility.Visible;
					else
						item.Value.Visibility = Visibility.Hidden;
				}
				if (markerPhantomPoint != null)
					if (showMarkers && this.Visible)
						markerPhantomPoint.Visibility = Visibility.Visible;
					else
						markerPhantomPoint.Visibility = Visibility.Hidden;
			}
		}

		public bool ShowStructure
		{
			get
			{
				return showStructure;
			}
			// Affects only the shape; labels and markers keep their visibility.
			set
			{
				this.showStructure = value;
				if (showStructure && this.Visible)
					this._spline.Visibility = Visibility.Visible;
				else
					this._spline.Visibility = Visibility.Hidden;
			}
		}

		bool editModePoint = false;

		public bool EditModePoint
		{
			get
			{
				return editModePoint;
			}
			// Entering or leaving point editing also shows or hides the markers, since they are
			// the drag handles.
			set
			{
				editModePoint = value;

				this.ShowMarkers = editModePoint;
			}
		}

		/// <summary>
		/// Set by edits, ChangeLandmark and Clone; cleared only by a completed WriteXml.
		/// </summary>
		public bool Dirty { get; set; }

		/// <summary>
		/// Writes a Structure element with Name, Fill, the three raw data blocks, the serialized
		/// landmarks, and the non-plotted landmarks as Name/PointIndex pairs. Nothing is written
		/// while TraceNotCompleted is set, which Clone sets, so registry clones are never saved.
		/// Raw writes insert the serialized strings unescaped, so they must already be well-formed
		/// XML. No StructureType element is written.
		/// </summary>
		public void WriteXml(XmlWriter xmlwriter)
		{
			if (TraceNotCompleted)
				return;
			xmlwriter.WriteStartElement("Structure");
			xmlwriter.WriteElementString("Name", this.Name);
			if (Fill)
				xmlwriter.WriteElementString("Fill", "1");
			else
				xmlwriter.WriteElementString("Fill", "0");
			xmlwriter.WriteStartElement("PointData");
			xmlwriter.WriteRaw(this.PointData);
			xmlwriter.WriteEndElement(); // PointData
			xmlwriter.WriteStartElement("SplineStops");
			xmlwriter.WriteRaw(this.SplineStops);
			xmlwriter.WriteEndElement(); // SplineStops
			xmlwriter.WriteStartElement("PhantomPointData");
			xmlwriter.WriteRaw(PhantomPointData);
			xmlwriter.WriteEndElement(); // PhantomPointData
			xmlwriter.WriteStartElement("Landmarks");
			foreach (KeyValuePair<string, Landmark> keys in Landmarks)
			{
				xmlwriter.WriteRaw(keys.Value.SerializeObject());
			}
			xmlwriter.WriteEndElement(); // Landmarks
			xmlwriter.WriteStartElement("LandmarksNonPlotted");
			foreach (KeyValuePair<string, int> keys in LandmarksNonPlotted)
			{
				xmlwriter.WriteStartElement("LandmarkNonPlotted");
				xmlwriter.WriteElementString("Name", keys.Key);
				xmlwriter.WriteElementString("PointIndex", keys.Value.ToString());
				xmlwriter.WriteEndElement();
			}
			xmlwriter.WriteEndElement(); // LandmarksNonPlotted
			xmlwriter.WriteEndElement(); // Structure
			// An early return for TraceNotCompleted leaves Dirty unchanged.
			Dirty = false;
		}

		/// <summary>
		/// Plotted landmarks are checked first, so a name present in both dictionaries resolves
		/// through Landmarks; an empty or unknown name gives (0, 0).
		/// </summary>
		public Point GetLandmarkPosition(String name)
		{
			if (name == "")
				return new Point(0, 0);
			if (Landmarks.ContainsKey(name))
			{
				Landmark theLandmark = Landmarks[name];
				int LPindex = theLandmark.PointIndex;
				Point newpoint;
				if (LPindex == -1)
					newpoint = _phantompoint.GetPoint(theLandmark.PhantomPointIndex);
				else
					newpoint = _spline.GetPoint(LPindex);

				return newpoint;
			}
			else if (LandmarksNonPlotted.ContainsKey(name))
			{
				int LPindex = LandmarksNonPlotted[name];
				return _spline.GetPoint(LPindex);
			}
			return new Point(0, 0);
		}

		/// <summary>
		/// Moves the structure so the named landmark follows newpoint. DrawMethod Move translates
		/// the points, or rotates them when ForceRotate is set; DrawMethod Rotate, or ForceRotate
		/// with any other method, rotates about a lock point. Any other DrawMethod without
		/// ForceRotate changes nothing.
		/// </summary>
		public void ChangeLandmark(String name, Point newpoint, bool ForceRotate)
		{
			if (name == "")
				return;
			// Set before any branch, so it is true even after the early returns below.
			this.Dirty = true;
			Landmark theLandmark = Landmarks[name];
			int LPindex = theLandmark.PointIndex;
			if (theLandmark.DrawMethod == "Move" && !ForceRotate)
			{
				if (LPindex == -1)
				{
					// Every spline point shifts by the phantom point's displacement; a phantom
					// point at (10, 10) dragged to (15, 12) moves each point by (5, 2), and the
					// phantom point itself is set afterwards.
					Vector transvector = newpoint - _phantompoint.GetPoint(theLandmark.PhantomPointIndex);
					for (int ind = 0; ind < _spline.GetPointCount(); ind++)
					{
						Point orignialpoint = _spline.GetPoint(ind);
						orignialpoint += transvector;
						_spline.ChangePoint(ind, orignialpoint);
					}
					_phantompoint.ChangePoint(theLandmark.PhantomPointIndex, newpoint);
					ResetAllTextboxes();
					ResetAllMarkers();
					return;
				}
				else
				{
					// Lock points stay where they are while every other point shifts by the
					// landmark's displacement.
					Vector transvector = newpoint - _spline.GetPoint(LPindex);
					for (int ind = 0; ind < _spline.GetPointCount(); ind++)
					{
						if (!(theLandmark.LockPoints.Exists(lp => lp == ind)))
						{
							Point orignialpoint = _spline.GetPoint(ind);
							orignialpoint += transvector;
							_spline.ChangePoint(ind, orignialpoint);
						}
					}
					// Places the landmark exactly, which matters when its own index is in
					// LockPoints and the loop skipped it.
					_spline.ChangePoint(LPindex, newpoint);
					ResetAllTextboxes();
					ResetAllMarkers();
					return;
				}
			}
			else if (theLandmark.DrawMethod == "Move" && ForceRotate)
			{ //Move the entire object but keep it centered at the lock points
				if (LPindex == -1)
				{
					Vector vector = newpoint - _phantompoint.GetPoint(theLandmark.PhantomPointIndex);
					// Drags within 20 units of the phantom point, which is also the rotation
					// center here, are ignored.
					if (vector.Length < 20) return;
					// The last lock point, or 0 when there are none, is passed to TransformMe
					// along with the rotation.
					int restOnPoint;
					if (theLandmark.LockPoints.Count > 0)
						restOnPoint = theLandmark.LockPoints[theLandmark.LockPoints.Count - 1];
					else
						restOnPoint = 0;
					Point centerpoint = _phantompoint.GetPoint(theLandmark.PhantomPointIndex);
					// Spline point 1 is the reference whose direction from the center is compared
					// with the pointer's direction.
					Vector vectorFromCenter = _spline.GetPoint(1) - centerpoint;
					Vector vectorFromCenter2 = newpoint - centerpoint;

					// Acos gives a direction of 0 to π, which is negated when the point lies above
					// the center (smaller Y), giving a signed angle. For a reference vector (10,
					// 0) and a new vector (0, 10) the angles are 0 and π/2, so the rotation is 90
					// degrees.
					double angleNormalize;
					if (vectorFromCenter.Y == 0 && vectorFromCenter.X == 0)
						angleNormalize = 0;
					else
						angleNormalize = Math.Acos(vectorFromCenter.X / vectorFromCenter.Length);
					if (_spline.GetPoint(1).Y < centerpoint.Y)
						angleNormalize = angleNormalize * -1;
					var angleNormalize2 = Math.Acos(vectorFromCenter2.X / vectorFromCenter2.Length);
					if (newpoint.Y < centerpoint.Y)
						angleNormalize2 = angleNormalize2 * -1;
					double angle = (angleNormalize2 - angleNormalize) * 180 / Math.PI;
					// A zero-length vector gives 0 / 0 inside Acos, so the angle is NaN and
					// nothing rotates.
					if (double.IsNaN(angle)) return;
					_spline.TransformMe(restOnPoint, new RotateTransform(angle, centerpoint.X, centerpoint.Y));
					ResetAllTextboxes();
					ResetAllMarkers();
					return;
				}
				else
				{
					// Index 1 is swapped for index 3 as the point measured against the pointer.
					if (LPindex == 1)
						LPindex = 3;
					Vector theChangeVector = newpoint - _spline.GetPoint(LPindex);
					int restOnPoint;
					if (theLandmark.LockPoints.Count > 0)
						restOnPoint = theLandmark.LockPoints[theLandmark.LockPoints.Count - 1];
					else
						restOnPoint = 0;
					// The rest point is both the rotation center and the index passed to
					// TransformMe.
					Point centerpoint = _spline.GetPoint(restOnPoint);
					Vector vectorFromCenter = _spline.GetPoint(LPindex) - centerpoint;
					Vector vectorFromCenter2 = newpoint - centerpoint;

					double angleNormalize;
					if (vectorFromCenter.Y == 0 && vectorFromCenter.X == 0)
						angleNormalize = 0;
					else
						angleNormalize = Math.Acos(vectorFromCenter.X / vectorFromCenter.Length);
					if (_spline.GetPoint(LPindex).Y < centerpoint.Y)
						angleNormalize = angleNormalize * -1;
					var angleNormalize2 = Math.Acos(vectorFromCenter2.X / vectorFromCenter2.Length);
					if (newpoint.Y < centerpoint.Y)
						angleNormalize2 = angleNormalize2 * -1;
					double angle = (angleNormalize2 - angleNormalize) * 180 / Math.PI;
					if (double.IsNaN(angle)) return;
					_spline.TransformMe(restOnPoint, new RotateTransform(angle, centerpoint.X, centerpoint.Y));
					ResetAllTextboxes();
					ResetAllMarkers();
					return;
				}
			}
			else if (theLandmark.DrawMethod == "Rotate" || ForceRotate)
			{
				{
					if (LPindex != -1)
					{
						Vector theChangeVector = newpoint - _spline.GetPoint(LPindex);
						Point centerpoint;
						// Without lock points the center is the landmark itself, so
						// vectorFromCenter is zero, its angle is taken as 0, and the rotation
						// equals the pointer's direction from the landmark.
						if (theLandmark.LockPoints.Count > 0)
							centerpoint = _spline.GetPoint(theLandmark.LockPoints[theLandmark.LockPoints.Count - 1]);
						else
							centerpoint = _spline.GetPoint(theLandmark.PointIndex);
						Vector vectorFromCenter = _spline.GetPoint(LPindex) - centerpoint;
						Vector vectorFromCenter2 = newpoint - centerpoint;

						double angleNormalize;
						if (vectorFromCenter.Y == 0 && vectorFromCenter.X == 0)
							angleNormalize = 0;
						else
							angleNormalize = Math.Acos(vectorFromCenter.X / vectorFromCenter.Length);
						if (_spline.GetPoint(LPindex).Y < centerpoint.Y)
							angleNormalize = angleNormalize * -1;
						var angleNormalize2 = Math.Acos(vectorFromCenter2.X / vectorFromCenter2.Length);
						if (newpoint.Y < centerpoint.Y)
							angleNormalize2 = angleNormalize2 * -1;
						double angle = (angleNormalize2 - angleNormalize) * 180 / Math.PI;
						if (double.IsNaN(angle)) return;
						// The same point used as the center is passed to TransformMe.
						_spline.TransformMe(theLandmark.LockPoints.Count > 0 ? theLandmark.LockPoints[theLandmark.LockPoints.Count - 1] : theLandmark.PointIndex, new RotateTransform(angle, centerpoint.X, centerpoint.Y));
						ResetAllTextboxes();
						ResetAllMarkers();
					}
				}
			}
		}


		/// <summary>
		/// If the registry already holds the name, type, fill and both landmark dictionaries come
		/// from that entry, the dictionaries as the same instances, and its shape is copied through
		/// XAML. Otherwise they are parsed here and, unless isClone is set, a clone is registered.
		/// Point data is then read from the XML in both cases, and labels and markers are built and
		/// positioned.
		/// </summary>
		public Structure(String xml, Brush theBrush, double calibration, bool isClone = false)
			: this()
		{
			Calibration = calibration;
			this.EditModePoint = false;
			origxml = xml;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(origxml);
			var n = doc.SelectSingleNode("Structure/Name");
			if (n != null)
			{
				String name = n.InnerXml;
				Structure existStr = Structure.ByName(name);
				if (existStr != null)
				{
					Name = name;
					EditModePoint = existStr.editModePoint;
					StructureType = existStr.StructureType;
					this.Fill = existStr.Fill;
					this.Landmarks = existStr.Landmarks;
					this.LandmarksNonPlotted = existStr.LandmarksNonPlotted;
					// Saving to XAML and parsing it back gives a separate shape object, so this
					// instance and the registry entry keep separate points.
					this._spline = (StructureShapeBase)XamlReader.Parse(XamlWriter.Save(existStr._spline));
					// With strokethickness 2, structurecalibration 1 and Calibration 2, the
					// thickness is 1.
					_spline.StrokeThickness = App.strokethickness * App.structurecalibration / Calibration;
				}
				if (existStr == null)
				{
					var stNode = doc.SelectSingleNode("Structure/StructureType");
					StructureType = (stNode != null) ? stNode.InnerXml : (Structure.ByName(Name) != null) ? Structure.ByName(Name).StructureType : null;
					var landmarkwalker = doc.CreateNavigator();
					// //Landmark matches at any depth in the fragment; a repeated name keeps the
					// last one read.
					XPathNodeIterator landmarkiterator = landmarkwalker.Select("//Landmark");
					while (landmarkiterator.MoveNext())
					{
						Landmark LP = new Landmark();
						LP.DeserializeObject(landmarkiterator.Current.OuterXml);
						Landmarks[LP.Name] = LP;
					}
					XPathNodeIterator LPNiterator = landmarkwalker.Select("//LandmarkNonPlotted");
					while (LPNiterator.MoveNext())
					{
						var name1 = LPNiterator.Current.SelectSingleNode("Name").InnerXml;
						// Convert.ToInt32 throws if PointIndex is not an integer.
						var val1 = Convert.ToInt32(LPNiterator.Current.SelectSingleNode("PointIndex").InnerXml);
						LandmarksNonPlotted[name1] = val1;
					}

					// Only the type "Occlusal Plane" gets a ManualPlane; every other type,
					// including null, gets a CatmullRomSpline.
					if (StructureType == "Occlusal Plane")
						this._spline = new ManualPlane();
					else
						this._spline = new CatmullRomSpline();
					_spline.StrokeThickness = App.strokethickness * App.structurecalibration / Calibration;

					// Fill stays false unless the shape is fillable and the Fill element is 1.
					if (_spline is StructureFillableShapeBase)
					{
						n = doc.SelectSingleNode("Structure/Fill");
						if (n != null)
							if (Convert.ToInt16(n.InnerXml) == 1)
								Fill = true;
						((StructureFillableShapeBase)_spline).FillSpline = Fill;
					}
					Name = name;
					// The clone is built from origxml here, before this instance loads its points;
					// its own isClone is true, so it does not register again.
					if (!isClone)
						AllStructures.Add(Clone(calibration));
				}
				// Registers the name as a synonym whenever it differs from the type.
				if (Name != StructureType)
					StructureList.AddSynonym(Name, StructureType);
			}
			// Runs in both paths, so for a registry copy the XML's point data is applied on top of
			// the shape copied from the entry.
			n = doc.SelectSingleNode("Structure/PointData");
			if (n != null)
				PointData = n.InnerXml;
			n = doc.SelectSingleNode("Structure/SplineStops");
			if (n != null)
				SplineStops = n.InnerXml;
			n = doc.SelectSingleNode("Structure/PhantomPointData");
			if (n != null)
				PhantomPointData = n.InnerXml;
			_spline.Stroke = theBrush;
			_phantompoint.Stroke = theBrush;
			foreach (KeyValuePair<String, Landmark> keyval in Landmarks)
			{
				// Label font is 24 scaled by App.structurecalibration / Calibration, so 12 when
				// that ratio is 1/2.
				this.textblocks.Add(keyval.Value.Name, new TextBlock()
				{
					Text = keyval.Value.Abbr,
					FontSize = 24 * App.structurecalibration / Calibration,
					FontWeight = FontWeights.Medium,
					Foreground = Brushes.Orange
				});
			}

			// The first and last points get no marker, and a later point equal to point 1 is
			// skipped; with 6 points where point 4 equals point 1, markers exist for 1, 2 and 3.
			for (int tmpCount = 1; tmpCount < _spline.GetPointCount() - 1; tmpCount++)
			{
				if (tmpCount != 1 && _spline.GetPoint(1) == _spline.GetPoint(tmpCount))
					continue;
				Ellipse marker = new Ellipse();
				marker.Tag = tmpCount;
				Landmark landmark = IsPointLandmark(tmpCount);
				if (landmark != null)
				{
					marker.Fill = App.MarkerFill;
					marker.Stroke = App.MarkerStrokeLandmark;
					marker.ToolTip = landmark.Name;
				}
				else
				{
					marker.Fill = App.MarkerFill;
					marker.Stroke = App.MarkerStroke;
				}
				marker.Width = App.markersize * App.structurecalibration / Calibration;
				marker.Height = App.markersize * App.structurecalibration / Calibration;
				marker.StrokeThickness = App.strokethickness * App.structurecalibration / Calibration;
				marker.HorizontalAlignment = HorizontalAlignment.Center;
				marker.VerticalAlignment = VerticalAlignment.Center;
				marker.Visibility = showMarkers ? Visibility.Visible : Visibility.Hidden;
				marker.MouseLeftButtonDown += Marker_MouseLeftButtonDown;
				marker.MouseLeftButtonUp += Marker_MouseLeftButtonUp;
				marker.MouseMove += Marker_MouseMove;

				marker.Tag = tmpCount;
				this.markers.Add(tmpCount, marker);
			}
			// Only phantom point 0 can get a marker; its Tag of -1 lets the shared highlight code
			// treat it as a landmark.
			if (this._phantompoint.GetPointCount() > 0)
			{
				var landmark = GetPhantomLandmark(0);
				if (landmark != null)
				{
					Ellipse q = new Ellipse();
					q.Tag = -1;
					q.Width = App.markersize * App.structurecalibration / Calibration;
					q.Height = App.markersize * App.structurecalibration / Calibration;
					q.Fill = App.MarkerFill;
					q.Stroke = App.MarkerStrokeLandmark;
					q.StrokeThickness = App.strokethickness * App.structurecalibration / Calibration;
					q.ToolTip = landmark.Name;
					if (showMarkers)
						q.Visibility = Visibility.Visible;
					else
						q.Visibility = Visibility.Hidden;
					q.MouseLeftButtonDown += new MouseButtonEventHandler(this.MarkerPhantomPoint_MouseLeftButtonDown);
					q.MouseLeftButtonUp += new MouseButtonEventHandler(this.MarkerPhantomPoint_MouseLeftButtonUp);
					q.MouseMove += new MouseEventHandler(this.MarkerPhantomPoint_MouseMove);
					this.markerPhantomPoint = q;
				}
			}
			// Keeps the registry in culture-sensitive Name order, so StructureNames and
			// GetStructures list it alphabetically.
			AllStructures.Sort((structure1, structure2) => structure1.Name.CompareTo(structure2.Name));
			ResetAllTextboxes();
			ResetAllMarkers();
		}



		/// <summary>
		/// Matches on PhantomPointIndex alone, without checking PointIndex; returns null when
		/// nothing matches.
		/// </summary>
		Landmark GetPhantomLandmark(int phantomPointIndex)
		{
			foreach (KeyValuePair<String, Landmark> keyval in Landmarks)
			{
				if (keyval.Value.PhantomPointIndex == phantomPointIndex)
				{
					return keyval.Value;
				}
			}
			return null;
		}

		public void ChangeColor(Brush theBrush)
		{
			this._spline.Stroke = theBrush;
			_phantompoint.Stroke = theBrush;
		}


		/// <summary>
		/// Moves phantom point 0 straight to the pointer on every move while a drag is active.
		/// </summary>
		private void MarkerPhantomPoint_MouseMove(object sender, MouseEventArgs e)
		{
			if (EditModePoint && editModePoint_MovingPoint)
			{
				Dirty = true;
				Point marker = e.MouseDevice.GetPosition(thecanvas); ;
				_phantompoint.ChangePoint(0, marker);
				ResetAllTextboxes();
				ResetAllMarkers();
			}
		}

		private void Marker_MouseMove(object sender, MouseEventArgs e)
		{
			if (EditModePoint && editModePoint_MovingPoint)
			{
				Dirty = true;
				Point marker = new Point();
				// A TVL landmark keeps its X and a THL1 landmark keeps its Y, so those drags run
				// only vertically or only horizontally; other points follow the pointer fully.
				marker.X = tvlPointMoving ? _spline.GetPoint(editModePoint_pointIndex).X : e.MouseDevice.GetPosition(thecanvas).X;
				marker.Y = thlPointMoving ? _spline.GetPoint(editModePoint_pointIndex).Y : e.MouseDevice.GetPosition(thecanvas).Y;
				_spline.ChangePoint(editModePoint_pointIndex, marker);
				ResetAllTextboxes();
				ResetAllMarkers();
			}
		}

		/// <summary>
		/// Set by IsPointLandmark and read by Marker_MouseMove to lock one axis.
		/// </summary>
		private bool tvlPointMoving;
		private bool thlPointMoving;


		/// <summary>
		/// Ends the drag and releases the mouse capture taken on button down.
		/// </summary>
		private void MarkerPhantomPoint_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (EditModePoint && editModePoint_MovingPoint)
			{
				editModePoint_MovingPoint = false;
				Mouse.Capture(null);
			}
		}

		private void Marker_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (EditModePoint && editModePoint_MovingPoint)
			{
				editModePoint_MovingPoint = false;
				Mouse.Capture(null);
				// Clears the axis locks so the next drag starts without them.
				tvlPointMoving = thlPointMoving = false;
			}
		}

		/// <summary>
		/// Restores normal colors on every marker, inverts the pressed one, and captures the mouse
		/// so moves keep arriving when the pointer leaves the small ellipse. It leaves
		/// editModePoint_pointIndex alone, because the phantom move handler always changes phantom
		/// point 0.
		/// </summary>
		private void MarkerPhantomPoint_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (EditModePoint)
			{
				foreach (var marker in markers)
				{
					var landmark = IsPointLandmark((int)marker.Value.Tag);
					if (landmark != null)
					{
						marker.Value.Fill = App.MarkerFill;
						marker.Value.Stroke = App.MarkerStrokeLandmark;
					}
					else
					{
						marker.Value.Fill = App.MarkerFill;
						marker.Value.Stroke = App.MarkerStroke;
					}
				}

				if (markerPhantomPoint != null)
				{
					markerPhantomPoint.Fill = App.MarkerFill;
					markerPhantomPoint.Stroke = App.MarkerStrokeLandmark;
				}
				Ellipse marker2 = (Ellipse)sender;
				if (IsPointLandmark((int)marker2.Tag) != null || (int)marker2.Tag == -1)
				{
					marker2.Fill = App.MarkerStrokeLandmark;
					marker2.Stroke = App.MarkerFill;
				}
				else
				{
					marker2.Fill = App.MarkerStroke;
					marker2.Stroke = App.MarkerFill;
				}
				Mouse.Capture(marker2);
				editModePoint_MovingPoint = true;
			}
		}

		private void Marker_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (EditModePoint)
			{
				foreach (var marker in markers)
				{
					var landmark = IsPointLandmark((int)marker.Value.Tag);
					if (landmark != null)
					{
						marker.Value.Fill = App.MarkerFill;
						marker.Value.Stroke = App.MarkerStrokeLandmark;
					}
					else
					{
						marker.Value.Fill = App.MarkerFill;
						marker.Value.Stroke = App.MarkerStroke;
					}
				}

				if (markerPhantomPoint != null)
				{
					markerPhantomPoint.Fill = App.MarkerFill;
					markerPhantomPoint.Stroke = App.MarkerStrokeLandmark;
				}
				Ellipse marker2 = (Ellipse)sender;
				tvlPointMoving = thlPointMoving = false;
				if (IsPointLandmark((int)marker2.Tag) != null || (int)marker2.Tag == -1)
				{
					marker2.Fill = App.MarkerStrokeLandmark;
					marker2.Stroke = App.MarkerFill;
				}
				else
				{
					marker2.Fill = App.MarkerStroke;
					marker2.Stroke = App.MarkerFill;
				}
				Mouse.Capture(marker2);
				editModePoint_MovingPoint = true;
				// Marker_MouseMove uses this index for the point to change until the next press.
				editModePoint_pointIndex = (int)marker2.Tag;
			}
		}

		/// <summary>
		/// The active-drag flag below is shared by spline and phantom markers.
		/// </summary>
		int editModePoint_pointIndex;
		bool editModePoint_MovingPoint;

		/// <summary>
		/// Adds the shape, phantom shape, labels and markers, skipping any already on the canvas,
		/// so repeated calls add nothing twice; a null canvas only clears the stored reference.
		/// </summary>
		public void SetCanvas(Canvas ourCanvas)
		{
			this.thecanvas = ourCanvas;
			if (thecanvas == null)
				return;

			if (!ourCanvas.Children.Contains(this._spline))
				ourCanvas.Children.Add(this._spline);
			if (!ourCanvas.Children.Contains(this._phantompoint))
				ourCanvas.Children.Add(this._phantompoint);
			foreach (var tb in textblocks)
			{
				if (!ourCanvas.Children.Contains(tb.Value))
					ourCanvas.Children.Add(tb.Value);
			}
			foreach (var m in markers)
			{
				if (!ourCanvas.Children.Contains(m.Value))
					thecanvas.Children.Add(m.Value);
			}
			if (markerPhantomPoint != null)
				if (!ourCanvas.Children.Contains(markerPhantomPoint))
					ourCanvas.Children.Add(markerPhantomPoint);

		}
		/// <summary>
		/// Clears the stored canvas whichever canvas is passed, then removes each visual that the
		/// given canvas contains.
		/// </summary>
		public void RemoveCanvas(Canvas ourCanvas)
		{
			this.thecanvas = null;
			if (ourCanvas == null)
				return;

			if (ourCanvas.Children.Contains(this._spline))
				ourCanvas.Children.Remove(this._spline);
			if (ourCanvas.Children.Contains(this._phantompoint))
				ourCanvas.Children.Remove(this._phantompoint);
			foreach (var tb in textblocks)
			{
				if (ourCanvas.Children.Contains(tb.Value))
					ourCanvas.Children.Remove(tb.Value);
			}
			foreach (var m in markers)
			{
				if (ourCanvas.Children.Contains(m.Value))
					ourCanvas.Children.Remove(m.Value);
			}
			if (markerPhantomPoint != null)
				if (ourCanvas.Children.Contains(markerPhantomPoint))
					ourCanvas.Children.Remove(markerPhantomPoint);
		}

		/// <summary>
		/// Sets each label's visibility directly without checking Visible; Visible later uses the
		/// stored flag when showing.
		/// </summary>
		public bool ShowAbbbreviations
		{
			get => this.showAbbreviations;
			set
			{
				foreach (KeyValuePair<String, Landmark> keyval in this.Landmarks)
					this.textblocks[keyval.Key].Visibility = (value ? Visibility.Visible : Visibility.Hidden);
				showAbbreviations = value;
			}
		}

		/// <summary>
		/// Returns the first landmark at this spline index whose name does not start with
		/// "CONNECTOR:", compared case-insensitively. As a side effect, returning a
		/// TVL1/TVL21 entry sets tvlPointMoving and a THL1 entry sets thlPointMoving.
		/// Marker_MouseLeftButtonDown clears them before looking up the pressed point, and
		/// Marker_MouseLeftButtonUp clears them.
		/// </summary>
		private Landmark IsPointLandmark(int index)
		{
			foreach (KeyValuePair<String, Landmark> keyval in Landmarks)
				if (keyval.Value.PointIndex == index && !keyval.Value.Name.ToUpper().StartsWith("CONNECTOR:"))
				{
					if (keyval.Key == "TVL1" || keyval.Key == "TVL21")
						tvlPointMoving = true;
					if (keyval.Key == "THL1")
						thlPointMoving = true;
					return keyval.Value;
				}
			return null;
		}
		/// <summary>
		/// Places each label's top-left corner at its landmark position through a render transform,
		/// so a name that does not resolve puts its label at (0, 0).
		/// </summary>
		private void ResetAllTextboxes()
		{
			foreach (KeyValuePair<string, TextBlock> keyval in textblocks)
			{
				Point thepoint = GetLandmarkPosition(keyval.Key);

				keyval.Value.RenderTransform = new TranslateTransform(thepoint.X, thepoint.Y);
			}
		}
		/// <summary>
		/// Centers each marker on its point by subtracting half its size; a 10-unit marker at (100,
		/// 50) is translated to (95, 45).
		/// </summary>
		private void ResetAllMarkers()
		{
			foreach (var m in markers)
			{
				m.Value.RenderTransform = new TranslateTransform(
					_spline.GetPoint(m.Key).X - m.Value.Width / 2,
					_spline.GetPoint(m.Key).Y - m.Value.Height / 2);
			}
			if (markerPhantomPoint != null)
			{
				markerPhantomPoint.RenderTransform = new TranslateTransform(
					_phantompoint.GetPoint(0).X - markerPhantomPoint.Width / 2,
					_phantompoint.GetPoint(0).Y - markerPhantomPoint.Height / 2);
			}
		}

		/// <summary>
		/// Any exception from the shape yields (0, 0) instead of propagating.
		/// </summary>
		public Point GetPoint(int index)
		{
			try
			{
				return _spline.GetPoint(index);
			}
			catch (Exception)
			{
				return new Point(0, 0);
			}
		}

		/// <summary>
		/// Applies to every spline marker and also to the phantom marker when it exists.
		/// </summary>
		public void SetToolTipEnabled(bool enabled)
		{
			foreach (var m in markers)
			{
				m.Value.SetValue(ToolTipService.IsEnabledProperty, enabled);
			}
			if (markerPhantomPoint != null)
				markerPhantomPoint.SetValue(ToolTipService.IsEnabledProperty, enabled);
		}
	}
}
