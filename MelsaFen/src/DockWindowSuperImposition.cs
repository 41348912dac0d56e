/*
 * Overlays several cephalometric traces, each on its own canvas in TheGrid, so that they can be
 * aligned and compared, and keeps named superimpositions that store a translation and rotation per
 * timepoint for the whole ceph, the mandible and the maxilla. Load stores paths and sizes, sets
 * SuperItem (which resets the current superimposition's positions) and reads Superimpositions.xml.
 * AddTrace then builds a canvas for each trace, and SetPositioning gives it a scale, rotate and
 * translate transform, taken from landmark pairs or from stored values. Mouse drags change the
 * selected trace's transform, write it back into the matching SuperimpositionPosition and set
 * Dirty. SaveSuperimpositions writes everything back to XML and exports images, and Closing asks
 * to save while Dirty is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using DevComponents.WpfDock;
using DevComponents.WpfEditors;
using System.Windows.Media.Imaging;

namespace MelsaFen {
    /// <summary>
    ///   Interaction logic for DockWindowSuperImposition.xaml
    /// </summary>
    public partial class DockWindowSuperImposition : DockWindow {
        /// <summary>
        /// Chooses which structures are drawn and which of a position's three stored sets (ceph,
        /// mandible, maxilla) SetPositioning applies and the mouse handlers edit.
        /// </summary>
        public enum showStructures {All, Mandible, Maxilla}

        #region MemberDeclarations

        public int thecounter;
        /// <summary>
        /// Copied onto each trace when it is added and toggled for all traces by
        /// DisplayTraceCommandExecute.
        /// </summary>
        public bool ShowTrace = true;
        public string DataPath;
        /// <summary>
        /// Passed with DataPath to every Trace constructor in AddTrace.
        /// </summary>
        string FilenamePatientData;
        /// <summary>
        /// ParentWidth and ParentHeight are handed to Trace.SetCanvas for each added trace.
        /// </summary>
        double ParentWidth;
        double ParentHeight;
        /// <summary>
        /// Index 0 is the reference trace. SetPositioning scales and aligns every other trace to
        /// it, canvases are sized from its image, and the label, printing and e-mail use its
        /// patient data and calibration. The list order is also the order the opacity slider walks
        /// through.
        /// </summary>
        public List<Trace> AddedTraces = new List<Trace>();
        /// <summary>
        /// Recorded in the selected trace's canvas coordinates on a left press; MouseMove measures
        /// the drag from it.
        /// </summary>
        Point MouseLeftDownPosition = new Point();
        /// <summary>
        /// Start point of a right drag; MouseMove measures the rotation angle from it around the
        /// alignment landmark.
        /// </summary>
        Point MouseRightDownPosition = new Point();
        /// <summary>
        /// The button-down handlers set at most one of the two modes; button-up,
        /// SetSelectedTimepoint and SetSelectedSuperimposition clear both.
        /// </summary>
        bool ModeRotating = false;
        bool ModeMoving = false;
        /// <summary>
        /// The trace every drag changes, whichever trace canvas received the mouse event. The first
        /// added trace becomes selected, SetSelectedTimepoint changes it, and RemoveTrace sets it
        /// to null when it removes that trace.
        /// </summary>
        public Trace SelectedTrace;

        showStructures _showStructure = showStructures.All;
        /// <summary>
        /// When true, all traces show together and the opacity slider is disabled; when false, the
        /// slider picks which traces are visible. ShowCeph and ShowLateralFacial select the image
        /// mode and cycle through ceph, lateral facial and neither.
        /// </summary>
        public bool ShowAll = true;
        public bool ShowCeph = true;
        public bool ShowLateralFacial;
        public bool ShowAnalysis = true;

        /// <summary>
        /// True only while DisplaySuperimpositionsList sets the main list's source and selection,
        /// so that SetSelectedSuperimposition ignores calls made during that update.
        /// </summary>
        bool loadingListSuperimposition;
        /// <summary>
        /// The superimposition whose positions SetPositioning reads and the mouse handlers write.
        /// It starts as the unsaved "New" one made in the constructor.
        /// </summary>
        Superimposition selectedSuperimposition = null;
        /// <summary>
        /// Position of selectedSuperimposition in Superimpositions, mirrored to the main list; -1
        /// clears the list selection.
        /// </summary>
        int selectedSuperimpositionIndex = -1;
        public ObservableCollection<Superimposition> Superimpositions = new ObservableCollection<Superimposition>();
        /// <summary>
        /// While true, SetSelectedSuperimposition does nothing.
        /// </summary>
        public bool SwitchingTo;
        /// <summary>
        /// Set by drags, by newly created positions, by rename and by delete, and cleared only
        /// after a successful XML save. It drives the header asterisk, whether Save can execute,
        /// and the prompt on closing.
        /// </summary>
        public bool Dirty;
        public bool ShowBolton;

        /// <summary>
        /// Names the origin landmark and the two alignment landmarks (Structure0/Landmark0,
        /// Structure1/Landmark1) that SetPositioning and the rotation drag use.
        /// </summary>
        SuperimpositionLibraryItem superitem;
        public SuperimpositionLibraryItem SuperItem {
            get { return superitem; }
            set {
                superitem = value;
                //Changing STARTING structure undos all other changes
                selectedSuperimposition.Positions = new List<SuperimpositionPosition>();
                // With the list emptied, FindSuperimpositionPosition creates a fresh IsNew
                // position for each trace whose landmarks resolve, so its placement is recomputed
                // from landmarks and Dirty is set.
                foreach (var trace in AddedTraces)
                    SetPositioning(trace);

            }
        }
        #endregion

        /// <summary>
        /// Wires the zoom and opacity sliders, the closing prompt, the command bindings and the
        /// buttons, then creates a placeholder superimposition. The first trace added registers
        /// that placeholder, and the first save asks for its name.
        /// </summary>
        public DockWindowSuperImposition() {
            InitializeComponent();
            Header = "Superimposition";
            slider.ValueChanged += slider_ValueChanged;
            sliderOpacity.ValueChanged += sliderOpacity_ValueChanged;
            Closing += DockWindowSuperImposition_Closing;

            // Each command from the main window routes to a handler here; Save is enabled only
            // through SaveTraceCanExecuteCommand.
            this.CommandBindings.Add(new CommandBinding(MyCommands.SuperImpositionShowAll, SuperImpositionShowAllCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.SuperImpositionShowAnalysis, SuperImpositionShowAnalysisCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.SuperImpositionChangeImage, SuperImpositionChangeImageCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.DisplayTraceSI, DisplayTraceCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.DisplayBoltonSI, DisplayBoltonCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.SuperImpositionShowStructures, SuperImpositionChangeStructureVisibilityCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.Print, PrintCommandExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, SaveTraceCommandExecute, SaveTraceCanExecuteCommand));
            cmdCopy.Click += cmdCopy_Click;
            cmdEmail.Click += cmdEmail_Click;

            //To force the save positions option
            selectedSuperimposition = new Superimposition();
            selectedSuperimposition.Name = "New";
            selectedSuperimposition.NeverBeenSaved = true;
            selectedSuperimposition.Date = DateTime.Now;
            // AddOnChange makes the next successful AddTrace append this superimposition to
            // Superimpositions and select it; AddTrace then clears the flag so this happens once.
            selectedSuperimposition.AddOnChange = true;
        }

        private void DockWindowSuperImposition_Closing(object sender, CancelSourceRoutedEventArgs e) {
            // Cancel, or a Yes whose save fails or is cancelled, keeps the window open. Otherwise
            // the window is removed from its group and the first tab is focused.
            if (Dirty) {
                MessageBoxResult messageBoxResult = MessageBox.Show("Do you want to save changes to the Superimpositions?", "MelsaFen", MessageBoxButton.YesNoCancel);
                if (messageBoxResult == MessageBoxResult.Yes) {
                    // SaveSuperimpositions leaves Dirty set when the naming dialog returns an
                    // empty name or the write fails, and that is how a failed save keeps the
                    // window open.
                    SaveSuperimpositions();
                    if (Dirty) {
                        e.Cancel = true;
                        return;
                    }
                } else if (messageBoxResult == MessageBoxResult.Cancel) {
                    e.Cancel = true;
                    return;
                }
            }
            //Set StartPage as the current view
            ((DockWindowGroup) Parent).SelectedIndex = 0;
            ((DockWindow) ((DockWindowGroup) Parent).SelectedItem).FocusContent();
            ((DockWindowGroup) Parent).Items.Remove(this);
        }

        //Procedures
        public void DisplaySuperimpositionsList() {
            // Any call into SetSelectedSuperimposition that arrives while this flag is set returns
            // early, so setting the list here does not reload traces.
            loadingListSuperimposition = true;
            App.TheFrmMain.lstSuperimpositions.ItemsSource = Superimpositions;
            if (selectedSuperimpositionIndex == -1)
                App.TheFrmMain.lstSuperimpositions.SelectedItem = null;
            else
                App.TheFrmMain.lstSuperimpositions.SelectedIndex = selectedSuperimpositionIndex;
            loadingListSuperimposition = false;
        }

        /// <summary>
        /// Save is available only while there are unsaved changes.
        /// </summary>
        private void SaveTraceCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e) {
            if (Dirty)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Hides the label when there are no traces. Otherwise it builds it from the first trace's
        /// name, the age at the latest TimepointDate among the traces, and the superimposition
        /// name.
        /// </summary>
        private void FillLabel() {
            if (AddedTraces.Count == 0) {
                lblPatientInfo.Visibility = Visibility.Hidden;
                return;
            }

            var timepoint = string.Empty;
            var date = DateTime.MinValue;
            var datetext = string.Empty;
            // Each TimepointDate is parsed with DateTime.Parse, and the latest one supplies
            // datetext for the age.
            foreach (var tr in AddedTraces) {
                if (DateTime.Parse(tr.TimepointDate) > date) {
                    date = DateTime.Parse(tr.TimepointDate);
                    datetext = tr.TimepointDate;
                    timepoint = tr.Timepoint;
                }
            }

            lblPatientInfo.Content = AddedTraces[0].LastName + ", " + AddedTraces[0].FirstName + " - " + App.FormatAge(AddedTraces[0].DateOfBirth, datetext) + " -- SuperImposition - " + selectedSuperimposition.Name;
            lblPatientInfo.HorizontalAlignment = HorizontalAlignment.Center;
            lblPatientInfo.VerticalAlignment = VerticalAlignment.Top;
            // The font scales with the reference calibration; for example, a calibration of 0.1
            // gives a font size of 40.
            lblPatientInfo.FontSize = 4 / AddedTraces[0].Calibration;

            lblPatientInfo.Visibility = Visibility.Visible;
            // Removing and re-adding the label moves it to the end of TheGrid's children, so it
            // draws above every trace canvas added before it.
            TheGrid.Children.Remove(lblPatientInfo);
            TheGrid.Children.Add(lblPatientInfo);
        }

        /// <summary>
        /// Gives every loaded trace the named analysis, reloads it, and recolors the result with
        /// the trace's timepoint color.
        /// </summary>
        public void SetAnalysis(string analysisname) { 
            //Load and create new Analysis trace for each loaded trace
            foreach (var item in AddedTraces) {
                item.AnalysisName = analysisname;
                item.LoadAnalysis(false);

                if (item.Analysis != null)
                    item.Analysis.ChangeColor(item.TimepointColor);
            }
        }

        /// <summary>
        /// Controls the opacity slider, whose range AddTrace sets to 0 through AddedTraces.Count -
        /// 1. It has two behaviors depending on the image mode.
        /// </summary>
        private void sliderOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (AddedTraces.Count == 0)
                return;

            // Outside ceph mode, the integer part picks trace index + 1 and the fraction becomes
            // that trace's opacity. With 3 traces, 1.3 gives trace 2 an opacity of 0.3, and 2.0 is
            // clamped to index 1, which gives trace 2 full opacity.
            if (ShowLateralFacial || ShowLateralFacial || ShowBolton) {
                //when not CEPH then sliderOpacity is ZigZag
                Int32 theindex = (Int32) e.NewValue;
                if (theindex > AddedTraces.Count - 2)
                    theindex = AddedTraces.Count - 2;

                AddedTraces[theindex + 1].TheCanvas.Opacity = e.NewValue - theindex;
            } else {
                //when in CEPH then sliderOpacity has a step effect

                for (var k = 0; k < AddedTraces.Count; k++)
                    AddedTraces[k].TheCanvas.Opacity = 0;

                var lower = (Int32) Math.Floor(e.NewValue);
                var higher = (Int32) Math.Ceiling(e.NewValue);


                // An integer value, a single trace, or a value past the last index shows exactly
                // one trace at full opacity, clamped to the last one.
                if (lower == higher || AddedTraces.Count == 1 || higher > AddedTraces.Count - 1) {
                    if (lower > AddedTraces.Count - 1) {
                        AddedTraces[AddedTraces.Count - 1].TheCanvas.Opacity = 1;
                        return;
                    }

                    AddedTraces[lower].TheCanvas.Opacity = 1;
                    return;
                }

                var rest = e.NewValue - lower;
                // The first half of each step fades in the higher trace over a solid lower one,
                // and the second half fades out the lower trace. For example, 1.3 gives trace 1
                // full opacity and trace 2 an opacity of 0.6, while 1.8 gives trace 1 an opacity
                // of 0.4 and trace 2 full opacity.
                if (rest <= 0.5) {
                    AddedTraces[lower].TheCanvas.Opacity = 1;
                    AddedTraces[higher].TheCanvas.Opacity = rest * 2;
                } else {
                    AddedTraces[lower].TheCanvas.Opacity = 1 - (rest - 0.5) * 2;
                    AddedTraces[higher].TheCanvas.Opacity = 1;
                }
            }
        }

        /// <summary>
        /// Forwards the zoom slider as ZoomChanged, so that listeners can rescale the view.
        /// </summary>
        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (this.ZoomChanged != null)
                this.ZoomChanged(this, new EventArgs());
        }

        /// <summary>
        /// Must run before AddTrace, because AddTrace's Trace constructor needs DataPath and
        /// FilenamePatientData and SetCanvas needs the parent size. Setting SuperItem resets the
        /// current superimposition's positions, and LoadSuperimpositions appends the saved
        /// superimpositions to the collection.
        /// </summary>
        public void Load(double parentWidth, double parentHeight, string filenamePatientData, string dataPath, SuperimpositionLibraryItem superitem) {
            this.DataPath = dataPath;
            this.FilenamePatientData = filenamePatientData;
            this.ParentHeight = parentHeight;
            this.ParentWidth = parentWidth;
            this.SuperItem = superitem;
            cmdEmail.Visibility = OurDataAccess.DorvolorChildApplication.Current.IsLoggedIn ? Visibility.Collapsed : Visibility.Visible;

            LoadSuperimpositions();
        }

        //Events
        public event EventHandler ImageChanged;

        public event EventHandler ZoomChanged;

        /// <summary>
        /// Returns false without changing anything when the trace has no lateral ceph image.
        /// Otherwise it adds a canvas for the trace, places it, wires the mouse handlers, registers
        /// the placeholder superimposition on the first add, and refreshes structures and the
        /// label.
        /// </summary>
        public bool AddTrace(string filenametrace, string timepoint, Brush thecolor, string selectedAnalysisName) {
            var lastTrace = new Trace(DataPath, FilenamePatientData, filenametrace, thecolor);
            lastTrace.AnalysisName = selectedAnalysisName;

            if (lastTrace.ImageLateralCeph == null)
                return false;

            AddedTraces.Add(lastTrace);

            var canvas = new Canvas();
            canvas.Background = Brushes.Transparent;

            canvas.Height = 800;
            canvas.Width = 600;

            // The image must stay Children[0] of the canvas, because SetOpacity shows or hides it
            // by that index.
            var img = new Image();
            img.Name = "TheImage";
            canvas.Children.Add(img);

            TheGrid.Children.Add(canvas);

            // Every canvas is sized from the reference trace's image rather than its own, so all
            // overlays share one frame; differences in calibration are handled by the scale in
            // SetPositioning.
            canvas.Width = AddedTraces[0].ImageLateralCeph.PixelWidth;
            canvas.Height = AddedTraces[0].ImageLateralCeph.PixelHeight;

            // TheCanvas only grows here, to the largest canvas so far; only RemoveTrace shrinks
            // it, to 1x1 when no traces remain.
            TheCanvas.Width = TheCanvas.Width < canvas.Width ? canvas.Width : TheCanvas.Width;
            TheCanvas.Height = TheCanvas.Height < canvas.Height ? canvas.Height : TheCanvas.Height;

            img.Source = lastTrace.ImageLateralCeph;

            // Only the first trace passes true to SetCanvas.
            var SetCoordinates = false;
            if (AddedTraces.Count == 1)
                SetCoordinates = true;

            lastTrace.SetCanvas(this.ParentWidth, this.ParentHeight, this, canvas, SetCoordinates);

            SetPositioning(lastTrace);
            SetOpacity(lastTrace);

            // The slider is enabled only when ShowAll is off. A value of 0.5 blends the first two
            // traces. The handler is called directly because ValueChanged does not fire when Value
            // is set to the value it already has.
            if (sliderOpacity.IsEnabled) {
                sliderOpacity.Minimum = 0;
                sliderOpacity.Maximum = AddedTraces.Count - 1;
                if (sliderOpacity.Maximum > 0)
                    sliderOpacity.Value = 0.5;
                else
                    sliderOpacity.Value = 0;
                sliderOpacity_ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(0, sliderOpacity.Value));
            }

            lastTrace.TheCanvas.MouseLeftButtonDown += TheCanvas_MouseLeftButtonDown;
            lastTrace.TheCanvas.MouseLeftButtonUp += TheCanvas_MouseLeftButtonUp;
            lastTrace.TheCanvas.MouseRightButtonDown += TheCanvas_MouseRightButtonDown;
            lastTrace.TheCanvas.MouseRightButtonUp += TheCanvas_MouseRightButtonUp;
            lastTrace.TheCanvas.MouseMove += TheCanvas_MouseMove;

            if (SelectedTrace == null)
                SelectedTrace = lastTrace;

            // The Bolton standard takes the timepoint color, like the analysis does in
            // SetAnalysis.
            lastTrace.BoltonStandard.ChangeColor(thecolor);

            lastTrace.ShowTrace = ShowTrace;
            lastTrace.ShowBolton = ShowBolton;
            // On the first successful add, the placeholder superimposition joins the collection
            // and becomes the list selection. App.TheFrmMain.AddingNewSuperimposition is true only
            // while the list selection is moved.
            if (selectedSuperimposition.AddOnChange) {
                App.TheFrmMain.AddingNewSuperimposition = true;
                Superimpositions.Add(selectedSuperimposition);
                selectedSuperimposition.AddOnChange = false;
                selectedSuperimpositionIndex = Superimpositions.Count - 1;
                App.TheFrmMain.lstSuperimpositions.SelectedIndex = selectedSuperimpositionIndex;
                App.TheFrmMain.AddingNewSuperimposition = false;
            }

            SetupImage(lastTrace);

            OnRaiseImageChanged(new EventArgs());

            // DisplayVisibleStructures also re-runs SetPositioning for every trace under the
            // current ShowStructure.
            DisplayVisibleStructures();

            FillLabel();
            return true;
        }

        /// <summary>
        /// Shows the lateral facial image only when ShowLateralFacial is on and both of the trace's
        /// facial landmarks differ from App.ZeroPoint; every other case shows the ceph.
        /// </summary>
        private void SetupImage(Trace tmpTrace) {
            if (ShowCeph)
                tmpTrace.DisplayCeph();
            else if (ShowLateralFacial) {
                if (tmpTrace.LateralFacialPronasale != App.ZeroPoint
                    && tmpTrace.LateralFacialLabialSulcus != App.ZeroPoint) {
                    if (ShowLateralFacial)
                        tmpTrace.DisplayLateralFacial();
                    else
                        tmpTrace.DisplayCeph();
                } else
                    tmpTrace.DisplayCeph();
            } else
                tmpTrace.DisplayCeph();

            // The background and opacity rules are applied again after the image is switched.
            SetOpacity(tmpTrace);
        }

        /// <summary>
        /// Cancels any drag in progress, then selects the first trace whose timepoint matches,
        /// ignoring case. When no trace matches, SelectedTrace stays as it was.
        /// </summary>
        public void SetSelectedTimepoint(string selectedtimepoint) {
            Mouse.Capture(null);
            ModeMoving = false;
            ModeRotating = false;

            foreach (var trace in AddedTraces) {
                if (trace.Timepoint.ToUpper() == selectedtimepoint.ToUpper()) {
                    SelectedTrace = trace;
                    return;
                }
            }
        }

        /// <summary>
        /// Ignored while SwitchingTo is set or the list is being loaded. Otherwise it clears every
        /// selected timepoint and then selects each timepoint that has a stored position in the
        /// chosen superimposition; positions whose timepoint is not in the list are skipped.
        /// </summary>
        public void SetSelectedSuperimposition(Superimposition superItem) {
            if (SwitchingTo || loadingListSuperimposition)
                return;

            Mouse.Capture(null);
            ModeMoving = false;
            ModeRotating = false;
            Mouse.OverrideCursor = Cursors.Wait;

            // The index comes from the main list, so that list must already show the chosen item.
            selectedSuperimpositionIndex = App.TheFrmMain.lstSuperimpositions.SelectedIndex;
            selectedSuperimposition = superItem;

            //Clear selected Timepoints
            foreach (TimepointStruct ts in App.TheFrmMain.lstTimepoints.ItemsSource)
                if (ts.Selected)
                    ts.Selected = false;

            //Opens the traces that belong to this Superimposition
            foreach (var item in superItem.Positions) {
                var ts = (App.TheFrmMain.lstTimepoints.ItemsSource as List<TimepointStruct>).Find(e => e.Timepoint == item.Timepoint);
                if (ts != null)
                    ts.Selected = true;
            }

            //Header
            SetHeader();
            
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// A trailing asterisk marks unsaved changes.
        /// </summary>
        private void SetHeader() {
            if (Dirty)
                Header = "Superimposition - " + selectedSuperimposition.Name + " *";
            else
                Header = "Superimposition - " + selectedSuperimposition.Name;
        }

        #region"Mouse Move"

        /// <summary>
        /// Drags change only SelectedTrace's transform. Both modes rely on the TransformGroup built
        /// by SetPositioning, which holds one scale, one rotate and one translate transform.
        /// </summary>
        private void TheCanvas_MouseMove(object sender, MouseEventArgs e) {
            if (SelectedTrace == null)
                return;

            if (ModeMoving) {
                // Dirty is set as soon as a drag moves, even if the transform check below returns
                // early.
                Dirty = true;
                SetHeader();
                if (SelectedTrace.TheCanvas.RenderTransform.GetType() != typeof(TransformGroup))
                    return;

                var rendergroup = (TransformGroup) SelectedTrace.TheCanvas.RenderTransform;

                var mousemove = e.MouseDevice.GetPosition(SelectedTrace.TheCanvas);

                var scaletrans = GetScaleTransform(rendergroup.Children);
                var translatetrans = GetTranslateTransform(rendergroup.Children);

                var translate = new Point(translatetrans.X, translatetrans.Y);
                rendergroup.Children.Remove(translatetrans);

                // The offset from the press point, in canvas units, is scaled and added to the
                // existing translation; ScaleX serves both axes because SetPositioning uses a
                // uniform scale. For example, with a scale of 1.2, a 10-unit drag and an existing
                // X of 5, the new X is 17.
                var t = new TranslateTransform(
                    (mousemove.X - MouseLeftDownPosition.X) * scaletrans.ScaleX + translate.X,
                    (mousemove.Y - MouseLeftDownPosition.Y) * scaletrans.ScaleX + translate.Y
                    );

                // The new translation goes last in the group, so it applies after scale and
                // rotation.
                rendergroup.Children.Add(t);

                //Change store position
                var position = FindSuperimpositionPosition(selectedSuperimposition, SelectedTrace.Timepoint);
                //Changes according to structure shown
                switch (ShowStructure) {
                    case showStructures.All:
                        position.PositionCeph.X = t.X;
                        position.PositionCeph.Y = t.Y;
                        break;
                    case showStructures.Mandible:
                        position.PositionMandible.X = t.X;
                        position.PositionMandible.Y = t.Y;
                        break;
                    case showStructures.Maxilla:
                        position.PositionMaxilla.X = t.X;
                        position.PositionMaxilla.Y = t.Y;
                        break;
                    default:
                        position.PositionCeph.X = t.X;
                        position.PositionCeph.Y = t.Y;
                        break;
                }

                OnRaiseImageChanged(new EventArgs());
            } else if (ModeRotating) {
                Dirty = true;
                SetHeader();
                if (SelectedTrace.TheCanvas.RenderTransform.GetType() != typeof(TransformGroup))
                    return;

                var rendergroup = (TransformGroup) SelectedTrace.TheCanvas.RenderTransform;

                //Determine the center of the rotation
                var center = SelectedTrace.Structures[SuperItem.Structure0].GetLandmarkPosition(SuperItem.Landmark0);

                //Compute the angle of rotation based on the starting position click and the current position
                var rightdown = MouseRightDownPosition;
                var rightmove = e.MouseDevice.GetPosition(SelectedTrace.TheCanvas);

                var rotatetrans = GetRotateTransform(rendergroup.Children);
                var translatetrans = GetTranslateTransform(rendergroup.Children);

                var v1 = rightmove - center;
                var v2 = rightdown - center;

                // Acos of x over length gives 0 to π, and the sign comes from y, with y growing
                // downward. For example, with the center at (0,0), a press at (10,0) and a move to
                // (0,10), the step is 90°, which is added to the existing angle.
                var angle1 = Math.Acos((rightdown.X - center.X) / v2.Length);
                if (rightdown.Y < center.Y)
                    angle1 = -angle1;

                var angle2 = Math.Acos((rightmove.X - center.X) / v1.Length);
                if (rightmove.Y < center.Y)
                    angle2 = -angle2;

                angle2 = angle2 - angle1;
                // the angle can be aquired by comparing the two angles above.
                // convert the angle from radians to degree. If you don't need the angle in 
                // degree remove this line.
                var angleInDegree = angle2 * (180.0 / Math.PI);
                angleInDegree = angleInDegree + rotatetrans.Angle;

                // Both transforms are removed and added back so the order stays scale, rotate,
                // translate.
                rendergroup.Children.Remove(rotatetrans);
                rendergroup.Children.Remove(translatetrans);
                var trans = new RotateTransform(angleInDegree, center.X, center.Y);

                rendergroup.Children.Add(trans);
                rendergroup.Children.Add(translatetrans);

                //Change store position
                var position = FindSuperimpositionPosition(selectedSuperimposition, SelectedTrace.Timepoint);
                //Changes according to structure shown
                switch (ShowStructure) {
                    case showStructures.All:
                        position.RotationCeph = angleInDegree;
                        break;
                    case showStructures.Mandible:
                        position.RotationMandible = angleInDegree;
                        break;
                    case showStructures.Maxilla:
                        position.RotationMaxilla = angleInDegree;
                        break;
                    default:
                        position.RotationCeph = angleInDegree;
                        break;
                }

                OnRaiseImageChanged(new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// Releasing either button releases mouse capture and ends both modes.
        /// </summary>
        private void TheCanvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            Mouse.Capture(null);
            ModeMoving = false;
            ModeRotating = false;
        }

        private void TheCanvas_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // Capture keeps move and up events coming to this canvas while the pointer is outside
            // it.
            Mouse.Capture(sender as IInputElement);

            if (SelectedTrace == null)
                return;

            MouseRightDownPosition = e.MouseDevice.GetPosition(SelectedTrace.TheCanvas);
            ModeMoving = false;
            ModeRotating = true;
        }

        private void TheCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Mouse.Capture(null);
            ModeMoving = false;
            ModeRotating = false;
        }

        private void TheCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (SelectedTrace == null)
                return;

            Mouse.Capture(sender as IInputElement);

            MouseLeftDownPosition = e.MouseDevice.GetPosition(SelectedTrace.TheCanvas);

            ModeMoving = true;
            ModeRotating = false;
        }

        /// <summary>
        /// Removes only the first trace whose timepoint matches exactly, unlike
        /// SetSelectedTimepoint, which ignores case. The break is required because the list is
        /// changed during the foreach, and the enumerator would throw on the next step.
        /// </summary>
        public void RemoveTrace(string timepoint) {
            foreach (var item in AddedTraces) {
                if (item.Timepoint == timepoint) {
                    if (SelectedTrace == item)
                        SelectedTrace = null;

                    TheGrid.Children.Remove(item.TheCanvas);
                    AddedTraces.Remove(item);

                    if (AddedTraces.Count == 0) {
                        TheCanvas.Width = 1;
                        TheCanvas.Height = 1;
                    }

                    break;
                }
            }

            //Remove position
            var position = selectedSuperimposition.Positions.Find(o => o.Timepoint == timepoint);
            // Only a position that has never been saved is dropped; a saved position stays, so
            // adding the trace again restores its alignment.
            if (position != null && position.IsNew)
                selectedSuperimposition.Positions.Remove(position); //If the position is NEW then removed them 

            FillLabel();
        }

        /// <summary>
        /// Places trace2 relative to the reference trace from three landmark pairs. If any landmark
        /// lookup throws, the method returns and trace2 keeps its current transform. Otherwise it
        /// builds a scale, rotate and translate group from a new or stored position.
        /// </summary>
        private void SetPositioning(Trace trace2) {
            //Set the correct scaling factors between the Radiographs of the trace
            Point c0;
            Point c1;
            Point a0;
            Point a1;
            Point b0;
            Point b1;
            try {
                c0 = AddedTraces[0].Structures[SuperItem.OriginStructure].GetLandmarkPosition(SuperItem.OriginLandmark);
                c1 = trace2.Structures[SuperItem.OriginStructure].GetLandmarkPosition(SuperItem.OriginLandmark);

                a0 = AddedTraces[0].Structures[SuperItem.Structure0].GetLandmarkPosition(SuperItem.Landmark0);
                a1 = trace2.Structures[SuperItem.Structure0].GetLandmarkPosition(SuperItem.Landmark0);

                b0 = AddedTraces[0].Structures[SuperItem.Structure1].GetLandmarkPosition(SuperItem.Landmark1);
                b1 = trace2.Structures[SuperItem.Structure1].GetLandmarkPosition(SuperItem.Landmark1);
            } catch {
                return;
            }

            // The scale is the ratio of the calibrations and is applied around trace2's origin
            // landmark; for example, 0.12 over 0.1 gives 1.2. The reference trace always gets 1.
            var scale = 1.0;
            if (trace2 == AddedTraces[0]) {
                scale = 1;
            } else
                scale = trace2.Calibration / AddedTraces[0].Calibration;

            //*******
            //Compute rotaion based on landmark0 and landmark1
            //First create vector between landmark0 and landmark 1 and of the second trace

            //Vector for trace0
            var p0 = a0;
            var p1 = a1;
            var t0 = b0 - p0;
            var t1 = b1 - p1;

            //Create group for the rotation, scale and translations transformation
            var tg = new TransformGroup();
            tg.Children.Add(new ScaleTransform(scale, scale, c1.X, c1.Y));

            //Find supposition Position purely based on Timepoint when not found new Position is added
            var position = FindSuperimpositionPosition(selectedSuperimposition, trace2.Timepoint);

            var angle = 0.0;
            Point position1;
            // A new position is seeded from landmarks into all three sets. The rotation is the
            // negated difference between the slopes of the a-to-b vectors; for example, t0=(10,0)
            // and t1=(10,10) give -45°. The translation makes the origin landmarks coincide; for
            // example, c0=(100,200) and c1=(90,210) give (10,-10).
            if (position.IsNew) {
                //Find angle between the vector of the two landmarks
                var vAngleTrace0 = Math.Atan(t0.Y / t0.X);
                angle = Math.Atan(t1.Y / t1.X) - vAngleTrace0;
                angle = angle * (180.0 / Math.PI);
                angle = angle * -1;

                position1 = new Point();
                position1.X = c0.X - c1.X;
                position1.Y = c0.Y - c1.Y;

                position.RotationCeph = angle;
                position.PositionCeph = position1;
                position.RotationMandible = angle;
                position.PositionMandible = position1;
                position.RotationMaxilla = angle;
                position.PositionMaxilla = position1;
            }

            //Changes according to structure shown
            switch (ShowStructure) {
                case showStructures.All:
                    angle = position.RotationCeph;
                    position1 = position.PositionCeph;
                    break;
                case showStructures.Mandible:
                    angle = position.RotationMandible;
                    position1 = position.PositionMandible;
                    break;
                case showStructures.Maxilla:
                    angle = position.RotationMaxilla;
                    position1 = position.PositionMaxilla;
                    break;
                default:
                    angle = position.RotationCeph;
                    position1 = position.PositionCeph;
                    break;
            }
                
            //Add rotation and translation to transformgroup
            tg.Children.Add(new RotateTransform(angle, p1.X, p1.Y));
            tg.Children.Add(new TranslateTransform(position1.X, position1.Y));

            //Set RenderTransform of the control
            trace2.TheCanvas.RenderTransform = tg;

            OnRaiseImageChanged(new EventArgs());
        }

        /// <summary>
        /// Applies four cases. With ShowAll on and no image mode, only the lines show, fully
        /// opaque. With ShowAll on and an image mode, the image shows on white at half opacity.
        /// With ShowAll off, the image shows or hides the same way, but the canvas opacity is left
        /// to the slider.
        /// </summary>
        private void SetOpacity(Trace tmpTrace) {
            if (!ShowLateralFacial && !ShowCeph && ShowAll) {
                tmpTrace.TheCanvas.Background = Brushes.Transparent;
                tmpTrace.TheCanvas.Opacity = 1;
                tmpTrace.TheCanvas.Children[0].Opacity = 0;
            } else if (ShowAll) {
                tmpTrace.TheCanvas.Background = Brushes.White;
                tmpTrace.TheCanvas.Opacity = 0.5;
                tmpTrace.TheCanvas.Children[0].Opacity = 1;
            } else if (!ShowCeph && !ShowLateralFacial) {
                tmpTrace.TheCanvas.Background = Brushes.Transparent;
                tmpTrace.TheCanvas.Children[0].Opacity = 0;
            } else {
                tmpTrace.TheCanvas.Background = Brushes.White;
                tmpTrace.TheCanvas.Children[0].Opacity = 1;
            }
        }

        protected virtual void OnRaiseImageChanged(EventArgs e) {
            if (ImageChanged != null)
                ImageChanged(this, e);
        }

        protected virtual void OnZoomChanged(EventArgs e) {
            if (ZoomChanged != null)
                ZoomChanged(this, e);
        }

        #region Commands

        #region ExecuteCommands

        /// <summary>
        /// Leaving ShowAll enables the slider and shows only the first trace, with the slider at 0.
        /// Returning to ShowAll disables the slider and restores the shared opacities through
        /// SetOpacity.
        /// </summary>
        private void SuperImpositionShowAllCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            if (ShowAll) {
                ShowAll = false;
                sliderOpacity.IsEnabled = true;
                foreach (var item in AddedTraces) {
                    item.TheCanvas.Opacity = 0;
                    SetOpacity(item);
                }

                if (AddedTraces.Count > 0) {
                    AddedTraces[0].TheCanvas.Opacity = 1;
                    SetOpacity(AddedTraces[0]);
                }

                sliderOpacity.Value = 0;
            } else {
                ShowAll = true;
                sliderOpacity.IsEnabled = false;
                foreach (var item in AddedTraces)
                    SetOpacity(item);
            }
            OnRaiseImageChanged(new EventArgs());
        }

        private void DisplayTraceCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            ShowTrace = !ShowTrace;
            foreach (var item in AddedTraces) {
                item.ShowTrace = ShowTrace;
            }
        }

        private void DisplayBoltonCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            ShowBolton = !ShowBolton;
            foreach (var item in AddedTraces)
                item.ShowBolton = ShowBolton;
        }

        /// <summary>
        /// Cycles through All, Mandible, Maxilla and back to All. The ShowStructure setter redraws
        /// only on an actual change.
        /// </summary>
        private void SuperImpositionChangeStructureVisibilityCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            switch (ShowStructure) {
                case showStructures.All:
                    ShowStructure = showStructures.Mandible;
                    break;
                case showStructures.Mandible:
                    ShowStructure = showStructures.Maxilla;
                    break;
                case showStructures.Maxilla:
                    ShowStructure = showStructures.All;
                    break;
                default:
                    ShowStructure = showStructures.All;
                    break;
            }
        }

        public showStructures ShowStructure {
            get { return _showStructure; }
            set {
                if (_showStructure != value) {
                    _showStructure = value;
                    DisplayVisibleStructures();
                }
            }
        }

        /// <summary>
        /// Hides every structure and re-runs SetPositioning so each trace uses the position set for
        /// the current view, then shows the structures for that view by name. The names must match
        /// the trace's structure names.
        /// </summary>
        private void DisplayVisibleStructures() {
            foreach (var trace in AddedTraces) {
                trace.SetStructureVisibleAll(false);
                SetPositioning(trace);
            }

            switch (ShowStructure) {
                case showStructures.All:
                    foreach (var trace in AddedTraces) {
                        trace.SetStructureVisibleAll(true);
                    }
                    break;
                case showStructures.Mandible:
                    foreach (var trace in AddedTraces) {
                        trace.SetStructureVisible("Mandible", true);
                        trace.SetStructureVisible("Lower Incisor", true);
                        trace.SetStructureVisible("Lower First Molar", true);
                        trace.SetStructureVisible("Symphysis", true);
                        trace.SetStructureVisible("Basion", true);
                        trace.SetStructureVisible("Internal Cortical Outline of the Symphysis", true);
                        trace.SetStructureVisible("Mandibular Canal", true);
                    }
                    break;
                case showStructures.Maxilla:
                    foreach (var trace in AddedTraces) {
                        trace.SetStructureVisible("Key Ridge", true);
                        trace.SetStructureVisible("Maxilla", true);
                        trace.SetStructureVisible("Upper Incisor", true);
                        trace.SetStructureVisible("Upper First Molar", true);
                        trace.SetStructureVisible("PTM", true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Cycles ceph, lateral facial, then neither. In the "neither" state SetupImage still loads
        /// the ceph, but SetOpacity hides the image, so only the lines show.
        /// </summary>
        private void SuperImpositionChangeImageCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            if (ShowCeph) {
                ShowCeph = false;
                ShowLateralFacial = true;
            } else if (ShowLateralFacial) {
                ShowCeph = false;
                ShowLateralFacial = false;
            } else {
                ShowCeph = true;
                ShowLateralFacial = false;
            }

            UpdateDisplayedImages();
        }

        public void UpdateDisplayedImages() {
            foreach (var item in AddedTraces)
                SetupImage(item);

            OnRaiseImageChanged(new EventArgs());
            // Forces a layout pass at once instead of waiting for the next render.
            this.UpdateLayout();
        }

        /// <summary>
        /// Toggles the analysis for every trace and recolors it, since the analysis is shown again.
        /// </summary>
        private void SuperImpositionShowAnalysisCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            if (ShowAnalysis)
                ShowAnalysis = false;
            else
                ShowAnalysis = true;

            foreach (var item in AddedTraces) {
                item.SetAnalysisDisplay(ShowAnalysis, false);
                if (item.Analysis != null)
                    item.Analysis.ChangeColor(item.TimepointColor);
            }
            OnRaiseImageChanged(new EventArgs());
        }

        #endregion

        #endregion

        #region GETTransform
        
        /// <summary>
        /// Each Get*Transform helper returns the first child whose exact type matches, so
        /// subclasses are not matched, and returns null when there is none.
        /// </summary>
        private ScaleTransform GetScaleTransform(TransformCollection tc) {
            foreach (var item in tc)
                if (item.GetType() == typeof(ScaleTransform))
                    return (ScaleTransform) item;

            return null;
        }

        private TranslateTransform GetTranslateTransform(TransformCollection tc) {
            foreach (var item in tc)
                if (item.GetType() == typeof(TranslateTransform))
                    return (TranslateTransform) item;

            return null;
        }

        private RotateTransform GetRotateTransform(TransformCollection tc) {
            foreach (var item in tc)
                if (item.GetType() == typeof(RotateTransform))
                    return (RotateTransform) item;

            return null;
        }

        #endregion

        private void cmdCopy_Click(object sender, RoutedEventArgs e) {
            Mouse.OverrideCursor = Cursors.Wait;
            App.PutOnClipboard(theViewBox);
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Does nothing when no trace is loaded. Otherwise it exports the view as a JPEG to the
        /// temp folder, named after the first trace's patient, and attaches it to a new e-mail
        /// form.
        /// </summary>
        private void cmdEmail_Click(object sender, RoutedEventArgs e) {
            if (AddedTraces.Count > 0) {
                Mouse.OverrideCursor = Cursors.Wait;
                var filename = System.IO.Path.GetTempPath() + AddedTraces[0].FirstName + " " + AddedTraces[0].LastName + " - Superimposition.jpg";
                App.ExportToJpg(new Uri(filename), theViewBox, false);
                var frmEmail = new Email(App.UserID, App.PrimaryCode);
                frmEmail.AddAttachment(filename);
                Mouse.OverrideCursor = Cursors.Arrow;
                frmEmail.Show();
            }
        }

        public void SaveImages() {
            // Images are written only when an image id is configured and a trace is loaded. Both
            // files hold the same bitmap, use the most recent timepoint in their name, and
            // overwrite any existing file.
            if (string.IsNullOrWhiteSpace(App.ImageIdSuperimposition) || AddedTraces.Count == 0)
                return;

            // The latest TimepointDate picks the timepoint used in both file names.
            var recentTimepoint = string.Empty;
            var recentDate = DateTime.MinValue;
            foreach (var tr in AddedTraces) {
                if (DateTime.Parse(tr.TimepointDate) > recentDate) {
                    recentDate = DateTime.Parse(tr.TimepointDate);
                    recentTimepoint = tr.Timepoint;
                }
            }

            //*******
            var frmPrintImage = new frmPrintSuperimpositionABO();

            // The file names are DataPath/PrimaryCode-timepoint-ImageId with the extension .jps or
            // .jpg.
            string thePath = Path.Combine(DataPath, App.PrimaryCode + "-" + recentTimepoint);
            // The bitmap is rendered by the ABO print form from this window, the reference
            // calibration and the current label text, so FillLabel must have run.
            BitmapSource lastBitmap = frmPrintImage.Save(this, AddedTraces[0].Calibration, lblPatientInfo.Content.ToString());

            using (var fileStream = new FileStream(thePath + "-" + App.ImageIdSuperimposition + ".jps", FileMode.Create)) {
                var jpgFullEncoder = new JpegBitmapEncoder();
                jpgFullEncoder.Frames.Add(BitmapFrame.Create(lastBitmap));
                jpgFullEncoder.Save(fileStream);
            }

            using (var fileStream = new FileStream(thePath + "-" + App.ImageIdSuperimposition + ".jpg", FileMode.Create)) {
                var jpgEncoder = new JpegBitmapEncoder();
                jpgEncoder.Frames.Add(BitmapFrame.Create(lastBitmap));
                jpgEncoder.Save(fileStream);
            }

            // Both files are also passed to App.SaveImageToEdge with the timepoint when
            // App.IsEdgeFamily is set.
            if (App.IsEdgeFamily) {
                App.SaveImageToEdge(recentTimepoint, thePath + "-" + App.ImageIdSuperimposition + ".jps");
                App.SaveImageToEdge(recentTimepoint, thePath + "-" + App.ImageIdSuperimposition + ".jpg");
            }
        }

        public void SaveSuperimpositions() {
            // DataPath is concatenated directly, so it must end with a separator.
            var theFile = DataPath + @"Superimpositions.xml";
            try {
                Mouse.OverrideCursor = Cursors.Wait;

                //Ask for a name if never been save
                foreach (var item in Superimpositions) {
                    if (item.NeverBeenSaved) {
                        var frmName = new frmNameSuperimposition();
                        frmName.ShowDialog();
                        if (frmName.SuperimpositionName == "")
                            return;
                        item.Name = frmName.SuperimpositionName;
                        item.NeverBeenSaved = false;
                    }
                }

                //IsNew are saved for the first time
                foreach (var item in Superimpositions)
                    foreach (var position in item.Positions)
                        if (position.IsNew)
                            position.IsNew = false;

                #region "Save to xml"

                try {
                    // The layout is Superimpositions, then Superimposition (Name, Date), then
                    // Timepoint (Name), then Ceph, Mandible and Maxilla, each with Pos and Rot.
                    // Pos and Rot use the invariant culture; Date uses the current culture, as
                    // does Convert.ToDateTime when reading.
                    var xmlWriter = XmlWriter.Create(theFile, App.xmlwritersettings);
                    xmlWriter.WriteStartElement("Superimpositions");

                    foreach (var item in Superimpositions) {
                        xmlWriter.WriteStartElement("Superimposition", string.Empty);
                        xmlWriter.WriteAttributeString("Name", item.Name);
                        xmlWriter.WriteAttributeString("Date", item.Date.ToString());
                        foreach (var position in item.Positions) {
                            xmlWriter.WriteStartElement("Timepoint", string.Empty);
                            xmlWriter.WriteAttributeString("Name", position.Timepoint);

                            xmlWriter.WriteStartElement("Ceph", string.Empty);
                            xmlWriter.WriteAttributeString("Pos", position.PositionCeph.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteAttributeString("Rot", position.RotationCeph.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteStartElement("Mandible", string.Empty);
                            xmlWriter.WriteAttributeString("Pos", position.PositionMandible.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteAttributeString("Rot", position.RotationMandible.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteStartElement("Maxilla", string.Empty);
                            xmlWriter.WriteAttributeString("Pos", position.PositionMaxilla.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteAttributeString("Rot", position.RotationMaxilla.ToString(CultureInfo.InvariantCulture));
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteEndElement();
                        }
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                    xmlWriter.Flush();
                    xmlWriter.Close();

                    // Images and the data transfer run only after the XML is written. An exception
                    // from either is reported by the message below and leaves Dirty set.
                    SaveImages();

                    if (App.PipeAddressEdge != null)
                        App.SaveDataToEdge(theFile);

                    Dirty = false;
                    SetHeader();
                } catch (Exception) {
                    MessageBox.Show("The file '" + theFile + "' could not be saved.  Please check the permission and make sure the file is not marked as read only.", "MelsaFen");
                }

                #endregion
            } catch (Exception ex) {
                MessageBox.Show("Exception: " + ex.Message, "MelsaFen");
            } finally {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Appends each superimposition found in Superimpositions.xml to the collection and does
        /// nothing when the file is missing. A missing Ceph, Mandible or Maxilla node leaves that
        /// set at its default values. On any error a message is shown, and the items read before
        /// the error stay in the collection.
        /// </summary>
        private void LoadSuperimpositions() {
            var theXmlDocument = new XmlDocument();
            // With no resolver, the loader fetches no external resources named in the file.
            theXmlDocument.XmlResolver = null;
            XmlNode theNode;

            string theFile = DataPath + @"Superimpositions.xml";
            if (File.Exists(theFile)) {
                try {
                    theXmlDocument.Load(theFile);
                    foreach (XmlNode xnSuperimposition in theXmlDocument.SelectNodes(@"/Superimpositions/Superimposition")) {
                        var theSuper = new Superimposition();
                        theSuper.Name = xnSuperimposition.Attributes["Name"].Value;
                        theSuper.Date = Convert.ToDateTime(xnSuperimposition.Attributes["Date"].Value);

                        foreach (XmlNode theTimepointNodes in xnSuperimposition.SelectNodes("Timepoint")) {
                            var position = new SuperimpositionPosition();
                            position.Timepoint = theTimepointNodes.Attributes["Name"].Value;
                            theSuper.Positions.Add(position);

                            //Ceph
                            theNode = theTimepointNodes.SelectSingleNode("Ceph");
                            if (theNode != null) {
                                // Accepts either ',' or ';' between the two coordinates.
                                var pos = theNode.Attributes["Pos"].Value.Split(new char[] {',', ';'});
                                position.PositionCeph = new Point(Convert.ToDouble(pos[0], CultureInfo.InvariantCulture), Convert.ToDouble(pos[1], CultureInfo.InvariantCulture));
                                position.RotationCeph = Convert.ToDouble(theNode.Attributes["Rot"].Value, CultureInfo.InvariantCulture);
                            }

                            //Mandible
                            theNode = theTimepointNodes.SelectSingleNode("Mandible");
                            if (theNode != null) {
                                var pos = theNode.Attributes["Pos"].Value.Split(new char[] {',', ';'});
                                position.PositionMandible = new Point(Convert.ToDouble(pos[0], CultureInfo.InvariantCulture), Convert.ToDouble(pos[1], CultureInfo.InvariantCulture));
                                position.RotationMandible = Convert.ToDouble(theNode.Attributes["Rot"].Value, CultureInfo.InvariantCulture);
                            }

                            //Maxilla
                            theNode = theTimepointNodes.SelectSingleNode("Maxilla");
                            if (theNode != null) {
                                var pos = theNode.Attributes["Pos"].Value.Split(new char[] {',', ';'});
                                position.PositionMaxilla = new Point(Convert.ToDouble(pos[0], CultureInfo.InvariantCulture), Convert.ToDouble(pos[1], CultureInfo.InvariantCulture));
                                position.RotationMaxilla = Convert.ToDouble(theNode.Attributes["Rot"].Value, CultureInfo.InvariantCulture);
                            }
                        }

                        Superimpositions.Add(theSuper);
                    }
                } catch (Exception) {
                    MessageBox.Show("The file '" + theFile + "' could not be loaded.  Please check the permission and make sure the file is not marked as read only.", "MelsaFen");
                }
            }
        }

        /// <summary>
        /// Refuses to print with no traces. Otherwise it prints this window in the ABO layout with
        /// the label text, or TheGrid at 1:1; both use the reference calibration.
        /// </summary>
        private void PrintCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            if (AddedTraces.Count == 0) {
                MessageBox.Show("Please select a trace before trying to Print 1 to 1.", "MelsaFen");
                return;
            }
            
            if (MessageBoxResult.Yes == MessageBox.Show(App.TheFrmMain, "Do you want to print in the ABO format?", "MelsaFen", MessageBoxButton.YesNo, MessageBoxImage.Question)) {
                var theFrmPrint = new frmPrintSuperimpositionABO();
                theFrmPrint.Print(this, AddedTraces[0].Calibration, lblPatientInfo.Content.ToString());
            } else {
                var theFrmPrint = new frmPrint1to1();
                theFrmPrint.Print(TheGrid, AddedTraces[0].Calibration, null);
            }
        }

        private void SaveTraceCommandExecute(object sender, ExecutedRoutedEventArgs e) {
            SaveSuperimpositions();
        }

        /// <summary>
        /// Looks up the position by exact timepoint. When none exists, it adds an IsNew position
        /// with default values and sets Dirty; SetPositioning then fills that position from
        /// landmarks.
        /// </summary>
        private SuperimpositionPosition FindSuperimpositionPosition(Superimposition theSuper, string timepointName) {
            var position = theSuper.Positions.Find(o => o.Timepoint == timepointName);
            //If not found then create it as "New" and set the content to positon the Ceph on center
            if (position == null) {
                position = new SuperimpositionPosition();
                position.Timepoint = timepointName;
                position.IsNew = true;
                theSuper.Positions.Add(position);
                Dirty = true;       //The Superimposition is now dirty
            }

            return position;
        }

        /// <summary>
        /// An empty name from the dialog means cancel, and nothing changes.
        /// </summary>
        public void RenameSelected() {
            var frmName = new frmNameSuperimposition(selectedSuperimposition.Name);
            frmName.ShowDialog();
            if (frmName.SuperimpositionName != "") {
                Dirty = true;       //The Superimposition is now dirty
                selectedSuperimposition.Name = frmName.SuperimpositionName;
                SetHeader();
            }
        }

        /// <summary>
        /// The removal reaches the file only at the next save, because SaveSuperimpositions
        /// rewrites the file from the collection.
        /// </summary>
        public void DeleteSelected() {
            if (selectedSuperimposition != null) {
                Dirty = true;       //The Superimposition is now dirty
                Superimpositions.Remove(selectedSuperimposition);
            }
        }
    }
}
