/*
 * A tracing panel that loads a Trace, shows its lateral ceph, lateral facial image or no image on
 * TheCanvas, and leads the user through a structure one landmark at a time, moving the system
 * cursor to where each next point is expected. The constructor binds ribbon commands to handlers.
 * These switch between several mouse modes: landmark tracing, two-click calibration, lateral
 * facial calibration, and dragging the lateral facial image or the Bolton grid. Each mode attaches
 * its own canvas handlers when it starts and detaches them when it ends. Load has to run before
 * any other member, because nearly every method reads the trace it creates. Image effects are
 * rebuilt from OrigImage with LEADTOOLS commands on every change, and state changes reach the host
 * through plain events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DevComponents.WpfDock;
using Dorvolor.Client;
using Leadtools;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Leadtools.ImageProcessing.Core;
using Leadtools.ImageProcessing.Effects;
using Leadtools.Windows.Media;
using OurDataAccess;
using Color = System.Windows.Media.Color;

namespace MelsaFen
{
	/// <summary>
	/// Interaction logic for DockWindowTrace.xaml
	/// </summary>
	public partial class DockWindowTrace : DockWindow
	{
		#region Interop Functions

		/// <summary>
		/// Win32 call that moves the system cursor to absolute screen coordinates in pixels. It
		/// jumps the pointer to the expected landmark and puts it back after a tracing pause.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int SetCursorPos(int x, int y);
	

		#endregion

		#region Dependency Properties

		/// <summary>
		/// Brightness offset passed to ContrastBrightnessIntensityCommand in RunAdjustment. The
		/// default of 0 leaves the image unchanged. As a dependency property it can be bound or set
		/// from outside, but RunAllImageCommands has to run before a new value shows.
		/// </summary>
		public static readonly DependencyProperty AdjustmentBrightnessProperty = DependencyProperty.Register("AdjustmentBrightness", typeof(int), typeof(DockWindowTrace), new FrameworkPropertyMetadata(0));
		public int AdjustmentBrightness
		{
			get { return (int)GetValue(AdjustmentBrightnessProperty); }
			set { SetValue(AdjustmentBrightnessProperty, value); }
		}

		/// <summary>
		/// Contrast offset passed as the first argument of ContrastBrightnessIntensityCommand; the
		/// default of 0 is the value EffectResetCommandExecute restores.
		/// </summary>
		public static readonly DependencyProperty AdjustmentContrastProperty = DependencyProperty.Register("AdjustmentContrast", typeof(int), typeof(DockWindowTrace), new FrameworkPropertyMetadata(0));
		public int AdjustmentContrast
		{
			get { return (int)GetValue(AdjustmentContrastProperty); }
			set { SetValue(AdjustmentContrastProperty, value); }
		}

		/// <summary>
		/// Hue shift passed to ChangeHueCommand; the default of 0 is restored on reset.
		/// </summary>
		public static readonly DependencyProperty AdjustmentHueProperty = DependencyProperty.Register("AdjustmentHue", typeof(int), typeof(DockWindowTrace), new FrameworkPropertyMetadata(0));
		public int AdjustmentHue
		{
			get { return (int)GetValue(AdjustmentHueProperty); }
			set { SetValue(AdjustmentHueProperty, value); }
		}

		/// <summary>
		/// Saturation change passed to ChangeSaturationCommand; the default of 0 is restored on
		/// reset.
		/// </summary>
		public static readonly DependencyProperty AdjustmentSaturationProperty = DependencyProperty.Register("AdjustmentSaturation", typeof(int), typeof(DockWindowTrace), new FrameworkPropertyMetadata(0));
		public int AdjustmentSaturation
		{
			get { return (int)GetValue(AdjustmentSaturationProperty); }
			set { SetValue(AdjustmentSaturationProperty, value); }
		}

		/// <summary>
		/// Gamma value passed to GammaCorrectCommand. Its default is 100, not 0, and
		/// EffectResetCommandExecute resets it to the same 100, so a reset matches a freshly opened
		/// window.
		/// </summary>
		public static readonly DependencyProperty AdjustmentGammaProperty = DependencyProperty.Register("AdjustmentGamma", typeof(int), typeof(DockWindowTrace), new FrameworkPropertyMetadata(100));
		public int AdjustmentGamma
		{
			get { return (int)GetValue(AdjustmentGammaProperty); }
			set { SetValue(AdjustmentGammaProperty, value); }
		}
		#endregion

		#region Variable Declarations

		/// <summary>
		/// The model for the loaded tracing. Load creates it, and almost every other member reads
		/// it, so Load must run first.
		/// </summary>
		public Trace trace;
		private Point mouseOffset;
		/// <summary>
		/// Index into the current structure's LandmarkNames for the point being placed. A value of
		/// -1 means none has been started yet; NextLandmark's increment turns it into 0.
		/// </summary>
		private int currentlandmark;
		/// <summary>
		/// Key into trace.Structures for the structure being traced. An empty string means none,
		/// and in that case StartTrace does not call NextLandmark.
		/// </summary>
		private string _currentStructure = "";
		/// <summary>
		/// The structure traced before the current one. NextLandmark may use one of its landmarks
		/// as the reference for placing the cursor on a new structure's first landmark.
		/// </summary>
		private string _previousStructure = "";
		/// <summary>
		/// Holds "LateralCeph", "LateralFacial" or "NoImage". ChangeImageCommandExecute steps
		/// through the views based on it, and ShowLateralCeph uses it to skip a redisplay.
		/// </summary>
		private string ImageViewed;

		/// <summary>
		/// The two ceph calibration clicks, in canvas coordinates. A point still equal to
		/// App.ZeroPoint counts as not yet clicked, and StopCalibrate resets both points.
		/// </summary>
		private Point CalibratePoint1;
		private Point CalibratePoint2;

		/// <summary>
		/// The pronasale and labial sulcus clicks on the lateral facial image, in TheImage
		/// coordinates, with the same not-yet-clicked convention.
		/// </summary>
		private Point CalibrateLateralFacialPoint1;
		private Point CalibrateLateralFacialPoint2;

		/// <summary>
		/// The parent size given to Load, kept so ShowLateralCeph can pass it to trace.SetCanvas
		/// again.
		/// </summary>
		private double ParentWidth;
		private double ParentHeight;

		/// <summary>
		/// Enhancement toggles read by RunEnhancement. They are public, and any change needs
		/// RunAllImageCommands before it appears.
		/// </summary>
		public bool EffectEmboss;
		public bool EffectMedian;
		public bool EffectSharpen;
		public bool EffectEqualize;

		/// <summary>
		/// True while the right button is held during tracing; it is passed to ChangeLandmark on
		/// every mouse move.
		/// </summary>
		private Boolean RotatingStructure;
		/// <summary>
		/// Edit mode flag. SetEditPoints, PauseTrace and ResumeTrace copy it to every structure's
		/// EditModePoint and to the main form's cmdEditPoints button.
		/// </summary>
		private Boolean EditPoints;
		private bool DisplayTrace;
		private bool DisplayBolton;
		
		/// <summary>
		/// Set by PauseTrace and cleared by ResumeTrace. TracePausePoint holds the cursor's screen
		/// position at the pause so it can be restored.
		/// </summary>
		private Boolean TracePaused;
		private Point TracePausePoint;

		/// <summary>
		/// The floating calibration prompt and the rubber-band line from the first click. Both live
		/// on TheCanvas only during calibration and are null otherwise.
		/// </summary>
		private TextBlock TextCalibrate;
		private Line LineCalibrate;
		/// <summary>
		/// The prompt's measured width plus a margin, used to keep the prompt to the left of the
		/// cursor.
		/// </summary>
		private double TextCalibrateWidth;

		/// <summary>
		/// Bolton drag mode. The three flags after it say which drag is in progress, and each
		/// mouse-down handler sets at most one of them.
		/// </summary>
		public bool ModeBolton;
		private bool ModeBoltonRotating;
		private bool ModeBoltonScaling;
		private bool ModeBoltonMoving;
		/// <summary>
		/// Mouse-down points in the dragged element's own coordinates.
		/// MouseRightDownPreviousPosition is updated on every scaling move so that each move
		/// applies only its own delta.
		/// </summary>
		private Point MouseLeftDownPosition;
		private Point MouseRightDownPosition;
		private Point MouseRightDownPreviousPosition;

		/// <summary>
		/// Lateral facial drag mode. While it is true the trace handlers return at once, and the
		/// three flags after it track the drag in progress.
		/// </summary>
		private bool ModeLateral;
		private bool ModeLateralRotating;
		private bool ModeLateralScaling;
		private bool ModeLateralMoving;

        /// <summary>
        /// Unfiltered copy of the image source. RunAllImageCommands always starts from it, so
        /// effects never stack on earlier results.
        /// </summary>
        public Image OrigImage = new Image();

		/// <summary>
		/// Tracks whether the trace mouse and key handlers are attached, so they are not added
		/// twice.
		/// </summary>
		private bool MouseEventsAdded;

		private string TempToolTipOfCurrentLandmark = string.Empty;

		#endregion

		#region Initializing

		/// <summary>
		/// Connects the zoom slider and binds each ribbon command to its handler. Save also gets a
		/// CanExecute check, so it is available only while the trace has unsaved changes.
		/// </summary>
		public DockWindowTrace()
		{
			InitializeComponent();
			CanClose = false;
			// A slider change is only passed on as ZoomChanged; this class does no scaling itself.
			this.slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slider_ValueChanged);
			CommandBindings.Add(new CommandBinding(MyCommands.EffectEmboss, EffectCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EffectEqualize, EffectCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EffectMedian, EffectCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EffectSharpen, EffectCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EffectReset, EffectResetCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EffectAdjustment, EffectAdjustmentCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.EditPoints, EditPointsCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.ChangeImage, ChangeImageCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.DisplayMoveResize, DisplayMoveResizeCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.DisplayBolton, DisplayBoltonCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.DisplayTrace, DisplayTraceCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.Calibrate, CalibrateCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.CalibrateLateralFacial, CalibrateLateralFacialCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.BoltonReposition, BoltonRepositionCommandExecute));
			CommandBindings.Add(new CommandBinding(MyCommands.Print, PrintCommandExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, SaveTraceCommandExecute, SaveTraceCanExecuteCommand));
			cmdCopy.Click += cmdCopy_Click;
			cmdEmail.Click += cmdEmail_Click;
		}

		void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			OnZoomChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Creates the Trace from the data path and file names and sizes TheCanvas to the ceph's
		/// pixel dimensions. It records the ceph as the viewed image and as OrigImage's source,
		/// then shows it. The display flags are copied from the trace so later mode switches can
		/// restore them.
		/// </summary>
		public void Load(double parentWidth, double parentHeight, string filenamePatientData, string filenameTrace, string dataPath)
		{
			ParentHeight = parentHeight;
			ParentWidth = parentWidth;

			Header = "Trace";
			trace = new Trace(dataPath, filenamePatientData, filenameTrace, Brushes.Red);

			if (trace != null)
		{
				// The Email button is collapsed while the child application reports a logged-in
				// user, and visible otherwise.
				cmdEmail.Visibility = (DorvolorChildApplication.Current.IsLoggedIn) ? Visibility.Collapsed : Visibility.Visible;
				this.TheCanvas.Width = trace.ImageLateralCeph.PixelWidth;
				this.TheCanvas.Height = trace.ImageLateralCeph.PixelHeight;
			ImageViewed = "LateralCeph";
			// OrigImage gets the raw ceph so that later effect runs start from it.
			OrigImage.Source = trace.ImageLateralCeph;
			trace.SetCanvas(parentWidth, parentHeight, this);
			DisplayBolton = trace.ShowBolton;
			DisplayTrace = trace.ShowTrace;
			
			// Move/resize applies only to the lateral facial image, so it starts disabled while
			// the ceph is shown.
			App.TheFrmMain.cmdMoveResize.IsEnabled = false;
			trace.DisplayCeph();
		}
		}

		#endregion

		#region Structure and Landmarks

		/// <summary>
		/// Starts placing the landmarks of structurename. It drops any analysis overlay and hides
		/// the previous structure's markers unless edit mode is on. It then shows the new
		/// structure's markers, attaches the trace handlers afresh and calls NextLandmark, which
		/// moves the cursor to the first landmark. Passing "" only attaches the handlers.
		/// </summary>
		public void StartTrace(string structurename)
		{
			_previousStructure = _currentStructure;

			if (trace.Analysis != null)
			{
				trace.Analysis.RemoveCanvas(TheCanvas);
				trace.Analysis = null;
			}

			if (trace.Structures.ContainsKey(_previousStructure) && !EditPoints)
			{
				trace.Structures[_previousStructure].ShowMarkers = false;
			}

			_currentStructure = structurename;

			// -1 makes NextLandmark's increment land on index 0.
			currentlandmark = -1;

			if (trace.Structures.ContainsKey(_currentStructure))
			{
				trace.Structures[_currentStructure].SetToolTipEnabled(false);
				trace.Structures[_currentStructure].ShowMarkers = true;

				if (EditPoints)
				{
					trace.Structures[_currentStructure].EditModePoint = EditPoints;
				}
			}

			// Handlers are removed first so that a repeated StartTrace leaves no duplicate
			// subscriptions. Removing with a new delegate works because delegates compare by
			// target and method.
			if (MouseEventsAdded)
			{
				TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(Trace_MouseLeftButtonUp);
				TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(Trace_MouseRightButtonDown);
				TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(Trace_MouseRightButtonUp);
				TheCanvas.MouseMove -= new MouseEventHandler(Trace_MouseMove);
				PreviewKeyDown -= (Trace_PreviewKeyDown);
				PreviewKeyUp -= (Trace_PreviewKeyUp);
				MouseEventsAdded = false;
			}

			mouseOffset = Mouse.GetPosition(TheCanvas);
			TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(Trace_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(Trace_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(Trace_MouseRightButtonUp);
			TheCanvas.MouseMove += new MouseEventHandler(Trace_MouseMove);
			PreviewKeyDown += (Trace_PreviewKeyDown);
			PreviewKeyUp += (Trace_PreviewKeyUp);
			MouseEventsAdded = true;

			if (_currentStructure != "")
		{
				NextLandmark();
			}
		}

		/// <summary>
		/// Releasing left Ctrl ends a pause that Trace_PreviewKeyDown started; the key is ignored
		/// in lateral mode.
		/// </summary>
		void Trace_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (ModeLateral) return;

			if (TracePaused && (e.Key == Key.LeftCtrl))
			{
				ResumeTrace();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Holding left Ctrl pauses tracing so existing points can be edited. PauseTrace clears
		/// MouseEventsAdded, so key repeat while Ctrl stays down does not pause again or overwrite
		/// TracePausePoint.
		/// </summary>
		void Trace_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (ModeLateral) return;

			if (MouseEventsAdded && (e.Key == Key.LeftCtrl))
			{
				PauseTrace();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Ends tracing and any calibration, then discards unfinished structures. It switches back
		/// to the ceph with the trace visible and turns edit mode off. A pause is resumed first so
		/// that the handlers and edit flags are in a known state before they are removed.
		/// </summary>
		public void StopTrace()
		{
			if (TracePaused)
			{
				ResumeTrace();
			}

			if (MouseEventsAdded)
			{
				TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(Trace_MouseLeftButtonUp);
				TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(Trace_MouseRightButtonDown);
				TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(Trace_MouseRightButtonUp);
				TheCanvas.MouseMove -= new MouseEventHandler(Trace_MouseMove);
				PreviewKeyDown -= (Trace_PreviewKeyDown);
				PreviewKeyUp -= (Trace_PreviewKeyUp);
				MouseEventsAdded = false;
			}

			StopCalibrate();
			RemoveUnfinishedStructures();
			ShowLateralCeph();
			trace.ShowTrace = true;
			SetEditPoints(false);

			// SetEditPoints(false) has just cleared EditModePoint on every structure, so this
			// block runs whenever the current structure exists. It re-enables the tooltips and
			// hides the markers, except for "Mid Forehead", whose markers stay visible.
			if (trace.Structures.ContainsKey(_currentStructure) && !trace.Structures[_currentStructure].EditModePoint)
			{
				trace.Structures[_currentStructure].SetToolTipEnabled(true);
				trace.Structures[_currentStructure].ShowMarkers = false;

				if (trace.Structures[_currentStructure].Name == "Mid Forehead")
				{
					trace.Structures[_currentStructure].ShowMarkers = true;
				}
			}
		}

		/// <summary>
		/// Detaches only the mouse handlers and keeps the key handlers, so releasing Ctrl can
		/// resume. It turns edit mode on for every structure so points can be dragged. The cursor
		/// is stored in screen coordinates because ResumeTrace restores it with SetCursorPos.
		/// </summary>
		public void PauseTrace()
		{
			TracePausePoint = TheCanvas.PointToScreen(Mouse.GetPosition(TheCanvas));

			if (MouseEventsAdded)
			{
				TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(Trace_MouseLeftButtonUp);
				TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(Trace_MouseRightButtonDown);
				TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(Trace_MouseRightButtonUp);
				TheCanvas.MouseMove -= new MouseEventHandler(Trace_MouseMove);
				MouseEventsAdded = false;
			}

			EditPoints = true;
			App.TheFrmMain.cmdEditPoints.IsChecked = EditPoints;

			foreach (KeyValuePair<string, Structure> entry in trace.Structures)
			{
				entry.Value.EditModePoint = EditPoints;
			}

			TracePaused = true;
		}

		/// <summary>
		/// Reverses PauseTrace. It returns the cursor to where it was, re-attaches the mouse
		/// handlers if needed and clears edit mode everywhere. It also shows the markers of any
		/// structure whose Name equals _currentStructure.
		/// </summary>
		public void ResumeTrace()
		{
			SetCursorPos((int)TracePausePoint.X, (int)TracePausePoint.Y);

			if (!MouseEventsAdded)
			{
				TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(Trace_MouseLeftButtonUp);
				TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(Trace_MouseRightButtonDown);
				TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(Trace_MouseRightButtonUp);
				TheCanvas.MouseMove += new MouseEventHandler(Trace_MouseMove);
				MouseEventsAdded = true;
			}

			EditPoints = false;
			App.TheFrmMain.cmdEditPoints.IsChecked = EditPoints;

			foreach (KeyValuePair<string, Structure> entry in trace.Structures)
			{
				entry.Value.EditModePoint = EditPoints;
				if (entry.Value.Name == _currentStructure)
				{
					entry.Value.ShowMarkers = true;
				}
			}

			TracePaused = false;
		}

		/// <summary>
		/// Loops over a ToArray snapshot, because removing from the dictionary while enumerating it
		/// directly would throw. Removal uses the structure's Name as the key, so Name must match
		/// the dictionary key.
		/// </summary>
		public void RemoveUnfinishedStructures()
		{
			foreach (var entry in trace.Structures.ToArray())
			{
				if (entry.Value.TraceNotCompleted)
				{
					entry.Value.RemoveCanvas(TheCanvas);
					trace.Structures.Remove(entry.Value.Name);
				}
			}
		}

		/// <summary>
		/// Marks the trace dirty only when the analysis name actually changes, but reloads the
		/// analysis in either case.
		/// </summary>
		public void SetAnalysis(string analysisname)
		{
			if (trace.AnalysisName != analysisname)
			{
				trace.Dirty = true;
			}

			trace.AnalysisName = analysisname;
			trace.LoadAnalysis(true);
		}

		#endregion

		#region Trace Events

		/// <summary>
		/// While a structure is traced, each move drags its current landmark to the pointer. The
		/// Count check keeps the index in range once it has passed the last landmark.
		/// </summary>
		private void Trace_MouseMove(object sender, MouseEventArgs e)
		{
			if (ModeLateral) return;
			Point pt1 = e.MouseDevice.GetPosition(TheCanvas);

			if (_currentStructure != "" && trace.Structures.ContainsKey(_currentStructure) && trace.Structures[_currentStructure].LandmarkNames.Count > currentlandmark)
			{
				trace.Structures[_currentStructure].ChangeLandmark(trace.Structures[_currentStructure].LandmarkNames[currentlandmark], pt1, RotatingStructure);
			}
		}

		/// <summary>
		/// The right button switches ChangeLandmark between its rotating and normal behaviour
		/// through RotatingStructure; releasing it switches back.
		/// </summary>
		private void Trace_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (ModeLateral) return;
			RotatingStructure = false;
		}

		private void Trace_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (ModeLateral) return;
			RotatingStructure = true;
		}

		/// <summary>
		/// Advances currentlandmark past connector landmarks and finishes the structure once the
		/// index passes the end. For a structure's first landmark, the cursor is placed by
		/// offsetting from an already traced reference landmark. For later landmarks it jumps to
		/// the landmark's current position. Finally it raises LandmarkSelected with sound and
		/// picture paths under the application directory.
		/// </summary>
		private void NextLandmark()
		{
			// LastLandmark keeps the index from before the advance, with -1 read as 0, and is used
			// to pick the reference landmark.
			int LastLandmark;

			if (currentlandmark == -1)
			{
				LastLandmark = 0;
			}
			else
			{
				LastLandmark = currentlandmark;
			}

			currentlandmark++;

			if (currentlandmark >= trace.Structures[_currentStructure].LandmarkNames.Count)
			{
				FinishStructure();
				return;
			}

			string newlandmark;

			// ConnectorLandmark advances currentlandmark itself for each connector it resolves, so
			// this loop walks over a run of consecutive connectors. It stops when a non-connector
			// name comes back, or when the index reaches Count and the returned "" fails the
			// prefix test.
			do
			{
				newlandmark = ConnectorLandmark(trace.Structures[_currentStructure].LandmarkNames[currentlandmark]);
			} while ((currentlandmark < trace.Structures[_currentStructure].LandmarkNames.Count) && newlandmark.ToUpper().StartsWith("CONNECTOR:"));

			if (currentlandmark >= trace.Structures[_currentStructure].LandmarkNames.Count)
			{
				FinishStructure();
				return;
			}

			// Index 0 is a new structure's first landmark, which has no traced position of its own
			// yet to jump to.
			if (currentlandmark == 0)
			{
				if (trace.Structures.Count > 1)
				{
					Point LastRealLandmark;
					Point NewLandmarkLocation;
					Point NewLandmarkAdjusted;
					// The first landmark of the first structure in trace.Structures becomes the
					// reference when there is no usable previous structure or previous landmark
					// index. Otherwise the reference is the previous structure's landmark at
					// LastLandmark - 1.
					if ((_currentStructure == _previousStructure) || (_previousStructure == "") || (LastLandmark == 0) || (!trace.Structures.Keys.Contains(_previousStructure)) || (trace.Structures[_previousStructure].LandmarkNames.Count < LastLandmark))
					{
						string structurename = trace.Structures.ElementAt(0).Value.Name;
						string landmarkname = trace.Structures[structurename].Landmarks.ElementAt(0).Value.Name;

						LastRealLandmark = Structure.ByName(structurename).GetLandmarkPosition(landmarkname);
						NewLandmarkLocation = Structure.ByName(_currentStructure).GetLandmarkPosition(newlandmark);
						NewLandmarkAdjusted = trace.Structures[structurename].GetLandmarkPosition(landmarkname);
					}
					else
					{
						string landmarkname = trace.Structures[_previousStructure].LandmarkNames[LastLandmark - 1];

						LastRealLandmark = Structure.ByName(_previousStructure).GetLandmarkPosition(landmarkname);
						NewLandmarkLocation = Structure.ByName(_currentStructure).GetLandmarkPosition(newlandmark);
						NewLandmarkAdjusted = trace.Structures[_previousStructure].GetLandmarkPosition(landmarkname);
					}

					// The cursor goes to the reference's traced position plus the offset between
					// the two ByName positions, scaled by App.structurecalibration /
					// trace.Calibration. Example: reference ByName (100,100), new landmark ByName
					// (120,90) and a ratio of 2 give V1 = (-40,20). With the reference traced at
					// (300,300), P1 = (340,280).
					Vector V1 = (LastRealLandmark - NewLandmarkLocation) * (App.structurecalibration / trace.Calibration);
					Point P1 = new Point(NewLandmarkAdjusted.X - V1.X, NewLandmarkAdjusted.Y - V1.Y);
					// PointToScreen converts TheImage coordinates into the screen pixels that
					// SetCursorPos expects, and the int cast drops fractions.
					Point p3 = TheImage.PointToScreen(P1);
					SetCursorPos((int)p3.X, (int)p3.Y);
				}
				else
				{
					// With a single structure there is no other reference, so App.ZeroPoint stands
					// in for it and the adjusted position comes from the current structure's own
					// landmark.
					Point LastRealLandmark = App.ZeroPoint;
					Point NewLandmarkLocation = Structure.ByName(_currentStructure).GetLandmarkPosition(newlandmark);
					Point NewLandmarkAdjusted = trace.Structures[_currentStructure].GetLandmarkPosition(newlandmark);
					Vector V1 = (LastRealLandmark - NewLandmarkLocation) * (App.structurecalibration / trace.Calibration);
					Point P1 = new Point(NewLandmarkAdjusted.X - V1.X, NewLandmarkAdjusted.Y - V1.Y);
					Point p3 = TheImage.PointToScreen(P1);
					SetCursorPos((int)p3.X, (int)p3.Y);
				}
			}
			else
			{
				// Later landmarks already have a position in the current structure, so the cursor
				// goes straight to it.
				Point LastRealLandmark = trace.Structures[_currentStructure].GetLandmarkPosition(newlandmark);
				Point p2 = TheImage.PointToScreen(LastRealLandmark);
				SetCursorPos((int)p2.X, (int)p2.Y);
			}
			trace.Structures[_currentStructure].SetToolTipEnabled(false);

			OnLandmarkChanged(newlandmark, App.ApplicationDirectory + "\\" + "Sounds" + "\\" + trace.Structures[_currentStructure].Landmarks[newlandmark].Sound, App.ApplicationDirectory + "\\" + "Pictures" + "\\" + trace.Structures[_currentStructure].Landmarks[newlandmark].Picture, trace.Structures[_currentStructure].Landmarks[newlandmark].Description);
		}

		/// <summary>
		/// Each left click accepts the current landmark and moves on. The click is ignored in
		/// lateral mode or when the current structure is no longer in trace.Structures.
		/// </summary>
		private void Trace_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (ModeLateral) return;
			if (!trace.Structures.ContainsKey(_currentStructure)) return;
			NextLandmark();
		}

		/// <summary>
		/// TraceNotCompleted is cleared before StopTrace, so RemoveUnfinishedStructures keeps this
		/// structure; DoneStructureTrace is raised afterwards.
		/// </summary>
		private void FinishStructure()
		{
			trace.Structures[_currentStructure].TraceNotCompleted = false;
			StopTrace();
			OnRaiseDoneStructureTrace(EventArgs.Empty);
		}

		/// <summary>
		/// A name of the form CONNECTOR:structure:index is never clicked. Its point is copied from
		/// the point at that index in the named structure, and it is skipped when that structure is
		/// missing or the point equals App.ZeroPoint. In both cases currentlandmark advances and
		/// the next name is returned, or "" past the end. Other names come back unchanged.
		/// </summary>
		private string ConnectorLandmark(string newlandmark)
		{
			if (newlandmark.ToUpper().StartsWith("CONNECTOR:"))
			{
				string[] ss = newlandmark.Split(new char[] { ':' });
				Boolean skiplandmark = false;

				Structure st = trace.GetStructure(ss[1]);

				if (st != null)
				{
					// The third part must be integer text, because Convert.ToInt32 throws a
					// FormatException otherwise.
					int index = Convert.ToInt32(ss[2]);
					Point P1 = st.GetPoint(index);

					if (!(P1 == App.ZeroPoint))
					{
						trace.Structures[_currentStructure].ChangeLandmark(newlandmark, P1, false);
					}
					else
					{
						skiplandmark = true;
					}
				}
				else
				{
					skiplandmark = true;
				}

				currentlandmark += 1;

				if (currentlandmark < trace.Structures[_currentStructure].LandmarkNames.Count)
				{
					newlandmark = trace.Structures[_currentStructure].LandmarkNames[currentlandmark];
				}
				else
				{
					newlandmark = "";
				}

				// After a skipped connector, the following landmark drops its last lock entry, or
				// its last two when the last one is 1. Example: [3, 0, 1] becomes [3] and [2, 5]
				// becomes [2]; an empty list is left alone.
				if (skiplandmark && newlandmark != "")
				{
					// remove this point from the locking point lists
					List<int> LockPoints = trace.Structures[_currentStructure].Landmarks[newlandmark].LockPoints;

					if (LockPoints.Count > 0)
					{
						if (LockPoints[LockPoints.Count - 1] == 1)
						{
							LockPoints.RemoveAt(LockPoints.Count - 1);
							LockPoints.RemoveAt(LockPoints.Count - 1);
						}
						else
						{
							LockPoints.RemoveAt(LockPoints.Count - 1);
						}
					}
				}
			}

			return newlandmark;
		}

		#endregion

		#region Calibrate

		/// <summary>
		/// Starts ceph calibration on the lateral ceph after dropping any analysis overlay. In mode
		/// 1 the calibration is computed straight from the settings value and the method finishes
		/// at once. Any other mode attaches the click handlers and shows an orange prompt that
		/// follows the cursor until Calibrate_MouseLeftButtonUp has received two clicks.
		/// </summary>
		public void StartCalibrate()
		{
			ShowLateralCeph();
			OnRaiseStartCalibration(EventArgs.Empty);
			trace.Dirty = true;

			if (trace.Analysis != null)
			{
				trace.Analysis.RemoveCanvas(TheCanvas);
				trace.Analysis = null;
			}

			if (SettingsWrapper.Default.MelsaFenSettings.CalibrationMode == 1) // Manual
			{
				// Example: a setting of 100 gives 25.4 / 100 = 0.254. A setting of 0 gives
				// infinity, which the next check rejects; the method then returns without storing
				// a calibration or raising DoneCalibration.
				double calibration = (1 / SettingsWrapper.Default.MelsaFenSettings.CalibrationValue) * 25.4;

				if (calibration > 1000000000)
				{
					CalibratePoint2 = new Point(0.0, 0.0);
					return;
				}

				trace.Calibration = calibration;
				trace.LoadBolton();
				StopCalibrate();
				OnRaiseDoneCalibration(EventArgs.Empty);

				return;
			}

			// Playing the prompt sound is optional. Any failure, such as a missing file, is
			// ignored so that calibration still goes ahead.
			try
			{
				if (SettingsWrapper.Default.MelsaFenSettings.AudioPrompts)
				{
					SoundPlayer simpleSound = new SoundPlayer(App.ApplicationDirectory + "\\" + "Sounds" + "\\" + "CalibrationPoint1.wav");
					simpleSound.Play();
				}
			}
			catch
			{
			}

			TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(Calibrate_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(Calibrate_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(Calibrate_MouseRightButtonUp);
			TheCanvas.MouseMove += new MouseEventHandler(Calibrate_MouseMove);

			TextBlock T1 = new TextBlock();
			T1.Text = "Click 1st Point";
			// The font size follows the image width: a ceph 2048 pixels wide gets 24 × 2 = 48.
			T1.FontSize = 24.0 * (trace.ImageLateralCeph.PixelWidth / 1024.0);
			T1.FontWeight = FontWeights.SemiBold;
			T1.Foreground = Brushes.Orange;
			
			FormattedText ft = new FormattedText(
				T1.Text, 
				new CultureInfo("en-us"),
				System.Windows.FlowDirection.LeftToRight, 
				new Typeface(T1.FontFamily.ToString()),
				T1.FontSize,
				Brushes.Black);

			TextCalibrate = T1;
			// The prompt is drawn this far to the left of the cursor: its measured text width plus
			// twice the font size.
			TextCalibrateWidth = ft.Width + T1.FontSize * 2;
			TheCanvas.Children.Add(TextCalibrate);
		}

		/// <summary>
		/// Removes the prompt and line, resets both points and detaches the calibration handlers.
		/// Removing a handler that was never added does nothing, so StopTrace and
		/// StopCalibrateLateralFacial can call this at any time.
		/// </summary>
		public void StopCalibrate()
		{
			if (TextCalibrate != null)
			{
				TheCanvas.Children.Remove(TextCalibrate);
				TextCalibrate = null;
			}

			if (LineCalibrate != null)
			{
				TheCanvas.Children.Remove(LineCalibrate);
				LineCalibrate = null;
			}

			CalibratePoint1 = new Point(0.0, 0.0);
			CalibratePoint2 = new Point(0.0, 0.0);

			TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(Calibrate_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(Calibrate_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(Calibrate_MouseRightButtonUp);
			TheCanvas.MouseMove -= new MouseEventHandler(Calibrate_MouseMove);
			
		}

		private void Calibrate_MouseMove(object sender, MouseEventArgs e)
		{
			Point pt1 = e.MouseDevice.GetPosition(TheCanvas);

			if (TextCalibrate != null)
			{
				// Keeps the prompt just left of the cursor and stretches the free end of the line
				// to it.
				TextCalibrate.RenderTransform = new TranslateTransform(pt1.X - TextCalibrateWidth, pt1.Y);
			}

			if (LineCalibrate != null)
			{
				LineCalibrate.X2 = pt1.X;
				LineCalibrate.Y2 = pt1.Y;
			}
		}

		private void Calibrate_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
		}

		private void Calibrate_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// The first click anchors the line and changes the prompt, and the second click sets the
		/// calibration. Further clicks do nothing until StopCalibrate resets the points.
		/// </summary>
		private void Calibrate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Point pt1 = e.MouseDevice.GetPosition(TheCanvas);

			if (CalibratePoint1 == App.ZeroPoint)
			{
				CalibratePoint1 = new Point(pt1.X, pt1.Y);

				TextCalibrate.Text = "Click " + SettingsWrapper.Default.MelsaFenSettings.CalibrationValue.ToString() + "mm";

				LineCalibrate = new Line()
				{
					StrokeThickness = 2.0 * (TheImage.ActualWidth / 1024.0),
					Stroke = Brushes.Yellow,
					X1 = CalibratePoint1.X,
					Y1 = CalibratePoint1.Y,
					X2 = CalibratePoint1.X,
					Y2 = CalibratePoint1.Y,
				};

				TheCanvas.Children.Add(LineCalibrate);

				try
				{
					if (SettingsWrapper.Default.MelsaFenSettings.AudioPrompts)
					{
						SoundPlayer simpleSound = new SoundPlayer(App.ApplicationDirectory + "\\" + "Sounds" + "\\" + "CalibrationPoint2.wav");
						simpleSound.Play();
					}
				}
				catch
				{
				}
			}
			else if (CalibratePoint2 == App.ZeroPoint)
			{
				CalibratePoint2 = new Point(pt1.X, pt1.Y);

				Vector v1 = CalibratePoint2 - CalibratePoint1;
				// Calibration is the settings value divided by the click distance in canvas units:
				// 10 over a distance of 50 gives 0.2. Two clicks on the same spot give a distance
				// of zero and an infinite result. The check rejects it and clears only the second
				// point, so the user can click again.
				double calibration = SettingsWrapper.Default.MelsaFenSettings.CalibrationValue / v1.Length;

				if (calibration > 1000000000)
				{
					CalibratePoint2 = new Point(0.0, 0.0);
					return;
				}

				// LoadBolton runs after the new value is stored, and StopCalibrate runs before
				// DoneCalibration so that listeners see calibration already ended.
				trace.Calibration = calibration;
				trace.LoadBolton();
				StopCalibrate();
				OnRaiseDoneCalibration(EventArgs.Empty);
			}
		}
		#endregion

		#region Calibrate Lateral Facial

		/// <summary>
		/// Asks for two clicks on the lateral facial image, pronasale and then labial sulcus. It
		/// raises DoneCalibrationLateralFacial at once and changes nothing when there is no facial
		/// image or both facial points are already stored. The same happens when either landmark is
		/// missing on the ceph. Otherwise it prompts for pronasale, attaches the handlers and shows
		/// the facial image with the trace hidden.
		/// </summary>
		public void StartCalibrateLateralFacial()
		{
			OnRaiseStartCalibrationLateralFacial(EventArgs.Empty);

			if (trace.ImageLateralFacial == null)
			{
				OnRaiseDoneCalibrationLateralFacial(EventArgs.Empty);
				return;
			}

			if ((trace.LateralFacialPronasale != App.ZeroPoint) && (trace.LateralFacialLabialSulcus != App.ZeroPoint))
			{
				OnRaiseDoneCalibrationLateralFacial(EventArgs.Empty);
				return;
			}

			Point prona = trace.GetLandmarkPosition("Pronasale", 0);
			Point labial = trace.GetLandmarkPosition("Labial Sulcus", 0);

			if ((prona == App.ZeroPoint) || (labial == App.ZeroPoint))
			{
				OnRaiseDoneCalibrationLateralFacial(EventArgs.Empty);
				return;
			}

			trace.Dirty = true;

			if (trace.Analysis != null)
			{
				trace.Analysis.RemoveCanvas(TheCanvas);
				trace.Analysis = null;
			}

			// Pronasale's prompt data comes from "Upper Soft Tissue with Columella" when that
			// structure exists. The else branch reads "Upper Soft Tissue" without a check, so one
			// of the two structures must be present.
			if (trace.Structures.ContainsKey("Upper Soft Tissue with Columella"))
			{
				OnLandmarkChanged("Pronasale", App.ApplicationDirectory + "\\" + "Sounds" + "\\" + trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Pronasale"].Sound, App.ApplicationDirectory + "\\" + "Pictures" + "\\" + trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Pronasale"].Picture, trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Pronasale"].Description);
			}
			else
			{
				OnLandmarkChanged("Pronasale", App.ApplicationDirectory + "\\" + "Sounds" + "\\" + trace.Structures["Upper Soft Tissue"].Landmarks["Pronasale"].Sound, App.ApplicationDirectory + "\\" + "Pictures" + "\\" + trace.Structures["Upper Soft Tissue"].Landmarks["Pronasale"].Picture, trace.Structures["Upper Soft Tissue"].Landmarks["Pronasale"].Description);
			}

			TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(CalibrateLateralFacial_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(CalibrateLateralFacial_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(CalibrateLateralFacial_MouseRightButtonUp);
			TheCanvas.MouseMove += new MouseEventHandler(CalibrateLateralFacial_MouseMove);

			trace.DisplayLateralFacial();
			ImageViewed = "LateralFacial";
			trace.ShowTrace = false;
		}

		/// <summary>
		/// Clears the facial points and handlers and resets the user offset, rotation and scale to
		/// identity. It returns to the ceph, restores trace and Bolton visibility from DisplayTrace
		/// and DisplayBolton, and reloads the analysis when the trace is shown. The StopCalibrate
		/// call also clears any ceph calibration state.
		/// </summary>
		public void StopCalibrateLateralFacial()
		{
			StopCalibrate();
			CalibrateLateralFacialPoint1 = new Point(0.0, 0.0);
			CalibrateLateralFacialPoint2 = new Point(0.0, 0.0);

			TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(CalibrateLateralFacial_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(CalibrateLateralFacial_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(CalibrateLateralFacial_MouseRightButtonUp);
			TheCanvas.MouseMove -= new MouseEventHandler(CalibrateLateralFacial_MouseMove);

			trace.LateralUserOffset = new Point();
			trace.LateralUserRotate = 0.0;
			trace.LateralUserScale = 1.0;

			ImageViewed = "LateralCeph";
			trace.DisplayCeph();
			trace.ShowTrace = DisplayTrace;
			trace.ShowBolton = DisplayBolton;

			if (trace.ShowTrace)
			{
				trace.LoadAnalysis(true);
			}
		}

		private void CalibrateLateralFacial_MouseMove(object sender, MouseEventArgs e)
		{
		}

		private void CalibrateLateralFacial_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
		}

		private void CalibrateLateralFacial_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// Positions are read relative to TheImage, not TheCanvas. The second prompt checks "Upper
		/// Soft Tissue" first, the reverse of the order used for the first prompt.
		/// </summary>
		private void CalibrateLateralFacial_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Point pt1 = e.MouseDevice.GetPosition(TheImage);

			if (CalibrateLateralFacialPoint1 == App.ZeroPoint)
			{
				CalibrateLateralFacialPoint1 = new Point(pt1.X, pt1.Y);

				if (trace.Structures.ContainsKey("Upper Soft Tissue"))
				{
					OnLandmarkChanged("Labial Sulcus", App.ApplicationDirectory + "\\" + "Sounds" + "\\" + trace.Structures["Upper Soft Tissue"].Landmarks["Labial Sulcus"].Sound, App.ApplicationDirectory + "\\" + "Pictures" + "\\" + trace.Structures["Upper Soft Tissue"].Landmarks["Labial Sulcus"].Picture, trace.Structures["Upper Soft Tissue"].Landmarks["Labial Sulcus"].Description);
				}
				else if (trace.Structures.ContainsKey("Upper Soft Tissue with Columella"))
				{
					OnLandmarkChanged("Labial Sulcus", App.ApplicationDirectory + "\\" + "Sounds" + "\\" + trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Labial Sulcus"].Sound, App.ApplicationDirectory + "\\" + "Pictures" + "\\" + trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Labial Sulcus"].Picture, trace.Structures["Upper Soft Tissue with Columella"].Landmarks["Labial Sulcus"].Description);
				}
			}
			else if (CalibrateLateralFacialPoint2 == App.ZeroPoint)
			{
				CalibrateLateralFacialPoint2 = new Point(pt1.X, pt1.Y);

				Vector v1 = CalibrateLateralFacialPoint2 - CalibrateLateralFacialPoint1;
				// The ratio only feeds the zero-distance check below; what is stored are the two
				// clicked points themselves.
				double calibration = SettingsWrapper.Default.MelsaFenSettings.CalibrationValue / v1.Length;

				if (calibration > 1000000000)
				{
					CalibrateLateralFacialPoint2 = new Point(0.0, 0.0);
					return;
				}

				trace.LateralFacialPronasale = CalibrateLateralFacialPoint1;
				trace.LateralFacialLabialSulcus = CalibrateLateralFacialPoint2;

				StopCalibrateLateralFacial();
				OnRaiseDoneCalibrationLateralFacial(EventArgs.Empty);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Each On method invokes its event only when there are subscribers, because invoking a
		/// null delegate would throw.
		/// </summary>
		public event EventHandler StartCalibration;
		protected virtual void OnRaiseStartCalibration(EventArgs e)
		{
			if (StartCalibration != null)
			{
				StartCalibration(this, e);
			}
		}

		public event EventHandler StartCalibrationLateralFacial;
		protected virtual void OnRaiseStartCalibrationLateralFacial(EventArgs e)
		{
			if (StartCalibrationLateralFacial != null)
			{
				StartCalibrationLateralFacial(this, e);
			}
		}

		public event EventHandler DoneStructureTrace;
		protected virtual void OnRaiseDoneStructureTrace(EventArgs e)
		{
			if (DoneStructureTrace != null)
			{
				DoneStructureTrace(this, e);
			}
		}

		public event EventHandler DoneCalibration;
		protected virtual void OnRaiseDoneCalibration(EventArgs e)
		{
			if (DoneCalibration != null)
			{
				DoneCalibration(this, e);
			}
		}

		public event EventHandler DoneCalibrationLateralFacial;
		protected virtual void OnRaiseDoneCalibrationLateralFacial(EventArgs e)
		{
			if (DoneCalibrationLateralFacial != null)
			{
				DoneCalibrationLateralFacial(this, e);
			}
		}

		public event EventHandler ImageChanged;
		protected virtual void OnRaiseImageChanged(EventArgs e)
		{
			if (ImageChanged != null)
			{
				ImageChanged(this, e);
			}
		}

		public event EventHandler ZoomChanged;
		protected virtual void OnZoomChanged(EventArgs e)
		{
			if (ZoomChanged != null)
			{
				ZoomChanged(this, e);
			}
		}

		public event LandmarkSelectedHandler LandmarkSelected;
		protected virtual void OnLandmarkChanged(string landmarkname, string soundpath, string imagepath, string description)
		{
			if (LandmarkSelected != null)
			{
				LandmarkSelected(this, landmarkname, soundpath, imagepath, description);
			}
		}

		public event EventHandler DisplayAnalysis;
		protected virtual void OnRaiseDisplayAnalysis(EventArgs e)
		{
			if (DisplayAnalysis != null)
			{
				DisplayAnalysis(this, e);
			}
		}

		public event EventHandler HideAnalysis;
		protected virtual void OnRaiseHideAnalysis(EventArgs e)
		{
			if (HideAnalysis != null)
			{
				HideAnalysis(this, e);
			}
		}

		public event EventHandler ResetToolbarButtons;
		protected virtual void OnRaiseResetToolbarButtons(EventArgs e)
		{
			if (ResetToolbarButtons != null)
			{
				ResetToolbarButtons(this, e);
			}
		}

		#endregion

		#region Ribbon Functions

		private void EditPointsCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (EditPoints)
			{
				SetEditPoints(false);
			}
			else
			{
				SetEditPoints(true);
			}
		}

		/// <summary>
		/// Sets edit mode in one place: the field, the ribbon check state and every structure's
		/// EditModePoint.
		/// </summary>
		public void SetEditPoints(bool editPoints)
		{
			EditPoints = editPoints;
			App.TheFrmMain.cmdEditPoints.IsChecked = editPoints;

			foreach (KeyValuePair<string, Structure> entry in trace.Structures)
			{
				entry.Value.EditModePoint = EditPoints;
			}
		}

		/// <summary>
		/// Tracing stops first so its handlers are detached before the calibration handlers take
		/// over the canvas clicks.
		/// </summary>
		private void CalibrateCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			StopTrace();
			StartCalibrate();
		}

		/// <summary>
		/// A calibration of exactly 1.0 is treated as uncalibrated here and by the mode commands,
		/// so printing 1 to 1 is refused. The trace prints in its timepoint color, and the earlier
		/// trace and analysis colors are put back afterwards.
		/// </summary>
		private void PrintCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (trace.Calibration == 1.0)
			{
				MessageBox.Show("Please calibrate the ceph before trying to Print 1 to 1.", "MelsaFen");
				return;
			}

			Brush b = trace.GetColor();


			Brush ba = null;

			if (trace.Analysis != null)
			{
				ba = trace.Analysis.GetColor();
			}

			trace.ChangeColor(trace.TimepointColor);

			frmPrint1to1 p1 = new frmPrint1to1();
			p1.Print(TheCanvas, trace.Calibration, String.Format("           {0}, {1} - {2} - {3} - {4}          ", trace.LastName, trace.FirstName, trace.AgeString, trace.TimepointDate, trace.Timepoint));
			trace.ChangeColor(b);

			// The analysis color is restored only when an analysis existed before printing and
			// still exists afterwards.
			if ((ba != null) && trace.Analysis != null)
			{
				trace.Analysis.ChangeColor(ba);
			}
		}

		/// <summary>
		/// Toggles dragging of the lateral facial image. When the ceph is uncalibrated, it sets
		/// ModeLateral and starts ceph calibration. It then returns before ModeLateralOn attaches
		/// any handler and before ResetToolbarButtons is raised.
		/// </summary>
		private void DisplayMoveResizeCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			trace.Dirty = true;

			if (!ModeLateral)
			{
				ModeLateral = true;

				if (trace.Calibration == 1.0)
				{
					StartCalibrate();
					return;
				}
				else
				{
					ModeLateralOn();
				}
			}
			else
			{
				ModeLateralOff();
			}

			OnRaiseResetToolbarButtons(EventArgs.Empty);
		}

		/// <summary>
		/// Attaches the drag handlers, whose key handlers are empty, and makes trace visibility
		/// follow DisplayTrace.
		/// </summary>
		public void ModeLateralOn()
		{
			ModeLateral = true;
			TheCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(LateralFacial_MouseLeftButtonDown);
			TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(LateralFacial_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(LateralFacial_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(LateralFacial_MouseRightButtonUp);
			TheCanvas.MouseMove += new MouseEventHandler(LateralFacial_MouseMove);
			TheCanvas.KeyDown += new KeyEventHandler(LateralFacial_KeyDown);
			TheCanvas.KeyUp += new KeyEventHandler(LateralFacial_KeyUp);
			trace.ShowTrace = DisplayTrace;

			if (DisplayTrace)
			{
				OnRaiseResetToolbarButtons(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The ModeLateral guard makes repeated calls harmless. It clears the drag flags, detaches
		/// the handlers and shows the analysis again when the trace is displayed.
		/// </summary>
		public void ModeLateralOff()
		{
			if (ModeLateral)
			{
				ModeLateral = false;
				ModeLateralMoving = false;
				ModeLateralRotating = false;
				ModeLateralScaling = false;
				TheCanvas.MouseLeftButtonDown -= new MouseButtonEventHandler(LateralFacial_MouseLeftButtonDown);
				TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(LateralFacial_MouseLeftButtonUp);
				TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(LateralFacial_MouseRightButtonDown);
				TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(LateralFacial_MouseRightButtonUp);
				TheCanvas.MouseMove -= new MouseEventHandler(LateralFacial_MouseMove);
				TheCanvas.KeyDown -= new KeyEventHandler(LateralFacial_KeyDown);
				TheCanvas.KeyUp -= new KeyEventHandler(LateralFacial_KeyUp);
				trace.ShowTrace = DisplayTrace;

				if (DisplayTrace)
				{
					ShowAnalysis(true, false);
				}

				OnRaiseResetToolbarButtons(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Applies the active drag to the TransformGroup of trace.LateralFacial. It relies on a
		/// ScaleTransform at index 3, a RotateTransform at index 4 and a TranslateTransform at
		/// index 5. Each change replaces that child and stores the new value on the trace.
		/// </summary>
		private void LateralFacial_MouseMove(object sender, MouseEventArgs e)
		{
			if (ModeLateralMoving)
			{
				TransformGroup rendertransform = (TransformGroup)trace.LateralFacial.RenderTransform;
				Point p1 = e.MouseDevice.GetPosition(trace.LateralFacial);
				ScaleTransform st = rendertransform.Children[3] as ScaleTransform;
				TranslateTransform tt = rendertransform.Children[5] as TranslateTransform;
				Point p2 = new Point(tt.X, tt.Y);  // point displaced by mouse from last up point
				// Offset = (pointer - press point) × current scale + existing translation.
				// Example: pressed at (10,10), now at (30,15), scale 2 and translation (100,0)
				// give (140,10). The pointer is read in the image's own coordinates, hence the
				// multiplication by the scale.
				trace.LateralUserOffset = new Point((p1.X - MouseLeftDownPosition.X) * st.ScaleX + p2.X, (p1.Y - MouseLeftDownPosition.Y) * st.ScaleX + p2.Y);
				rendertransform.Children[5] = new TranslateTransform(trace.LateralUserOffset.X, trace.LateralUserOffset.Y);
				OnRaiseImageChanged(EventArgs.Empty);
			}
			else if (ModeLateralScaling)
			{
				TransformGroup rendertransform = (TransformGroup)trace.LateralFacial.RenderTransform;
				Point p2 = e.MouseDevice.GetPosition(trace.LateralFacial);
				// A vertical drag changes the scale by its share of the image height: 80 units
				// down on an 800-high image adds 0.1. Unlike the Bolton grid, there is no clamp
				// here.
				double ScaleYDisplacement = (p2.Y - MouseRightDownPreviousPosition.Y) / trace.LateralFacial.ActualHeight;
				trace.LateralUserScale = trace.LateralUserScale + ScaleYDisplacement;
				rendertransform.Children[3] = new ScaleTransform(trace.LateralUserScale, trace.LateralUserScale, 0.0, 0.0);
				OnRaiseImageChanged(EventArgs.Empty);
				MouseRightDownPreviousPosition = p2;
			}
			else if (ModeLateralRotating)
			{
				TransformGroup rendertransform = (TransformGroup)trace.LateralFacial.RenderTransform;
				Point p1 = new Point(0, 0);
				Point p3 = MouseRightDownPosition;
				Point p2 = e.MouseDevice.GetPosition(trace.LateralFacial);
				RotateTransform rt = rendertransform.Children[4] as RotateTransform;
				Vector Vp2 = p2 - p1;
				Vector Vp3 = p3 - p1;
				// Each point gets a signed angle about the element origin: Acos of x over length
				// gives 0 to π, negated when y is negative. The difference in degrees is added to
				// the current rotation. Example: a press at (10,0) is 0 and a pointer at (0,10) is
				// π/2, which adds 90 degrees.
				double a13 = Math.Acos((p3.X - p1.X) / Vp3.Length);

				if (p3.Y < p1.Y)
				{
					a13 = a13 * -1.0;
				}

				double a23 = Math.Acos((p2.X - p1.X) / Vp2.Length);

				if (p2.Y < p1.Y)
				{
					a23 = a23 * -1.0;
				}

				double a12 = a23 - a13;
				double c = a12 * (180 / Math.PI); // convert from radians to degrees

				c = c + rt.Angle;
				trace.LateralUserRotate = c;
				rendertransform.Children[4] = new RotateTransform(trace.LateralUserRotate, 0, 0);
				OnRaiseImageChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Releases the capture and ends every drag.
		/// </summary>
		private void LateralFacial_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(null);
			ModeLateralMoving = false;
			ModeLateralRotating = false;
			ModeLateralScaling = false;
		}

		/// <summary>
		/// Capturing the mouse keeps move events coming when the pointer leaves the canvas. The
		/// right button with either Ctrl key scales, and without Ctrl it rotates.
		/// </summary>
		private void LateralFacial_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(sender as IInputElement);
			MouseRightDownPosition = e.MouseDevice.GetPosition(trace.LateralFacial);
			ModeLateralMoving = false;
			ModeLateralRotating = false;
			ModeLateralScaling = false;

			if (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0) ||
				((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) > 0))
			{
				ModeLateralScaling = true;
			}
			else
			{
				ModeLateralRotating = true;
			}

			MouseRightDownPreviousPosition = MouseRightDownPosition;
		}

		/// <summary>
		/// The left button starts a move drag, measured from the press point in the image's
		/// coordinates.
		/// </summary>
		private void LateralFacial_MouseLeftButtonDown(object sender, MouseEventArgs e)
		{
			Mouse.Capture(sender as IInputElement);
			MouseLeftDownPosition = e.MouseDevice.GetPosition(trace.LateralFacial);
			ModeLateralMoving = true;
			ModeLateralRotating = false;
			ModeLateralScaling = false;
		}

		private void LateralFacial_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(null);
			ModeLateralMoving = false;
			ModeLateralRotating = false;
			ModeLateralScaling = false;
		}

		private void LateralFacial_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void LateralFacial_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Same toggle pattern as DisplayMoveResizeCommandExecute, applied to the Bolton grid:
		/// while uncalibrated it starts calibration instead of attaching the handlers.
		/// </summary>
		private void BoltonRepositionCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			trace.Dirty = true;

			if (!ModeBolton)
			{
				ModeBolton = true;

				if (trace.Calibration == 1.0)
				{
					StartCalibrate();
					return;
				}
				else
				{
					ModeBoltonOn();
				}
			}
			else
			{
				ModeBolton = false;
				ModeBoltonOff();
			}

			OnRaiseResetToolbarButtons(EventArgs.Empty);
		}

		/// <summary>
		/// Attaches the Bolton drag handlers, whose key handlers are empty, and redisplays the
		/// analysis when one exists. It then hides the trace and shows the Bolton grid.
		/// </summary>
		public void ModeBoltonOn()
		{
			ModeBolton = true;
			TheCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(BoltonStandard_MouseLeftButtonDown);
			TheCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(BoltonStandard_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown += new MouseButtonEventHandler(BoltonStandard_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp += new MouseButtonEventHandler(BoltonStandard_MouseRightButtonUp);
			TheCanvas.MouseMove += new MouseEventHandler(BoltonStandard_MouseMove);
			TheCanvas.KeyDown += new KeyEventHandler(BoltonStandard_KeyDown);
			TheCanvas.KeyUp += new KeyEventHandler(BoltonStandard_KeyUp);
			
			if (trace.Analysis != null)
			{
				ShowAnalysis(true, false);
			}

			trace.ShowTrace = false;
			trace.ShowBolton = true;

			OnRaiseResetToolbarButtons(EventArgs.Empty);
		}

		/// <summary>
		/// Clears the drag flags, detaches the handlers and restores trace and Bolton visibility
		/// from DisplayTrace and DisplayBolton.
		/// </summary>
		public void ModeBoltonOff()
		{
			ModeBolton = false;
			ModeBoltonMoving = false;
			ModeBoltonRotating = false;
			ModeBoltonScaling = false;
			TheCanvas.MouseLeftButtonDown -= new MouseButtonEventHandler(BoltonStandard_MouseLeftButtonDown);
			TheCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(BoltonStandard_MouseLeftButtonUp);
			TheCanvas.MouseRightButtonDown -= new MouseButtonEventHandler(BoltonStandard_MouseRightButtonDown);
			TheCanvas.MouseRightButtonUp -= new MouseButtonEventHandler(BoltonStandard_MouseRightButtonUp);
			TheCanvas.MouseMove -= new MouseEventHandler(BoltonStandard_MouseMove);
			TheCanvas.KeyDown -= new KeyEventHandler(BoltonStandard_KeyDown);
			TheCanvas.KeyUp -= new KeyEventHandler(BoltonStandard_KeyUp);
			trace.ShowTrace = DisplayTrace;
			trace.ShowBolton = DisplayBolton;

			if (DisplayTrace)
			{
				ShowAnalysis(true, false);
			}

			OnRaiseResetToolbarButtons(EventArgs.Empty);
		}

		/// <summary>
		/// For the Bolton grid, the ScaleTransform is at index 0, the RotateTransform at 1 and the
		/// TranslateTransform at 2. Moving and rotating use the same arithmetic as the lateral
		/// facial drags.
		/// </summary>
		private void BoltonStandard_MouseMove(object sender, MouseEventArgs e)
		{
			if (ModeBoltonMoving)
			{
				TransformGroup rendertransform = (TransformGroup)trace.BoltonStandard.BoltonGrid.RenderTransform;
				Point p1 = e.MouseDevice.GetPosition(trace.BoltonStandard.BoltonGrid);
				TranslateTransform tt = rendertransform.Children[2] as TranslateTransform;
				ScaleTransform st = rendertransform.Children[0] as ScaleTransform;
				Point p2 = new Point(tt.X, tt.Y);  // point displaced by mouse from last up point
				double X1 = 1;

				// The move delta is multiplied by the grid's scale; X1 is a fixed factor of
				// 1.
				trace.BoltonOffset = new Point((p1.X - MouseLeftDownPosition.X) * st.ScaleX * X1 + p2.X, (p1.Y - MouseLeftDownPosition.Y) * st.ScaleX * X1 + p2.Y);
				rendertransform.Children[2] = new TranslateTransform(trace.BoltonOffset.X, trace.BoltonOffset.Y);
				OnRaiseImageChanged(EventArgs.Empty);
			}
			else if (ModeBoltonScaling)
			{
				TransformGroup rendertransform = (TransformGroup)trace.BoltonStandard.BoltonGrid.RenderTransform;
				Point p2 = e.MouseDevice.GetPosition(trace.BoltonStandard.BoltonGrid);
				// Each 400 units of vertical drag change the scale by 1, so 40 units down adds
				// 0.1. The result is clamped to between 0.75 and 1.5; for example, 1.45 + 0.1
				// becomes 1.5.
				double ScaleYDisplacement = (p2.Y - MouseRightDownPreviousPosition.Y) / 400.0;
				trace.BoltonScale = trace.BoltonScale + ScaleYDisplacement;

				if (trace.BoltonScale < .75)
				{
					trace.BoltonScale = .75;
				}
				else if (trace.BoltonScale > 1.50)
				{
					trace.BoltonScale = 1.50;
				}

				rendertransform.Children[0] = new ScaleTransform(trace.BoltonScale, trace.BoltonScale, 0.0, 0.0);
				OnRaiseImageChanged(EventArgs.Empty);
				MouseRightDownPreviousPosition = p2;
			}
			else if (ModeBoltonRotating)
			{
				TransformGroup rendertransform = (TransformGroup)trace.BoltonStandard.BoltonGrid.RenderTransform;
				Point p1 = new Point(0, 0);
				Point p3 = MouseRightDownPosition;
				Point p2 = e.MouseDevice.GetPosition(trace.BoltonStandard.BoltonGrid);
				RotateTransform rt = rendertransform.Children[1] as RotateTransform;
				Vector Vp2 = p2 - p1;
				Vector Vp3 = p3 - p1;
				// Same signed-angle method as LateralFacial_MouseMove, read in the grid's
				// coordinates and added to the rotation already at index 1.
				double a13 = Math.Acos((p3.X - p1.X) / Vp3.Length);

				if (p3.Y < p1.Y)
				{
					a13 = a13 * -1.0;
				}

				double a23 = Math.Acos((p2.X - p1.X) / Vp2.Length);

				if (p2.Y < p1.Y)
				{
					a23 = a23 * -1.0;
				}

				double a12 = a23 - a13;
				double c = a12 * (180 / Math.PI); // convert from radians to degrees
				c = c + rt.Angle;
				trace.BoltonRotate = c;
				rendertransform.Children[1] = new RotateTransform(trace.BoltonRotate, 0, 0);
				OnRaiseImageChanged(EventArgs.Empty);
			}
		}

		private void BoltonStandard_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(null);
			ModeBoltonMoving = false;
			ModeBoltonRotating = false;
			ModeBoltonScaling = false;
		}

		private void BoltonStandard_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(sender as IInputElement);
			MouseRightDownPosition = e.MouseDevice.GetPosition(trace.BoltonStandard.BoltonGrid);
			ModeBoltonMoving = false;
			ModeBoltonRotating = false;
			ModeBoltonScaling = false;

			if (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0) ||
				((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) > 0))
			{
				ModeBoltonScaling = true;
			}
			else
			{
				ModeBoltonRotating = true;
			}

			MouseRightDownPreviousPosition = MouseRightDownPosition;
		}

		private void BoltonStandard_MouseLeftButtonDown(object sender, MouseEventArgs e)
		{
			Mouse.Capture(sender as IInputElement);
			MouseLeftDownPosition = e.MouseDevice.GetPosition(trace.BoltonStandard.BoltonGrid);
			ModeBoltonMoving = true;
			ModeBoltonRotating = false;
			ModeBoltonScaling = false;
		}

		private void BoltonStandard_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(null);
			ModeBoltonMoving = false;
			ModeBoltonRotating = false;
			ModeBoltonScaling = false;
		}

		private void BoltonStandard_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void BoltonStandard_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// The stored facial points are cleared first, so StartCalibrateLateralFacial does not find
		/// them set and return at once.
		/// </summary>
		private void CalibrateLateralFacialCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			StopTrace();
			trace.LateralFacialPronasale = new Point(0, 0);
			trace.LateralFacialLabialSulcus = new Point(0, 0);
			StartCalibrateLateralFacial();
		}

		/// <summary>
		/// Flips trace visibility. The analysis is shown when the trace turns on without one, and
		/// hidden when the trace turns off with one present.
		/// </summary>
		private void DisplayTraceCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			trace.ShowTrace = !trace.ShowTrace;
			DisplayTrace = trace.ShowTrace;

			if (DisplayTrace)
			{
				if (trace.Analysis == null)
				{
					ShowAnalysis(true, false);
				}
			}
			else
			{
				if (trace.Analysis != null)
				{
					ShowAnalysis(false, false);
				}
			}
		}

		private void DisplayBoltonCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			// Turning Bolton on is refused while uncalibrated, but turning it off is always
			// allowed; a refusal raises ResetToolbarButtons.
			if ((trace.Calibration == 1.0) && (trace.ShowBolton == false))
			{
				MessageBox.Show("Please position the Bolton Standard first.", "MelsaFen");
				OnRaiseResetToolbarButtons(EventArgs.Empty);
				return;
			}

			trace.ShowBolton = !trace.ShowBolton;
			DisplayBolton = trace.ShowBolton;

			// The analysis is shown when Bolton turns on over a hidden trace while an analysis
			// exists. It is also shown when Bolton turns off with the trace displayed and no
			// analysis present.
			if (DisplayBolton)
			{
				if ((trace.Analysis != null) && (!DisplayTrace))
				{
					ShowAnalysis(true, false);
				}
			}
			else
			{
				if (DisplayTrace && (trace.Analysis == null))
				{
					ShowAnalysis(true, false);
				}
			}
		}

		/// <summary>
		/// Leaves any drag mode first, then steps the view. With a facial image and both facial
		/// points stored, the cycle is ceph, facial, none, then ceph again, and move/resize is
		/// enabled only on the facial step. Otherwise the view toggles between ceph and none, and
		/// any other state goes to the ceph.
		/// </summary>
		private void ChangeImageCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (ModeLateral)
			{
				ModeLateralOff();
			}

			if (ModeBolton)
			{
				ModeBoltonOff();
			}

			if (trace.ImageLateralFacial != null && trace.LateralFacialPronasale != App.ZeroPoint && trace.LateralFacialLabialSulcus != App.ZeroPoint)
			{
				if (ImageViewed == "LateralCeph")
				{
					ShowLateralFacial();
					App.TheFrmMain.cmdMoveResize.IsEnabled = true;
					App.TheFrmMain.cmdMoveResize.IsCheckable = true;
					App.TheFrmMain.cmdMoveResize.IsChecked = false;
				}
				else if (ImageViewed == "NoImage")
				{
					ShowLateralCeph();
					App.TheFrmMain.cmdMoveResize.IsEnabled = false;
					App.TheFrmMain.cmdMoveResize.IsChecked = false;
				}
				else if (ImageViewed == "LateralFacial")
				{
					ShowNoImage();
					App.TheFrmMain.cmdMoveResize.IsEnabled = false;
					App.TheFrmMain.cmdMoveResize.IsChecked = false;
				}
				else
				{
					ShowNoImage();
					App.TheFrmMain.cmdMoveResize.IsChecked = false;
					App.TheFrmMain.cmdMoveResize.IsEnabled = false;  
				}
			}
			else
			{
				if (ImageViewed == "NoImage")
				{
					ShowLateralCeph();
				}
				else if (ImageViewed == "LateralCeph")
				{
					ShowNoImage();
				}
				else
				{
					ShowLateralCeph();
				}
			}
		}

		/// <summary>
		/// Acts only on an actual change. Running SetCanvas and RunAllImageCommands again
		/// re-applies the current effects to the ceph being shown again.
		/// </summary>
		public void ShowLateralCeph()
		{
			if (ImageViewed != "LateralCeph")
			{
				trace.DisplayCeph();
				ImageViewed = "LateralCeph";
				trace.SetCanvas(ParentWidth, ParentHeight, this);
				RunAllImageCommands();
			}
		}

		public void ShowLateralFacial()
		{
			trace.DisplayLateralFacial();
			ImageViewed = "LateralFacial";
		}

		public void ShowNoImage()
		{
			trace.DisplayNoImage();
			ImageViewed = "NoImage";
		}

		/// <summary>
		/// Clears every effect and restores the adjustment defaults, including gamma at 100, then
		/// redraws the image.
		/// </summary>
		private void EffectResetCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			EffectEmboss = false;
			EffectEqualize = false;
			EffectMedian = false;
			EffectSharpen = false;
			AdjustmentBrightness = 0;
			AdjustmentContrast = 0;
			AdjustmentHue = 0;
			AdjustmentSaturation = 0;
			AdjustmentGamma = 100;
			RunAllImageCommands();
		}

		private void EffectAdjustmentCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			frmEffects f1 = new frmEffects(this);
			f1.Show();
		}

		/// <summary>
		/// A single handler serves the four effect commands: it flips the flag that matches the
		/// command and redraws.
		/// </summary>
		private void EffectCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command == MyCommands.EffectEmboss)
			{
				EffectEmboss = !EffectEmboss;
			}

			if (e.Command == MyCommands.EffectEqualize)
			{
				EffectEqualize = !EffectEqualize;
			}

			if (e.Command == MyCommands.EffectMedian)
			{
				EffectMedian = !EffectMedian;
			}

			if (e.Command == MyCommands.EffectSharpen)
			{
				EffectSharpen = !EffectSharpen;
			}
			RunAllImageCommands();		
		}

		/// <summary>
		/// Converts OrigImage's source to a LEADTOOLS RasterImage and runs the adjustments, then
		/// the enhancements, on it. The result is shown in TheImage and OrigImage stays untouched.
		/// Access and Release bracket the processing, and ImageChanged is raised afterwards.
		/// </summary>
		public void RunAllImageCommands()
		{
			RasterImage Image1 = RasterImageMediaConverter.ConvertTo(OrigImage.Source, RasterImageMediaConverterToFlags.None);
			Image1.Access();
			RunAdjustment(Image1);
			RunEnhancement(Image1);
			TheImage.Source = RasterImageMediaConverter.ConvertFrom(Image1, RasterImageMediaConverterFromFlags.None);
			Image1.Release();
			OnRaiseImageChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Enhancements run in a fixed order, each on the previous one's output: sharpen, equalize,
		/// median, then emboss. Changing the order changes the result.
		/// </summary>
		private void RunEnhancement(RasterImage image)
		{
			if (EffectSharpen)
			{
				new SharpenCommand { Sharpness = 1000 }.Run(image);
			}

			if (EffectEqualize)
			{
				new HistogramEqualizeCommand { Type = HistogramEqualizeType.Gray }.Run(image);
			}

			if (EffectMedian)
			{
				new MedianCommand { Dimension = 8 }.Run(image);
			}

			if (EffectEmboss)
			{
				new EmbossCommand { Direction = EmbossCommandDirection.East, Depth = 850 }.Run(image);
			}
		}

		/// <summary>
		/// Adjustments are applied in this order: contrast and brightness with intensity fixed at
		/// 100, then saturation, hue and gamma. Any exception silently skips the remaining
		/// adjustments, and RunEnhancement still runs on what was produced.
		/// </summary>
		private void RunAdjustment(RasterImage image)
		{
			try
			{
				new ContrastBrightnessIntensityCommand(AdjustmentContrast, AdjustmentBrightness, 100).Run(image);
				new ChangeSaturationCommand(AdjustmentSaturation).Run(image);
				new ChangeHueCommand(AdjustmentHue).Run(image);
				new GammaCorrectCommand(AdjustmentGamma).Run(image);
			}
			catch
			{
			}
		}

		#endregion

		#region Toolbar Functions

		/// <summary>
		/// The wait cursor covers the clipboard copy, and the plain arrow is set afterwards.
		/// </summary>
		private void cmdCopy_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			App.PutOnClipboard(TheCanvas);
			Mouse.OverrideCursor = Cursors.Arrow;
		}

		private void cmdEmail_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			// The JPEG is written to the temp folder under a name built from the patient name,
			// timepoint and date.
			string filename = System.IO.Path.GetTempPath() + trace.FirstName + " " + trace.LastName + " - " + trace.Timepoint + " - " + trace.TimepointDate + ".jpg";
			App.ExportToJpg(new Uri(@filename), TheCanvas, false);

			Email f1 = new Email(App.UserID, App.PrimaryCode);
			f1.AddAttachment(filename);
			// The cursor is reset before Show so that the wait cursor does not stay while the
			// Email form is open.
			Mouse.OverrideCursor = Cursors.Arrow;
			f1.Show();
		}

		/// <summary>
		/// Hiding goes through trace.DisplayAnalysis and showing through trace.SetAnalysisDisplay;
		/// each raises its matching event.
		/// </summary>
		public void ToggleAnalysisOff(bool displayWarning)
		{
			trace.DisplayAnalysis(false, displayWarning);
			OnRaiseHideAnalysis(EventArgs.Empty);
		}

		public void ToggleAnalysisOn(bool displayWarning)
		{
			trace.SetAnalysisDisplay(true, displayWarning);
			OnRaiseDisplayAnalysis(EventArgs.Empty);
		}

		/// <summary>
		/// Shows or hides the analysis without raising DisplayAnalysis or HideAnalysis.
		/// </summary>
		public void ShowAnalysis(bool show, bool displayWarning)
		{
			trace.DisplayAnalysis(show, displayWarning);
		}

		#region Ribbon Save

		/// <summary>
		/// Leaves the drag modes first and re-applies edit mode to every structure when it is on.
		/// When the trace is hidden, it asks the main form to show the analysis visual. It then
		/// saves and returns to the ceph. The ribbon toggles are synced to the trace's flags, and
		/// move/resize is disabled to match the ceph view.
		/// </summary>
		private void SaveTraceCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			if (ModeLateral)
			{
				ModeLateralOff();
			}

			if (ModeBolton)
			{
				ModeBoltonOff();
			}

			if (EditPoints)
			{
				SetEditPoints(true);
			}

			if (!trace.ShowTrace)
			{
				App.TheFrmMain.SetAnalysisVisual(true, true);
			}

			trace.Save();
			ShowLateralCeph();

			App.TheFrmMain.cmdDisplayTrace.IsChecked = trace.ShowTrace;
			App.TheFrmMain.cmdDisplayBolton.IsChecked = trace.ShowBolton;
			App.TheFrmMain.cmdDisplayAnalysis.IsChecked = trace.ShowAnalysis;

			App.TheFrmMain.cmdMoveResize.IsChecked = false;
			App.TheFrmMain.cmdMoveResize.IsEnabled = false;
			Mouse.OverrideCursor = Cursors.Arrow;
		}

		private void SaveTraceCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Save is enabled only while the trace is marked dirty.
			if (trace.Dirty)
			{
				e.CanExecute = true;
			}
			else
			{
				e.CanExecute = false;
			}
		}
		#endregion

		#endregion
	}
}
