/*
 * Hosts every working view of the program as a dock inside DockWindowGroupMain: traces,
 * superimpositions, structure authoring and custom analyses. Ribbon commands and side-panel
 * controls are routed to whichever dock is selected. The constructor wires events and command
 * bindings. Loaded fills the side-panel combo boxes, loads the analysis names and opens the trace
 * named on the command line as the first dock. Most handlers check the type of
 * DockWindowGroupMain.SelectedDockWindow first, and superimposition handlers act through
 * currentDockWindowSuperimposition. Reports are paged into frmReportAnalysis windows, each written
 * to a temporary XPS file; when the last page reports, the files are merged, shown and exported as
 * JPEG pages.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
#region Application References

using ImagingLibrary;



using Dorvolor.Client;
using Dorvolor.Client.Controls;
using Dorvolor.DataTypes.Enumerations;


using OurDataAccess;



using MelsaFen;

using DevComponents;
using DevComponents.WpfDock;
using DevComponents.WpfRibbon;

using Dorvolor.Client.Controls.ClientControls;

#endregion

namespace MelsaFen
{
    /// <summary>
    /// frmMain Class
    /// </summary>
    public partial class frmMain : RibbonWindow
    {
        #region Class Declarations and Properties

        /// <summary>
        /// Firstname, Lastname and Timepoint are copied from the trace loaded in OpenTrace. They
        /// build the window title and are handed to the report viewer.
        /// </summary>
        private string Firstname;
        private string Lastname;
        private string Timepoint;
        /// <summary>
        /// Counts report lines, where a line is either a group heading or a measurement.
        /// GenerateReport pages its list by this value and also derives the trace-overflow
        /// threshold from it.
        /// </summary>
        private int _linesPerPage = 40;
        /// <summary>
        /// Temporary file path of the page XPS most recently written by SaveReport. Each such path
        /// is also appended to App.xpsDocPaths, which is the list the merge reads.
        /// </summary>
        private string tmpPageName;
        /// <summary>
        /// Page XPS documents opened by AddXPSDocuments while merging. They must stay open until
        /// the merged sequence has been written in CompileXpsDocs, which then closes and clears
        /// them.
        /// </summary>
        private List<XpsDocument> pageXpsDocs = new List<XpsDocument>();
        /// <summary>
        /// Toggled at the end of every FullScreenToggleCommandExecute call. False means the normal
        /// docked layout with the ribbon expanded.
        /// </summary>
        private bool FullScreen = false;
        /// <summary>
        /// True only while StartSuperImpositionCommandExecute builds a new dock. The timepoint,
        /// superimposition and colour handlers ignore list changes while it is set.
        /// </summary>
        private bool loadingSuperimposition = false;
        /// <summary>
        /// Public flag. While it is true, lstSuperimpositions_SelectionChanged returns before
        /// passing the selection to the dock.
        /// </summary>
        public bool AddingNewSuperimposition = false;
        /// <summary>
        /// Set whenever a superimposition dock becomes selected, and not cleared when a trace dock
        /// is selected afterwards. For this reason the handlers also test the type of the selected
        /// dock before using it.
        /// </summary>
        private DockWindowSuperImposition currentDockWindowSuperimposition;

        /// <summary>
        /// Backed by SelectedStructuresProperty. The constructor assigns App.SelectedStructures to
        /// it, so the window and App refer to the same collection instance.
        /// </summary>
        public ObservableCollection<string> SelectedStructures
        {
            get { return (ObservableCollection<string>)GetValue(SelectedStructuresProperty); }
            set { SetValue(SelectedStructuresProperty, value); }
        }
        /// <summary>
        /// Registered with a null default and no change or coerce callbacks, so it holds whatever
        /// collection is assigned.
        /// </summary>
        public static readonly DependencyProperty SelectedStructuresProperty =
            DependencyProperty.Register("SelectedStructures", typeof(ObservableCollection<string>), typeof(frmMain), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Template structure looked up by name in StartTraceNextStructure. What is added to the
        /// trace is a clone of it built with the trace's calibration, not this instance.
        /// </summary>
        Structure CurrentStructure;

        #endregion

        /// <summary>
        /// App.TheFrmMain is published before InitializeComponent. All control event wiring comes
        /// after InitializeComponent, because the named XAML fields are null until it has run.
        /// </summary>
        public frmMain()
        {
            App.TheFrmMain = this;
            InitializeComponent();

            // Bind Selected Structures to Global Selected Strutures for user-config storage
            SelectedStructures = App.SelectedStructures;

            // Loaded does the real start-up (application initialization, analysis list, opening
            // the trace). Closing can cancel the close, and Closed runs only once the close is
            // final.
            Loaded += frmMain_Loaded;
            Closing += frmMain_Closing;
            Closed += frmMain_Closed;

            // These list, combo and spinner handlers all work on the selected dock, so each one
            // returns early when no dock of the right type is selected.
            lstTimepoints.SelectionChanged += lstTimepoints_SelectionChanged;
            lstSuperimpositions.SelectionChanged += lstSuperimpositions_SelectionChanged;

            lstStructures.SelectionChanged += lstStructures_SelectionChanged;
            lstStructures.MouseLeftButtonUp += lstStructures_MouseLeftButtonUp;

            DockWindowGroupMain.SelectionChanged += DockWindowGroupMain_SelectionChanged;
            cmbSuperimpositionLibrary.SelectionChanged += cmbSuperimpositionLibrary_SelectionChanged;
            cmbSelectedAnalysis.SelectionChanged += cmbSelectedAnalysis_SelectionChanged;

            intSelectedBoltonAge.ValueChanged += intSelectedBoltonAge_ValueChanged;
            cmbSelectedBoltonGender.SelectionChanged += cmbSelectedBoltonGender_SelectionChanged;
            cmbSelectedBoltonEthnicity.SelectionChanged += cmbSelectedBoltonEthnicity_SelectionChanged;

            // Ctrl+Shift+D shows or hides the development ribbon tab. It is registered as a class
            // input binding on frmMain and bound to DevelopmentToggleCommandExecute.
            this.CommandBindings.Add(new CommandBinding(MyCommands.ToggleDevelopmentModeCommand, DevelopmentToggleCommandExecute));
            CommandManager.RegisterClassInputBinding(typeof(frmMain),
                    new InputBinding(
                        MyCommands.ToggleDevelopmentModeCommand,
                        new KeyGesture(Key.D,
                                    ModifierKeys.Control | ModifierKeys.Shift)));
            // Several commands share one handler. The quick-access variants (QAB) run the same
            // code as their ribbon counterparts, and both Help and HomeHelp open the help window.
            this.CommandBindings.Add(new CommandBinding(MyCommands.StartTraceNewStructure, StartTraceNewStructureCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.StartTraceQAB, StartTraceCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.DisplayAnalysisQAB, DisplayAnalysisCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.OptionsQAB, OptionsCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.AnalysisOptionsQAB, AnalysisOptionsCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.StartTrace, StartTraceCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.Options, OptionsCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.AnalysisOptions, AnalysisOptionsCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.DisplayAnalysis, DisplayAnalysisCommandExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, CloseCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.ReportAnalysis, ReportAnalysisCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.StartSuperImposition, StartSuperImpositionCommandExecute));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, HelpCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.About, AboutCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.FullScreenToggle, FullScreenToggleCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.CustomAnalysis, CustomAnalysisCommandExecute));
            this.CommandBindings.Add(new CommandBinding(MyCommands.HomeHelp, HelpCommandExecute));

            



            // Attaches the label and icon images that the ribbon shows for the standard
            // application commands. Execution of Close and Help still comes from the command
            // bindings above.
            RibbonCommandManager.Connect(ApplicationCommands.Save, new ButtonDropDownCommandExtender("Save", "/images/Save32.png", "/images/Save.png"));
            RibbonCommandManager.Connect(ApplicationCommands.Close, new ButtonDropDownCommandExtender("Exit", "/images/Exit.png"));
            RibbonCommandManager.Connect(ApplicationCommands.Save, new ButtonDropDownCommandExtender("Save", "/images/Save32.png", "/images/Save.png"));
            RibbonCommandManager.Connect(ApplicationCommands.SaveAs, new ButtonDropDownCommandExtender("Save As...", "/images/SaveAs32.png"));
            RibbonCommandManager.Connect(ApplicationCommands.Help, new ButtonDropDownCommandExtender("Help", "/images/HelpIcon/Help.ico", "/images/HelpIcon/Help.ico"));

            // Window Icon
            try
            {
                // Any failure to load the icon resource is swallowed, so the window still opens
                // with the default icon.
                this.Icon = BitmapFrame.Create(Application.GetResourceStream(new Uri("pack://application:,,,/images/MelsaFenIcon.ico")).Stream);
            }
            catch (Exception) { };

            // The publish version is read once at construction and kept on Globals.
            Globals.PublishVersion = Dorvolor.Client.Helpers.ClientVersionHelper.GetPublishVersion();
        }

        #region Window and Application Code
        /// <summary>
        /// Runs only when Closing was not cancelled. By then every dirty dock has either been saved
        /// or the user chose No for it.
        /// </summary>
        private void frmMain_Closed(object sender, EventArgs e)
        {
            DorvolorChildApplication.Current.Shutdown();
        }

        /// <summary>
        /// Walks every dock and asks Yes/No/Cancel for each dirty trace or superimposition. Yes
        /// saves, No leaves the changes and moves on, and Cancel cancels the close and stops at
        /// once. If no dock is selected the method returns before the loop, and the window closes
        /// without any prompt.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;

            DockWindowTrace tmpDock;

            foreach (DockWindow item in DockWindowGroupMain.Items)
            {
                if (item is DockWindowTrace)
                {
                    tmpDock = (DockWindowTrace)item;
                    // Dirty is set by tracing, by report generation and elsewhere in this window.
                    // A No answer skips the save and lets the loop go on to the next dock.
                    if (tmpDock.trace.Dirty)
                    {

                        MessageBoxResult result = MessageBox.Show("Do you want to save changes?", "MelsaFen", MessageBoxButton.YesNoCancel);

                        if (result == MessageBoxResult.Yes)
                        {
                            tmpDock.trace.Save();
                        }
                        else if (result == MessageBoxResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (item is DockWindowSuperImposition)
                {

                    // Superimposition docks track their own Dirty flag, separate from the traces
                    // they contain.
                    DockWindowSuperImposition tmp = (DockWindowSuperImposition)item;
                    
                    if (tmp.Dirty)
                    {
                        MessageBoxResult result = MessageBox.Show("Do you want to save changes to the Superimpositions?", "MelsaFen", MessageBoxButton.YesNoCancel);

                        if (result == MessageBoxResult.Yes)
                        {
                            tmp.SaveSuperimpositions();
                            // If Dirty is still set after SaveSuperimpositions, the close is
                            // cancelled. This keeps the unsaved superimpositions from being lost
                            // when the save did not complete.
                            if (tmp.Dirty)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (result == MessageBoxResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. Application initialization runs first. The Bolton combos are filled
        /// before OpenTrace so its gender match has items to search. LoadAnalysisNames runs before
        /// OpenTrace so the analysis combo has an ItemsSource when the trace dock appears.
        /// </summary>
        private void frmMain_Loaded(object sender, RoutedEventArgs e)
        {

            ((App)DorvolorChildApplication.Current).ApplicationInitialization();

            // build trace management controls
            cmbSelectedBoltonGender.Items.Add("Combined");
            // Index 0 ("Combined") is the fallback used whenever a trace's gender does not match
            // any entry, and it is forced for the African American standard.
            cmbSelectedBoltonGender.Items.Add("Female");
            cmbSelectedBoltonGender.Items.Add("Male");
            cmbSelectedBoltonEthnicity.Items.Add("African American");
            cmbSelectedBoltonEthnicity.Items.Add("Caucasian");
            // Setting the index raises cmbSelectedBoltonEthnicity_SelectionChanged. No dock exists
            // yet, so it returns at once, and the age limits stay at whatever the spinner already
            // had.
            cmbSelectedBoltonEthnicity.SelectedIndex = 1;

            // build superimposition control
            foreach (KeyValuePair<string, SuperimpositionLibraryItem> item in App.Superimpositionlibrary)
            {
                // Only the item's Name is listed. StartSuperImpositionCommandExecute and
                // cmbSuperimpositionLibrary_SelectionChanged later index
                // App.Superimpositionlibrary by this displayed text, so each Name has to equal its
                // dictionary key.
                cmbSuperimpositionLibrary.Items.Add(item.Value.Name);
            }
            if (cmbSuperimpositionLibrary.Items.Count > 0)
            {
                // The first library entry is preselected when any exist. The change handler does
                // nothing yet because no superimposition dock is open.
                cmbSuperimpositionLibrary.SelectedIndex = 0;
            }

            LoadAnalysisNames();
            // When fewer than two arguments are given, OpenTrace closes the window and no dock is
            // added, so the check below is skipped.
            OpenTrace();

            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                var tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;

                // A trace with no stored analysis falls back to App.SelectedAnalysis. IndexOf
                // returns -1 when that name is not in the list, which leaves the combo with no
                // selection.
                if (tmpDock.trace == null || tmpDock.trace.Analysis == null)
                {
                    // The cast relies on LoadAnalysisNames having assigned a List<string> as the
                    // ItemsSource.
                    var source = cmbSelectedAnalysis.ItemsSource as List<string>;
                    cmbSelectedAnalysis.SelectedIndex = source.IndexOf(App.SelectedAnalysis);
                }
            }


        }
        /// <summary>
        /// Calculates the Zoom level and move the zoomRect/zoomBrush to the correct spot.
        /// </summary>
        /// <param name="theDock">The DockWindowTrace Active Dock Window</param>
        /// <param name="MousePos">Mouse Position</param>
        private void RecalcZoom(DockWindowTrace theDock, Point MousePos)
        {

            // The brush shows the canvas (image plus structures) or the bare image, depending on
            // DisplayStructures. The offset of that element inside its parent is needed because
            // the canvas branch works in the parent's coordinate space.
            Vector theOffset;
            if (SettingsWrapper.Default.MelsaFenSettings.DisplayStructures)
            {
                zoomBrush.Visual = theDock.TheCanvas;
                theOffset = VisualTreeHelper.GetOffset(theDock.TheCanvas);
            }
            else
            {
                zoomBrush.Visual = theDock.TheImage;
                theOffset = VisualTreeHelper.GetOffset(theDock.TheImage);
            }

            if (SettingsWrapper.Default.MelsaFenSettings.DisplayStructures)
            {
                // Canvas branch: the mouse point is scaled by the dock's slider zoom and shifted
                // by the offset, and the box is centred by subtracting half its size. Example:
                // zoomRect 200×200, ZoomLevel 4, slider 2, mouse (100,50), offset (10,0) gives a
                // 50×50 box at (100·2+10−25, 50·2−25) = (185,75).
                zoomBrush.Viewbox = new Rect(
                MousePos.X * theDock.slider.Value + theOffset.X - zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2,
                MousePos.Y * theDock.slider.Value + theOffset.Y - zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2,

                zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel,
                zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel);
            }
            else
            {
                // Image branch: the mouse stays in image coordinates, so the slider divides the
                // box size instead of multiplying the position. With zoomRect 200, ZoomLevel 4,
                // slider 2 and mouse X 100, the width is 200/2/4 = 25 and X is 100 − 12.5 = 87.5.
                // ZoomLevel and the slider value must both be nonzero.
                zoomBrush.Viewbox = new Rect(
                MousePos.X - zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2 / theDock.slider.Value,
                MousePos.Y - zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2 / theDock.slider.Value,

                (zoomRect.ActualWidth / theDock.slider.Value) / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel,
                (zoomRect.ActualHeight / theDock.slider.Value) / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel);
            }

        }




        /// <summary>
        /// Same two formulas as the trace overload, but the offset always comes from the dock's
        /// view box. It does not set zoomBrush.Visual itself; StartSuperImpositionCommandExecute
        /// and tmpDock_Activated point the brush at theViewBox.
        /// </summary>
        private void RecalcZoom(DockWindowSuperImposition theDock, Point MousePos)
        {
            var theOffset = VisualTreeHelper.GetOffset(theDock.theViewBox);

            if (SettingsWrapper.Default.MelsaFenSettings.DisplayStructures)
            {
                zoomBrush.Viewbox = new Rect(
                MousePos.X * theDock.slider.Value + theOffset.X - zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2,
                MousePos.Y * theDock.slider.Value + theOffset.Y - zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2,

                zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel,
                zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel);
            }
            else
            {
                zoomBrush.Viewbox = new Rect(
                MousePos.X - zoomRect.ActualWidth / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2 / theDock.slider.Value,
                MousePos.Y - zoomRect.ActualHeight / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel / 2 / theDock.slider.Value,

                (zoomRect.ActualWidth / theDock.slider.Value) / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel,
                (zoomRect.ActualHeight / theDock.slider.Value) / SettingsWrapper.Default.MelsaFenSettings.ZoomLevel);
            }

        }




        #endregion

        #region App Code

        /// <summary>
        /// Opens the trace given on the command line in a new tracing dock
        /// </summary>
        private void OpenTrace()
        {
            
            // args[0] is the primary code, which names a folder under App.PathVpImaging. args[1]
            // is the trace file name inside that folder, and patdata.xml is read from the same
            // folder.
            string thePatData = "";
            string theTracePath = "";
            string theiDataPath = "";

            if (App.args.Length < 2)
            {
                // With fewer than two arguments the window is closed and the method returns before
                // any dock is built. Closing the window then shuts the application down through
                // frmMain_Closed.
                MessageBox.Show("This application requires a command line and should be launched from ViewPoint or Edge.", "MelsaFen");
                Close();
                return;
            }
            else
            {
                App.PrimaryCode = App.args[0];
                theiDataPath = Path.Combine(App.PathVpImaging, App.PrimaryCode);
                thePatData = Path.Combine(theiDataPath, "patdata.xml");
                theTracePath = Path.Combine(theiDataPath, App.args[1]);
            }
            // The trailing separator is added only after the Combine calls, so only Load receives
            // the separator-terminated folder path.
            if (!theiDataPath.EndsWith("\\")) theiDataPath += "\\";

            // All dock events are wired before Load. Calibration, per-structure completion,
            // landmark prompts, zoom and image effects then drive this window's side panel and
            // ribbon toggles.
            var tmpDock = new DockWindowTrace();
            tmpDock.StartCalibration += tmpDock_StartCalibration;
            tmpDock.StartCalibrationLateralFacial += tmpDock_StartCalibrationLateralFacial;
            tmpDock.DoneCalibrationLateralFacial += tmpDock_DoneCalibrationLateralFacial;
            tmpDock.DoneStructureTrace += tmpDock_DoneStructureTrace;
            tmpDock.DoneCalibration += tmpDock_DoneCalibration;
            tmpDock.ImageChanged += tmpDock_ImageChanged;
            tmpDock.ZoomChanged += tmpDock_ZoomChanged;
            tmpDock.LandmarkSelected += TmpDockLandmarkSelected;
            // The mouse-move hook is on the dock's canvas, so the zoom view follows the pointer
            // over the trace.
            tmpDock.TheCanvas.PreviewMouseMove += TheCanvas_PreviewMouseMove;
            tmpDock.Activated += tmpDock_Activated;
            tmpDock.DisplayAnalysis += tmpDock_DisplayAnalysis;
            tmpDock.HideAnalysis += tmpDock_HideAnalysis;
            tmpDock.ResetToolbarButtons += tmpDock_ResetToolbarButtons;

            // Called from Loaded, after the dock group has been laid out, so its ActualWidth and
            // ActualHeight carry real sizes for the initial fit.
            tmpDock.Load(DockWindowGroupMain.ActualWidth, DockWindowGroupMain.ActualHeight, thePatData, theTracePath, theiDataPath);

            Lastname = tmpDock.trace.LastName;
            Firstname = tmpDock.trace.FirstName;
            Timepoint = tmpDock.trace.Timepoint;
            // Title format is "MelsaFen - Last, First - Timepoint", built from the trace's patient
            // fields.
            this.Title = "MelsaFen - " + Lastname + ", " + Firstname + " - " + Timepoint;

            DockWindowGroupMain.Items.Add(tmpDock);
            tmpDock.IsSelected = true;
            tmpDock.FocusContent();
            // The zoom brush source follows the same DisplayStructures choice as RecalcZoom, so
            // the brush and the viewbox calculation refer to the same element.
            if (SettingsWrapper.Default.MelsaFenSettings.DisplayStructures)
            {
                zoomBrush.Visual = tmpDock.TheCanvas;
            }
            else
            {
                zoomBrush.Visual = tmpDock.TheImage;

            }
            // Positions the zoom view as if the mouse were at the origin until the first mouse
            // move arrives.
            RecalcZoom(tmpDock, new Point(0, 0));

            // The trace's age is clamped into the spinner's current range before it is assigned.
            // With limits 3 and 18, an age of 25 becomes 18 and an age of 1 becomes 3.
            int tmpAge = tmpDock.trace.BoltonAge;

            if (tmpAge <= intSelectedBoltonAge.MaxValue && tmpAge >= intSelectedBoltonAge.MinValue)
            {
                intSelectedBoltonAge.Value = tmpAge;
            }
            else if (tmpAge > intSelectedBoltonAge.MaxValue)
            {
                intSelectedBoltonAge.Value = intSelectedBoltonAge.MaxValue;
            }
            else
            {
                intSelectedBoltonAge.Value = intSelectedBoltonAge.MinValue;
            }

            // Gender is matched case-insensitively against the combo items. A trace gender of
            // "male" selects "Male" at index 2, and an unknown value falls back to index 0,
            // "Combined".
            bool tmpFoundGender = false;
            for (int i = 0; i < cmbSelectedBoltonGender.Items.Count; i++)
            {
                if (cmbSelectedBoltonGender.Items[i].ToString().ToUpper() == tmpDock.trace.BoltonGender.ToUpper())
                {
                    cmbSelectedBoltonGender.SelectedIndex = i;
                    tmpFoundGender = true;
                    break;
                }
            }
            if (!tmpFoundGender) cmbSelectedBoltonGender.SelectedIndex = 0;

            // A trace saved with ShowTrace set has its analysis shown straight away, without the
            // warning prompt.
            if (tmpDock.trace.ShowTrace)
            {
                tmpDock.ShowAnalysis(true, false);
            }

            // The three display toggles mirror the trace's flags, the same way
            // tmpDock_ResetToolbarButtons does later.
            cmdDisplayTrace.IsChecked = tmpDock.trace.ShowTrace;
            cmdDisplayBolton.IsChecked = tmpDock.trace.ShowBolton;
            cmdDisplayAnalysis.IsChecked = tmpDock.trace.ShowAnalysis;
            
        }

        /// <summary>
        /// Saves images to jpeg from xps
        /// </summary>
        /// <param name="xpsFileName">The name of the xps file to convert to jpeg</param>
        private void SaveXpsPageToJpeg(string xpsFileName)
        {
            // open xps file

            using (XpsDocument doc = new XpsDocument(@xpsFileName, FileAccess.Read))
            {
                // Every page of the XPS file is rendered and written as a JPEG next to it, named
                // by appending ".Page" plus the zero-based index and ".jpg" to the XPS path.
                FixedDocumentSequence fds = doc.GetFixedDocumentSequence();
                for (int i = 0; i < fds.DocumentPaginator.PageCount; i++)
                {

                    using (DocumentPage page = fds.DocumentPaginator.GetPage(i))
                    {

                        // XPS page sizes are in 1/96-inch units, so 300/96 = 3.125 scales to 300
                        // DPI. An 816×1056 letter page becomes a 2550×3300 pixel bitmap.
                        RenderTargetBitmap rtb = new RenderTargetBitmap((int)(page.Size.Width * 3.125), (int)(page.Size.Height * 3.125), 300d, 300d, PixelFormats.Pbgra32);
                        rtb.Render(page.Visual);
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        // JPEG quality is fixed at 50 on the encoder's 1–100 scale.
                        encoder.QualityLevel = 50;
                        encoder.Frames.Add(BitmapFrame.Create(rtb));
                        // FileMode.Create overwrites any JPEG of the same name left by an earlier
                        // report.
                        using (FileStream stm = new FileStream(xpsFileName + ".Page" + i + ".jpg", FileMode.Create, FileAccess.Write))
                        {
                            encoder.Save(stm);
                            stm.Close();
                        }
                    }
                }

                // The merged XPS is opened read-only here after CompileXpsDocs has closed its
                // package; the file cannot be read until that close.
                doc.Close();
            }


        }

        /// <summary>
        /// Creates or overwrites analysisFilename and merges the documents of every page file in
        /// App.xpsDocPaths, in list order, into one sequence.
        /// </summary>
        private void CompileXpsDocs(string analysisFilename)
        {
            var package = Package.Open(analysisFilename, FileMode.Create);
            var doc = new XpsDocument(package);
            var seqNew = new FixedDocumentSequence();

            // AddXPSDocuments only copies document references and keeps each source open in
            // pageXpsDocs, so the sources must stay open until Write has run.
            foreach (var path in App.xpsDocPaths) AddXPSDocuments(path, seqNew);

            var xpsWriter = XpsDocument.CreateXpsDocumentWriter(doc);
            xpsWriter.Write(seqNew);
            // The page documents are closed only after Write, then the list is cleared so the next
            // report starts empty.
            foreach (var pageDoc in pageXpsDocs) pageDoc.Close();
            pageXpsDocs.Clear();

            // The document and package are closed before the viewer and the JPEG export open the
            // file again.
            doc.Close();
            package.Close();
            ShowReportXpsViewer(analysisFilename);
            SaveXpsPageToJpeg(analysisFilename);
        }

        private void SaveReport(frmReportAnalysis saveForm, string xpsFilePath)
        {

            // The wait cursor stays set until ShowReportXpsViewer resets it after the final page
            // is merged.
            Mouse.OverrideCursor = Cursors.Wait;
            // create xps

            tmpPageName = Path.GetTempFileName();
            // Each page gets its own temporary file. The path is appended to App.xpsDocPaths, so
            // pages are merged in the order their SaveReport calls happen.
            App.xpsDocPaths.Add(tmpPageName);

            Package package = Package.Open(tmpPageName, FileMode.Create);
            XpsDocument doc = new XpsDocument(package);

            // layout correction
            Grid child = saveForm.theReportAnalysis;
            // A WPF element can have only one logical parent. The report grid is detached from its
            // window's Content before it is added to the FixedPage.
            if (child.Parent is Window)
            {
                ((Window)child.Parent).Content = null;
            }



            // 816×1056 is an 8.5×11 inch page at 96 units per inch.
            Size pageSize = new Size(816, 1056);

            // The grid is sized to the page minus its own margins. A 48-unit margin on every side
            // gives 720×960.
            Size visibleSize = new Size(816 - child.Margin.Left - child.Margin.Right, 1056 - child.Margin.Top - child.Margin.Bottom);

            child.Height = visibleSize.Height;
            child.Width = visibleSize.Width;

            // Wrap Layout so we can generate an xps doc
            FixedDocument fixedDoc = new FixedDocument();
            PageContent pageContent = new PageContent();
            FixedPage fixedPage1 = new FixedPage();


            // FixedPage and PageContent wrap the grid so the XPS writer can serialize it as a
            // single fixed page.
            fixedPage1.Children.Add(child);

            ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage1);
            fixedDoc.Pages.Add(pageContent);
            // The paginator's page size is set to the full letter size, so the page written to the
            // XPS file is 816×1056.
            fixedDoc.DocumentPaginator.PageSize = pageSize;

            XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(doc);
            xpsWriter.Write(fixedDoc);
            // The writer must finish before the document and then the package are closed, or the
            // page file is left incomplete.
            doc.Close();
            package.Close();
        }

        private void ShowReportXpsViewer(string analysisFilename)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The viewer receives the merged report, the temporary trace image file and the
            // patient fields shown with it.
            frmReportViewer frm = new frmReportViewer(analysisFilename, App.AnalysisTempImageFilename, Firstname, Lastname, Timepoint);
            frm.Show();
            // Resets the wait cursor set by GenerateReport and SaveReport.
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Generates a report
        /// </summary>
        /// <param name="onlyFirstPage">Only shows the first page of structures on the report</param>
        private void GenerateReport(bool onlyFirstPage)
        {
            // Only a trace dock with a loaded trace can produce a report. Other dock types return
            // without doing anything.
            if (DockWindowGroupMain.SelectedDockWindow == null) return;

            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                var tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                if (tmpDock.trace == null) return;

                // Temp filename for Image Output
                var AnalysisPath = Path.GetTempFileName();
                App.AnalysisTempFilenames.Add(AnalysisPath);

                // Marking the trace dirty means closing the window afterwards will prompt to save
                // it.
                tmpDock.trace.Dirty = true;
                // When no analysis is attached, SetAnalysisVisual tries to show one. If there is
                // still none, the report stops here, after the temporary file was already
                // registered.
                if (tmpDock.trace.Analysis == null) SetAnalysisVisual(true, false);
                if (tmpDock.trace.Analysis == null) return;

                Mouse.OverrideCursor = Cursors.Wait;
                // The trace images are written to App.AnalysisTempImageFilename and AnalysisPath
                // before paging begins, and the report windows and viewer read them from there.
                tmpDock.trace.SaveImages(App.AnalysisTempImageFilename, true, tmpDock.trace, AnalysisPath);


                int lineCount;
                int linesLeft;
                int lastPage;

                XmlDocument analysisXml = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external DTDs or entities
                // referenced by the analysis file.
                analysisXml.XmlResolver = null;
                XmlDocument xmlDocumentCopy = new XmlDocument();
                XPathNodeIterator iterator;
                bool printTraceOnLastPage = false;
                // Clears the page list from any earlier report so only this report's pages are
                // merged.
                App.xpsDocPaths.Clear();

                try
                {
                    analysisXml.Load(tmpDock.trace.Analysis.AnalysisSavedFilepath);
                }
                catch (FileNotFoundException ex)
                {
                    // A missing saved analysis file is reported through App.CriticalFileMissing,
                    // and processing continues with the empty document.
                    App.CriticalFileMissing(ex); // continue even if this file has gone missing
                }
                
                var nav = analysisXml.CreateNavigator();
                // descendant::Measurement from the document node selects every Measurement element
                // at any depth, in document order.
                iterator = nav.Select("descendant::Measurement");

                // this re-creates the Analysis nodes so that we can generate documents
                var declaration = xmlDocumentCopy.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDocumentCopy.AppendChild(declaration);

                // copying the analysis nodes, measurements without their children
                var analysisNode = xmlDocumentCopy.AppendChild(xmlDocumentCopy.CreateElement("Analysis"));
                foreach (var domNode in analysisXml.SelectNodes("/Analysis/*").Cast<XmlNode>())
                {
                    if (domNode.Name != "Measurements") analysisNode.AppendChild(xmlDocumentCopy.ImportNode(domNode, true));
                    else analysisNode.AppendChild(xmlDocumentCopy.ImportNode(domNode, false));
                }


                lastPage = 0;

                // collect the measurement nodes
                var list = new List<object>();
                while (iterator.MoveNext()) list.Add(iterator.Current.UnderlyingObject);

                string lastGroup = "";

                // A group heading string is inserted before each Measurement whose Group differs
                // from the previous one. For groups A, A, B the list becomes "A", m1, m2, "B", m3,
                // so five lines. Insert(i++, …) leaves i on the node, and the loop's own increment
                // steps past it.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is XmlNode xmlNode)
                    {
                        // InnerText is read without a null check, so every Measurement must have a
                        // Group child. Groups are compared only with the previous node, so A, B, A
                        // yields three headings.
                        var group = xmlNode.SelectSingleNode("./Group").InnerText;
                        if (group != lastGroup) list.Insert(i++, lastGroup = group);
                    }
                }

                // pre-processing before generating report
                lineCount = list.Count;

                // Forcing lastPage = 0 and linesLeft = 0 yields exactly one page, holding the first
                // 40 lines, with no trace-overflow page added.
                if (onlyFirstPage)
                {
                    lastPage = 0;
                    linesLeft = 0;
                }
                else
                {
                    // With lineCount = 95 and 40 lines per page, lastPage = 2 and linesLeft = 15,
                    // so the loop below emits pages 0, 1 and 2. When the count is an exact
                    // multiple, for example 80, lastPage = 2 and linesLeft = 0, and page 2 gets no
                    // measurement lines.
                    lastPage = lineCount / _linesPerPage;
                    linesLeft = lineCount - lastPage * _linesPerPage;
                }

                // The factor sets how full the last page may be before the trace needs a page of
                // its own.
                var factor = App.PrintTraceOnReport ? 0.6 : 1.0;

                // When PrintTraceOnReport is set the threshold is 0.6 × 40 = 24 lines. With 70
                // lines, lastPage = 1 and linesLeft = 30, which is more than 24, so lastPage
                // becomes 2 and page 2 (Skip 80) carries only the trace. Without the trace the
                // threshold is 40, which linesLeft (at most 39) never exceeds, so no page is added.
                if (linesLeft > _linesPerPage * factor) lastPage++; // not enough space left for printing the traces, print them on a new page

                for (int i = 0; i <= lastPage; i++)
                {
                    // Page i covers list entries i·40 up to i·40+39. Headings are dropped by the
                    // Where clause, so a page with two headings carries 38 measurements.
                    var skipLines = i * _linesPerPage; // lines to skip for this page
                    var lines =
                        list
                        .Skip(skipLines)
                        .Take(_linesPerPage)
                        .Where(line => line is XmlNode);

                    // The same xmlDocumentCopy instance is passed to every page window and
                    // refilled on the next pass of this loop.
                    var root = xmlDocumentCopy.SelectSingleNode("/Analysis/Measurements");
                    root.RemoveAll();

                    foreach (var line in lines) root.AppendChild(xmlDocumentCopy.ImportNode(line as XmlNode, true));

                    // The trace flag becomes true only on the last page, and only when
                    // App.PrintTraceOnReport is set.
                    if (i == lastPage && App.PrintTraceOnReport) printTraceOnLastPage = true;

                    // IsLastPage marks the window whose DoneReport triggers the merge. Each window
                    // is shown non-modally and reports through ReportPage_Rendered.
                    var reportWin = new frmReportAnalysis(xmlDocumentCopy, AnalysisPath, App.AnalysisTempImageFilename, printTraceOnLastPage) { IsLastPage = i == lastPage };
                    reportWin.DoneReport += ReportPage_Rendered;
                    reportWin.Show();                }


            }
        }

        #endregion

        #region Tracing Code
        /// <summary>
        /// Opens the non-modal effects dialog for the selected trace dock. Any other dock type is
        /// ignored.
        /// </summary>
        private void LaunchDialog_Effects(object sender, RoutedEventArgs e) 
        {
            

            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                frmEffects frm = new frmEffects((DockWindowTrace)DockWindowGroupMain.SelectedDockWindow);
                frm.Show();
            }
        }

        /// <summary>
        /// The effect toggles are read from the selected trace dock, not from the sender, so an
        /// ImageChanged from a superimposition dock changes nothing.
        /// </summary>
        private void tmpDock_ImageChanged(object sender, EventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                cmdEqualize.IsChecked = tmpDock.EffectEqualize;
                cmdSharpen.IsChecked = tmpDock.EffectSharpen;
                cmdMedian.IsChecked = tmpDock.EffectMedian;
                cmdEmboss.IsChecked = tmpDock.EffectEmboss;
            }
        }

        #endregion

        #region Landmarks
        /// <summary>
        /// A Calibration value of 1 means calibration is in progress. Marking the preview event
        /// handled stops the bubbling MouseLeftButtonUp, so lstStructures_MouseLeftButtonUp does
        /// not restart a structure mid-calibration.
        /// </summary>
        private void lstStructures_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // while calibrating, don't allow selecting structures by clicking on them
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace && ((DockWindowTrace)DockWindowGroupMain.SelectedDockWindow).trace.Calibration == 1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clicking a structure retraces it. Unfinished structures are dropped, then the clicked
        /// one is removed from the canvas and from the trace.
        /// </summary>
        private void lstStructures_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                if (lstStructures.SelectedValue != null)
                {
                    tmpDock.RemoveUnfinishedStructures();
                    if (tmpDock.trace.Structures.ContainsKey(lstStructures.SelectedValue.ToString()))
                    {
                        tmpDock.trace.Structures[lstStructures.SelectedValue.ToString()].RemoveCanvas(tmpDock.TheCanvas);
                        tmpDock.trace.Structures.Remove(lstStructures.SelectedValue.ToString());

                    }
                    // The index is moved back one because StartTraceNextStructure searches from
                    // SelectedIndex+1. Clicking index 5 sets 4, and the search starts at 5, which
                    // is now untraced. Clicking index 0 sets −1, and the search starts at 0.
                    lstStructures.SelectedIndex--;
                    StartTraceNextStructure();
                }
            }
        }



        /// <summary>
        /// Advances tracing to the next structure in lstStructures that the trace does not yet
        /// contain. While Calibration is 1, calibration is run instead. When nothing is left, it
        /// stops and starts the lateral facial calibration.
        /// </summary>
        private void StartTraceNextStructure()
        {
            cmdStartTrace.IsChecked = true;
            // Structures remain only while the selection is before the last item. SelectedIndex −1
            // passes for any non-empty list, so the search starts at the first item.
            if (lstStructures.SelectedIndex < lstStructures.Items.Count - 1)
            {
                if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
                {
                    DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                    lstAnalysis.Visibility = Visibility.Hidden;
                    GridSuperimposition.Visibility = Visibility.Hidden;
                    sampleImage.Visibility = Visibility.Visible;
                    ImageDescription.Visibility = Visibility.Visible;
                    Trace tmpTrace = tmpDock.trace;
                    // Any tracing step marks the trace dirty, so closing the window prompts to
                    // save it.
                    tmpTrace.Dirty = true;

                    if (tmpTrace.Calibration == 1)
                    {
                        // Calibration comes first. When DoneCalibration fires,
                        // tmpDock_DoneCalibration calls back here to pick the first structure.
                        tmpDock.StartCalibrate();
                    }
                    else
                    {

                        // next structure that isn't in the structures list
                        bool foundNext = false;

                        // Structures already present in trace.Structures are skipped, so a partly
                        // traced list resumes at the first gap after the selection.
                        for (int i = lstStructures.SelectedIndex + 1; i < lstStructures.Items.Count; i++)
                        {
                            if (!tmpTrace.Structures.ContainsKey(lstStructures.Items[i].ToString()))
                            {
                                lstStructures.SelectedIndex = i;
                                foundNext = true;
                                break;
                            }
                        }

                        if (!foundNext)
                        {
                            StopTracing(true);
                            return;
                        }

                        // build the structure
                        string structureName = lstStructures.SelectedValue.ToString();
                        // Structure.ByName supplies a template. The clone is built with the
                        // trace's calibration and attached to the canvas before it is added under
                        // its name and traced.
                        CurrentStructure = Structure.ByName(structureName);
                        if (!tmpDock.trace.Structures.ContainsKey(structureName))
                        {
                            var cloneStructure = CurrentStructure.Clone(tmpDock.trace.Calibration);
                            cloneStructure.SetCanvas(tmpDock.TheCanvas);
                            tmpDock.trace.Structures.Add(structureName, cloneStructure);
                        }
                        tmpDock.StartTrace(lstStructures.SelectedValue.ToString());
                    }
                    tmpDock.FocusContent();
                }
            }
            else if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                StopTracing(true);
            }
        }

        /// <summary>
        /// Ends tracing. The dock's trace mode is stopped, the structure prompt is cleared, and the
        /// analysis is recomputed and shown. When the flag is true, the lateral facial calibration
        /// starts next; its completion event leads to StopCalibrationLateralFacial.
        /// </summary>
        private void StopTracing(bool EnableCalibrateAfterDone)
        {
            cmdStartTrace.IsChecked = false;

            DockWindowTrace tmpDock = DockWindowGroupMain.SelectedDockWindow as DockWindowTrace;
            if (tmpDock != null) tmpDock.StopTrace();

            lstStructures.SelectedIndex = -1;
            ImageDescription.Text = "";
            sampleImage.Source = null;
            // Called with null arguments only to run SetAnalysis again on the selected analysis,
            // so it includes the structures just traced.
            cmbSelectedAnalysis_SelectionChanged(null, null);

            // Sometimes done Tracing is launched before the Analysis Combo Box has Interacted with the analysis
            DisplayDockAnalysis(tmpDock);

            // StartTraceCommandExecute passes false when the user stops by hand, so the lateral
            // facial step follows only when the end of the list is reached.
            if (EnableCalibrateAfterDone && tmpDock != null) tmpDock.StartCalibrateLateralFacial();
        }


        /// <summary>
        /// Ends the lateral facial step. The structure prompt and sample image are cleared and
        /// hidden, and the analysis list is shown in their place.
        /// </summary>
        private void StopCalibrationLateralFacial()
        {
            lstStructures.SelectedIndex = -1;
            ImageDescription.Text = "";
            sampleImage.Source = null;
            lstAnalysis.Visibility = System.Windows.Visibility.Visible;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Hidden;
            ImageDescription.Visibility = Visibility.Hidden;
            cmdStartTrace.IsChecked = false;
        }

        /// <summary>
        /// Each completed structure moves straight on to the next untraced one.
        /// </summary>
        private void tmpDock_DoneStructureTrace(object sender, EventArgs e)
        {
            StartTraceNextStructure();
        }

        /// <summary>
        /// Recentres the zoom view at the origin after the trace dock's zoom changes.
        /// Superimposition docks also raise this event, but the selected-dock check ignores them.
        /// </summary>
        private void tmpDock_ZoomChanged(object sender, EventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                RecalcZoom(tmpDock, new Point(0, 0));

            }
        }

        /// <summary>
        /// Shows the prompt for the landmark being placed: an optional sound, a sample image and a
        /// text description.
        /// </summary>
        private void TmpDockLandmarkSelected(object source, string landmarkname, string soundpath, string imagepath, string description)
        {
            if (SettingsWrapper.Default.MelsaFenSettings.AudioPrompts)
            {
                try
                {
                    // Sound is played only when AudioPrompts is enabled. Any failure, such as a
                    // missing file, is ignored.
                    System.Media.SoundPlayer tmpSound = new System.Media.SoundPlayer(soundpath);
                    tmpSound.Play();
                }
                catch (Exception)
                {
                }
            }
            try
            {
                var src = new BitmapImage();
                src.BeginInit();
                // OnLoad reads the whole image during EndInit, so the image file is not held open
                // afterwards. A bad path or image leaves the sample empty.
                src.CacheOption = BitmapCacheOption.OnLoad;
                src.UriSource = new System.Uri(imagepath);
                src.EndInit();
                sampleImage.Source = src;
            }
            catch
            {
                sampleImage.Source = null;
            }
            ImageDescription.Text = description;

        }

        /// <summary>
        /// Switches the side panel from the analysis list to the prompt image and description while
        /// calibration runs.
        /// </summary>
        private void tmpDock_StartCalibration(object sender, EventArgs e)
        {
            this.cmdStartTrace.IsChecked = true;
            this.lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Visible;
            ImageDescription.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// In Bolton mode, calibration ends in loading and showing the Bolton overlay instead of
        /// tracing structures. A sender that is not a trace dock just continues tracing.
        /// </summary>
        private void tmpDock_DoneCalibration(object sender, EventArgs e)
        {
            if (sender is DockWindowTrace)
            {
                var dock = sender as DockWindowTrace;

                if (dock.ModeBolton)
                {
                    cmdStartTrace.IsChecked = false;
                    dock.trace.LoadBolton();
                    dock.ModeBoltonOn();
                }
                else
                {
                    StartTraceNextStructure();
                }
            }
            else
            {
                StartTraceNextStructure();
            }
        }

        /// <summary>
        /// Same panel state as tmpDock_StartCalibration, for the lateral facial calibration step.
        /// </summary>
        private void tmpDock_StartCalibrationLateralFacial(object sender, EventArgs e)
        {
            this.cmdStartTrace.IsChecked = true;
            this.lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Visible;
            ImageDescription.Visibility = Visibility.Visible;
        }

        private void tmpDock_DoneCalibrationLateralFacial(object sender, EventArgs e)
        {
            StopCalibrationLateralFacial();
        }

        /// <summary>
        /// Points the zoom brush at the activated dock's visual. Trace docks follow
        /// DisplayStructures; superimposition docks use the view box of
        /// currentDockWindowSuperimposition.
        /// </summary>
        private void tmpDock_Activated(object sender, RoutedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
            DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
            
            if (SettingsWrapper.Default.MelsaFenSettings.DisplayStructures)
            {
                zoomBrush.Visual = tmpDock.TheCanvas;
            }
            else
            {
                zoomBrush.Visual =  tmpDock.TheImage;
            }
        }
            else if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {

                if (currentDockWindowSuperimposition == null) return;
            zoomBrush.Visual = currentDockWindowSuperimposition.theViewBox;
            }
        }

        private void tmpDock_Closed(object sender, RoutedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
            }
            else if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                DockWindowSuperImposition tmpDock = currentDockWindowSuperimposition;
               
            }
        }

        /// <summary>
        /// Canvases of trace docks and view boxes of superimposition docks both raise this. The
        /// position is taken relative to the selected dock's element, not the sender, and the zoom
        /// view is recentred on it.
        /// </summary>
        private void TheCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
            Point MousePos = e.MouseDevice.GetPosition(((DockWindowTrace)DockWindowGroupMain.SelectedDockWindow).TheCanvas);
            RecalcZoom((DockWindowTrace)DockWindowGroupMain.SelectedDockWindow, MousePos);
        }
            else if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                if (currentDockWindowSuperimposition == null) return;
            Point MousePos = e.MouseDevice.GetPosition(currentDockWindowSuperimposition.theViewBox);
                RecalcZoom(currentDockWindowSuperimposition, MousePos);
        }
        }



        #endregion

        #region Bolton
        /// <summary>
        /// Uses the sender rather than the selected dock, so the toggles reflect whichever trace
        /// dock raised the event.
        /// </summary>
        private void tmpDock_ResetToolbarButtons(object sender, EventArgs e)
        {

            if (sender is DockWindowTrace)
            {
                var tmpDock = sender as DockWindowTrace;
                cmdDisplayTrace.IsChecked = tmpDock.trace.ShowTrace;
                cmdDisplayBolton.IsChecked = tmpDock.trace.ShowBolton;
                cmdDisplayAnalysis.IsChecked = tmpDock.trace.ShowAnalysis;
            }
        }
        #endregion


        #region Analysis Code
        /// <summary>
        /// Always turns the trace display on, then shows or hides the analysis. DisplayWarning is
        /// passed through to the dock's ShowAnalysis. Only trace docks are affected.
        /// </summary>
        public void SetAnalysisVisual(bool ShowAnalysis, bool DisplayWarning)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {

            DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
            tmpDock.trace.ShowTrace = true;

            if (ShowAnalysis)
            {
                tmpDock.ShowAnalysis(true, DisplayWarning);
                cmdDisplayAnalysis.IsChecked = true;

            }
            else
            {
                tmpDock.ShowAnalysis(false, DisplayWarning);
                cmdDisplayAnalysis.IsChecked = false;
            }

            cmdDisplayTrace.IsChecked = tmpDock.trace.ShowTrace;
            cmdDisplayBolton.IsChecked = tmpDock.trace.ShowBolton;
        }
        }

        /// <summary>
        /// Shows the Analysis Grid on the Tracing Dock
        /// </summary>
        /// <param name="tmpDock">The Tracing Dock</param>
        private void DisplayDockAnalysis(DockWindowTrace tmpDock)
        {
            // The view is created before the null check, and it is discarded when no analysis is
            // attached.
            CollectionViewSource viewSource = new CollectionViewSource();

            if (tmpDock.trace.Analysis == null) return;

            // hide structures with no value (not traced or error condition)
            viewSource.Source = tmpDock.trace.Analysis.AnalysisData.Values.Where(v => v.RangeOutput != "None");

            viewSource.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            lstAnalysis.ItemsSource = viewSource.View;
            // Showing the analysis hides the superimposition grid and the structure prompt. This
            // panel shows one of those three at a time.
            lstAnalysis.Visibility = System.Windows.Visibility.Visible;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Hidden;
            ImageDescription.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the analysis list of the selected trace dock, whichever dock raised the event.
        /// </summary>
        private void tmpDock_DisplayAnalysis(object sender, EventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
            DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
            DisplayDockAnalysis(tmpDock);
            }
        }

        private void tmpDock_HideAnalysis(object sender, EventArgs e)
        {
            lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ReportAnalysisCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // false means every page of measurements is produced, not just the first.
            GenerateReport(false);
        }

        #endregion

        #region Support/Help

        /// <summary>
        /// Help opens non-modally, while About is modal and blocks the main window until it is
        /// closed.
        /// </summary>
        private void HelpCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var frm = new WindowHelp(HelpWindowProgramType.MelsaFen);
            frm.Show();
        }
        private void AboutCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        #endregion

        #region Dock Handling Code

        private void lstStructures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpWindow = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
            }
        }

        /// <summary>
        /// Reconfigures the side panel and ribbon tab for the newly selected dock. Superimposition
        /// docks get the timepoint and superimposition lists on ribbon tab 1. Trace docks get the
        /// analysis combo matched to their trace on tab 0. Other dock types leave everything
        /// unchanged.
        /// </summary>
        private void DockWindowGroupMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is DockWindowSuperImposition)
            {
                dockStructures.IsAutoHide = true;
                DockWindowSuperImposition tmpDock;
                tmpDock = (DockWindowSuperImposition)e.AddedItems[0];
            
                currentDockWindowSuperimposition = tmpDock;
                // SwitchingTo stays true while the timepoint and superimposition lists are rebuilt
                // and is cleared at the end of this branch.
                tmpDock.SwitchingTo = true;

                // Each timepoint already added to the dock is marked Selected. If traces T1 and T3
                // were added, the list shows T1 and T3 ticked, matched by Timepoint text only.
                var tmpList = App.BuildTimepointList(tmpDock.DataPath);

                // timepoints
                foreach (Trace tmpTrace in tmpDock.AddedTraces)
                {
                    foreach (TimepointStruct tmpTimepoint in tmpList)
                    {
                        if (tmpTrace.Timepoint == tmpTimepoint.Timepoint)
                        {
                            tmpTimepoint.Selected = true;
                            break;
                        }
                    }
                }
                lstTimepoints.ItemsSource = tmpList;

                // superimpositions
                tmpDock.DisplaySuperimpositionsList();

                GridSuperimposition.Visibility = System.Windows.Visibility.Visible;
                sampleImage.Visibility = Visibility.Hidden;
                ImageDescription.Visibility = Visibility.Hidden;
                lstAnalysis.Visibility = Visibility.Hidden;

                cmdSuperimpositionDisplayBolton.IsChecked = tmpDock.ShowBolton;
                cmdSuperimpositionDisplayTrace.IsChecked = tmpDock.ShowTrace;

                this.MainRibbon.SelectedIndex = 1;
                tmpDock.SwitchingTo = false;
            }
            else if (e.AddedItems.Count > 0 && e.AddedItems[0] is DockWindowTrace)
            {
                
                DockWindowTrace tmpDock;
                tmpDock = (DockWindowTrace)e.AddedItems[0];
                // Trace docks keep the structures panel pinned, while superimposition docks
                // auto-hide it.
                dockStructures.IsAutoHide = false;
                GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
                sampleImage.Visibility = Visibility.Visible;
                ImageDescription.Visibility = Visibility.Visible;
                // Selecting the trace's analysis by name raises
                // cmbSelectedAnalysis_SelectionChanged. When no item matches, the previous
                // selection stays.
                for (int i = 0; i < cmbSelectedAnalysis.Items.Count; i++)
                {
                    if (cmbSelectedAnalysis.Items[i].ToString() == tmpDock.trace.AnalysisName)
                    {
                        cmbSelectedAnalysis.SelectedIndex = i;
                        break;
                    }
                }
                if (tmpDock.trace.Analysis != null)
                {
                    lstAnalysis.Visibility = Visibility.Visible;
                    sampleImage.Visibility = Visibility.Hidden;
                    ImageDescription.Visibility = Visibility.Hidden;
                }


                this.MainRibbon.SelectedIndex = 0;
            }
        }

        #endregion

        #region Superimposition

        /// <summary>
        /// Opens a new superimposition dock for the patient in args[0], using the selected library
        /// item. Without a library selection nothing happens.
        /// </summary>
        private void StartSuperImpositionCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (cmbSuperimpositionLibrary.SelectedValue == null) return;
            this.lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Hidden;
            ImageDescription.Visibility = Visibility.Hidden;

            string thePatData = "";
            string theiDataPath = "";

            if (App.args.Length == 0)
            {
                MessageBox.Show("This application requires a command line and should be launched from ViewPoint or Edge.", "MelsaFen");
                Close();
            }
            else
            {
                App.PrimaryCode = App.args[0];
                thePatData = Path.Combine(App.PathVpImaging, App.PrimaryCode, "patdata.xml");
                theiDataPath = Path.Combine(App.PathVpImaging, App.PrimaryCode);
            }
            if (!theiDataPath.EndsWith("\\")) theiDataPath += "\\";

            // loadingSuperimposition stays true until the new dock is loaded, added, selected and
            // fitted, so list handlers do not act on the partly built dock.
            loadingSuperimposition = true;
            var tmpDock = new DockWindowSuperImposition();
            // thecounter receives the number of docks already open before this one is added.
            tmpDock.thecounter = DockWindowGroupMain.Items.Count;

            tmpDock.Closed += tmpDock_Closed;
            tmpDock.Activated += tmpDock_Activated;
            tmpDock.ImageChanged += tmpDock_ImageChanged;
            tmpDock.ZoomChanged += tmpDock_ZoomChanged;
            tmpDock.theViewBox.PreviewMouseMove += TheCanvas_PreviewMouseMove;


            // get the current selected item in superimposition combo box to pass to the function
            var SuperItem = App.Superimpositionlibrary[cmbSuperimpositionLibrary.SelectedValue.ToString()];
            tmpDock.Load(DockWindowGroupMain.ActualWidth, DockWindowGroupMain.ActualHeight, thePatData, theiDataPath, SuperItem);

            DockWindowGroupMain.Items.Add(tmpDock);
            tmpDock.IsSelected = true;
            tmpDock.FocusContent();

            // Update ZoomBrush/Zoom RecTangle
            zoomBrush.Visual = tmpDock.theViewBox;
            RecalcZoom(tmpDock, new Point(0, 0));
            loadingSuperimposition = false;
        }


        #endregion

        /// <summary>
        /// Called once per report page window. The handler is removed first, so a second DoneReport
        /// from the same window is not saved twice. Merging starts when the window flagged
        /// IsLastPage reports, using the paths App.xpsDocPaths holds at that moment.
        /// </summary>
        private void ReportPage_Rendered(object sender, EventArgs e)
        {
            var senderReport = sender as frmReportAnalysis;

            senderReport.DoneReport -= ReportPage_Rendered;
            SaveReport(senderReport);
            
            if ((sender as frmReportAnalysis).IsLastPage)
            {
                CompileXpsDocs(senderReport.AnalysisFilename);
            }
               
        }

        /// <summary>
        /// Uses the window's own AnalysisFilename as the path argument.
        /// </summary>
        private void SaveReport(frmReportAnalysis saveForm)
        {
            SaveReport(saveForm, saveForm.AnalysisFilename);
        }

        #region XPS and Analysis Printing

        /// <summary>
        /// Adds the documents of an xps file to a fixed document sequence
        /// </summary>
        /// <param name="sourceDocument">The xps file whose documents are added</param>
        /// <param name="seqNew">The sequence receiving the documents</param>
        public void AddXPSDocuments(string sourceDocument, FixedDocumentSequence seqNew)
        {
            // Copies the Source and BaseUri of each document reference, so the merged sequence
            // refers to documents inside the source package. That package is kept open in
            // pageXpsDocs until CompileXpsDocs has written.
            try
            {
                XpsDocument xpsOldDoc = new XpsDocument(@sourceDocument, FileAccess.Read);

                FixedDocumentSequence fixDsPrev = xpsOldDoc.GetFixedDocumentSequence();
                foreach (DocumentReference doc in fixDsPrev.References)
                {
                    DocumentReference docNew = new DocumentReference();
                    ((System.Windows.Markup.IUriContext)docNew).BaseUri = ((System.Windows.Markup.IUriContext)doc).BaseUri;
                    docNew.Source = doc.Source;
                    seqNew.References.Add(docNew);
                }

                // A file that is not a valid XPS package throws FileFormatException and is
                // skipped, so the merged report simply lacks those pages.
                pageXpsDocs.Add(xpsOldDoc);
            }
            catch (FileFormatException xpsexception) { }
        }

        #endregion

        #region Command Handling

        #region tmpDock_Change Color
        /// <summary>
        /// Recolours the selected timepoint. The picker starts from the current colour, and on OK
        /// the new brush goes to the timepoint entry, to matching superimposition traces and to
        /// open trace docks. A timepoint must be selected, because the selected item is cast
        /// without a check.
        /// </summary>
        private void TimepointsContextMenu_ChangeColor_Click(object sender, RoutedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                if (currentDockWindowSuperimposition == null) return;
            if (lstSuperimpositions.SelectedValue != null && 
                    !loadingSuperimposition &&
                    currentDockWindowSuperimposition.SelectedTrace != null)
                {

                   

                    // show the color picker dialog
                    var tmpDialog = new Dorvolor.Client.Controls.ClientControls.ColorPickerDialog();
                    TimepointStruct tmpTimepointStruct = (TimepointStruct)lstTimepoints.SelectedItem;
                    tmpDialog.StartingColor = tmpTimepointStruct.Color.Color;
                    tmpDialog.Owner = this;
                    if (tmpDialog.ShowDialog() == true)
                    {
                        // user clicked OK button, handle changes

                        // build a new brush with the selected color
                        SolidColorBrush tmpBrush = new SolidColorBrush(tmpDialog.SelectedColor);
                        tmpTimepointStruct.Color = tmpBrush;

                        // update the superimposition trace for the selected timepoint
	                        foreach (Trace tmpTrace in currentDockWindowSuperimposition.AddedTraces)
	                        {
	                            // Superimposition traces are matched by Timepoint alone. Open
	                            // trace docks below must match both Timepoint and TimepointDate.
	                            if (tmpTrace.Timepoint == tmpTimepointStruct.Timepoint)
	                            {
                                    tmpTrace.TimepointColor = tmpBrush;
                                    tmpTrace.ChangeColor(tmpBrush);
	                            }
	                        }


                        // update any tracing window
                        Boolean TmpDockFound = false;
                        foreach (DockWindow tmpItem in DockWindowGroupMain.Items)
                        {
                            if (tmpItem is DockWindowTrace)
                            {
                                var tmpDock = (DockWindowTrace)tmpItem;
                                if (tmpDock.trace.Timepoint == tmpTimepointStruct.Timepoint &&
                                    tmpDock.trace.TimepointDate == tmpTimepointStruct.TimepointDate)
                                {

                                    tmpDock.trace.TimepointColor = tmpBrush;
                                    TmpDockFound = true;
                                }
                            }
                        }

                        // if no tracing window, save the selected trace file
                        if (!TmpDockFound)
                        {
                            currentDockWindowSuperimposition.SelectedTrace.Save();
                        }  

                    
                }
                }
            }
        }
        #endregion
        #region remove/rename from lstSuperimpositions


        /// <summary>
        /// Delete and Rename act on the current superimposition dock's selection and do nothing
        /// when no superimposition dock has been selected yet.
        /// </summary>
        private void SuperimpositionsContextMenu_Delete_Click(object sender, RoutedEventArgs e)
        {
            if (currentDockWindowSuperimposition == null) return;
            currentDockWindowSuperimposition.DeleteSelected();
        }

        private void SuperimpositionsContextMenu_Rename_Click(object sender, RoutedEventArgs e)
        {
            if (currentDockWindowSuperimposition == null) return;
            currentDockWindowSuperimposition.RenameSelected();
        }

        #endregion

        #region Calibrate Selection Changed - clpTimepoint / lstSuperimpositions_SelectionChanged

        /// <summary>
        /// The check box sits in the timepoint item template, so its TemplatedParent's content is
        /// the TimepointStruct. AddTrace loads that timepoint's trace with the selected analysis.
        /// An analysis must be selected, because SelectedValue is used without a check.
        /// </summary>
        private void chkTimepoint_Checked(object sender, RoutedEventArgs e)
        {

            var tmpButton = sender as System.Windows.Controls.CheckBox;
            var tmp = (TimepointStruct)(tmpButton.TemplatedParent as ContentPresenter).Content;

            if (currentDockWindowSuperimposition != null)
            {
                currentDockWindowSuperimposition.FocusContent();
                if (!currentDockWindowSuperimposition.AddTrace(tmp.Filename, tmp.Timepoint, tmp.Color, cmbSelectedAnalysis.SelectedValue.ToString()))
                {
                    // When AddTrace returns false, the box is unticked again. That raises
                    // Unchecked, which calls RemoveTrace for the same timepoint.
                    tmpButton.IsChecked = false;
                }
            }

        }

        private void chkTimepoint_Unchecked(object sender, RoutedEventArgs e)
        {          
            var tmp = (TimepointStruct)(((System.Windows.Controls.CheckBox)(sender)).TemplatedParent as ContentPresenter).Content;

            if (currentDockWindowSuperimposition != null)
            {
                // Focus goes to the selected dock before the trace is removed from the current
                // superimposition dock.
                DockWindowGroupMain.SelectedDockWindow.FocusContent();
                currentDockWindowSuperimposition.RemoveTrace(tmp.Timepoint);
            }
        }

        /// <summary>
        /// Changes the selected timepoint in the superimposition dock
        /// </summary>
        private void lstTimepoints_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                if (currentDockWindowSuperimposition == null) return;
                // Changes made while a superimposition dock is loading are ignored.
                if (lstTimepoints.SelectedValue != null && !loadingSuperimposition)
                {
                    currentDockWindowSuperimposition.SetSelectedTimepoint(((TimepointStruct)lstTimepoints.SelectedValue).Timepoint);
                    currentDockWindowSuperimposition.FocusContent();
                }
            }
        }

        /// <summary>
        /// Changes the selected superimposition in the superimposition dock
        /// </summary>
        private void lstSuperimpositions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (AddingNewSuperimposition) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                if (currentDockWindowSuperimposition == null) return;
            // The selected item is cast to Superimposition, so the list's items must be of that
            // type.
            if (lstSuperimpositions.SelectedValue != null && !loadingSuperimposition)
            {
                currentDockWindowSuperimposition.SetSelectedSuperimposition((Superimposition)lstSuperimpositions.SelectedValue);

            }
            }
        }

        #endregion

        #region Analysis Selection Changed - cmbSelectedAnalysis_SelectionChanged
        /// <summary>
        /// Trace docks get the analysis applied and the list shown only when it produced data;
        /// otherwise the list is hidden. Superimposition docks just receive the analysis name.
        /// StopTracing calls this with null arguments, which are never read.
        /// </summary>
        private void cmbSelectedAnalysis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                if (cmbSelectedAnalysis.SelectedValue != null)
                {
                    tmpDock.SetAnalysis(cmbSelectedAnalysis.SelectedValue.ToString());
                    if (tmpDock.trace.Analysis != null && tmpDock.trace.Analysis.AnalysisData != null && tmpDock.trace.Analysis.AnalysisData.Count > 0)
                    {
                        this.DisplayDockAnalysis(tmpDock);
                    }
                    else
                    {
                        lstAnalysis.Visibility = Visibility.Hidden;
                    }
                }
            }
            else if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
            {
                if (currentDockWindowSuperimposition == null) return;
                if (cmbSelectedAnalysis.SelectedValue != null)
                {
                    currentDockWindowSuperimposition.SetAnalysis(cmbSelectedAnalysis.SelectedValue.ToString());
                }
            }
        }
        #endregion


        #region Superimposition Library Selection Changed - cmbSuperimpositionLibrary_SelectionChanged

        /// <summary>
        /// Only the current superimposition dock is updated. A dock opened later takes the library
        /// item selected at that time.
        /// </summary>
        private void cmbSuperimpositionLibrary_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (currentDockWindowSuperimposition != null)
            {
                if (cmbSuperimpositionLibrary.SelectedValue != null)
                {
                    SuperimpositionLibraryItem tmpItem = App.Superimpositionlibrary[cmbSuperimpositionLibrary.SelectedValue.ToString()];
                    currentDockWindowSuperimposition.SuperItem = tmpItem;
                }
            }
        }

        #endregion
        #endregion

        #region Ribbon Control Changed

        private void cmbSelectedBoltonGender_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                // Stores the gender text on the trace and reloads the Bolton overlay. This also
                // runs when the ethnicity handler forces index 0.
                tmpDock.trace.BoltonGender = cmbSelectedBoltonGender.SelectedValue.ToString();
                tmpDock.trace.LoadBolton();
            }
        }

        private void cmbSelectedBoltonEthnicity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;

                // Index 1 (Caucasian) allows ages 3–18 and any gender. The other entry allows ages
                // 6–14 and forces "Combined" with the gender combo disabled. The trace stores
                // "African" for that entry.
                if (cmbSelectedBoltonEthnicity.SelectedIndex == 1)
                {
                    intSelectedBoltonAge.MinValue = 3;
                    intSelectedBoltonAge.MaxValue = 18;
                    cmbSelectedBoltonGender.IsEnabled = true;
                    tmpDock.trace.BoltonRace = "Caucasian";
                }
                else
                {
                    intSelectedBoltonAge.MinValue = 6;
                    intSelectedBoltonAge.MaxValue = 14;
                    cmbSelectedBoltonGender.SelectedIndex = 0;
                    cmbSelectedBoltonGender.IsEnabled = false;
                    tmpDock.trace.BoltonRace = "African";

                }

                // The Bolton overlay is reloaded after the race and limits have changed.
                tmpDock.trace.LoadBolton();
            }
        }

        private void intSelectedBoltonAge_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;

                // An empty spinner makes Value.Value throw InvalidOperationException, which is
                // caught. An out-of-range value also leaves BoltonAge unchanged, while LoadBolton
                // still runs with the previous age.
                try
                {
                    if (intSelectedBoltonAge.Value.Value >= intSelectedBoltonAge.MinValue && intSelectedBoltonAge.Value.Value <= intSelectedBoltonAge.MaxValue)
                    {
                        tmpDock.trace.BoltonAge = intSelectedBoltonAge.Value.Value;
                    }
                }
                catch
                {
                }
                tmpDock.trace.LoadBolton();
            }
        }
        #endregion




        #region Private Methods
        /// <summary>
        /// The options dialog is modal. Afterwards, only the abbreviation setting is copied to the
        /// selected trace dock.
        /// </summary>
        private void OptionsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            frmTracingOptions frm = new frmTracingOptions();
            frm.ShowDialog();
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                ((DockWindowTrace)DockWindowGroupMain.SelectedDockWindow).trace.ShowAbbbreviations = SettingsWrapper.Default.MelsaFenSettings.DisplayAbbreviations;
            }
        }

        private void AnalysisOptionsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            FrmAnalysisOptions frm = new FrmAnalysisOptions();
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the sorted list of analysis names for cmbSelectedAnalysis. It reads Analysis/Name
        /// from every XML file in the custom folder and from each embedded standard analysis
        /// resource. Duplicate names are kept.
        /// </summary>
        private void LoadAnalysisNames()
        {
            var tmpPath = "";
            try
            {
                List<string> tmpFiles = new List<string>();
                if (Directory.Exists(App.CustomAnalysisPath))
                {
                    foreach (string file in Directory.GetFiles(App.CustomAnalysisPath, "*.xml"))
                    {
                        tmpPath = file;
                        XmlDocument tmpXml = new XmlDocument();
                        tmpXml.XmlResolver = null;
                        try
                        {
                            tmpXml.Load(file);
                        }
                        catch (Exception loadEx) when (loadEx is XmlException || loadEx is IOException || loadEx is UnauthorizedAccessException)
                        {
                            MessageBox.Show("Error loading '" + tmpPath + "'. " + loadEx.Message, "MelsaFen - Loading Analysis");
                            continue;
                        }
                        XmlNode tmpAnalysisName = tmpXml.SelectSingleNode("Analysis/Name");
                        if (tmpAnalysisName != null)
                        {
                            tmpFiles.Add(tmpAnalysisName.InnerXml);
                        }
                    }
                }

                foreach (string file in App.StandardAnalysisFiles)
                {
                    tmpPath = file;
                    // Standard analyses are manifest resources named by App.StandardAnalysisFiles.
                    // A name with no resource returns null and is skipped.
                    Stream tmpStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(file);
                    XmlDocument tmpXml = new XmlDocument();
                    if (tmpStream != null)
                    {
                        tmpXml.Load(tmpStream);
                        XmlNode tmpAnalysisName = tmpXml.SelectSingleNode("Analysis/Name");
                        if (tmpAnalysisName != null)
                        {
                            tmpFiles.Add(tmpAnalysisName.InnerXml);
                        }
                    }
                }
                tmpFiles.Sort();
                // Any other exception skips this assignment and reports the file being read when
                // it happened.
                cmbSelectedAnalysis.ItemsSource = tmpFiles;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading '" + tmpPath + "'. " + ex.Message, "MelsaFen - Loading Analysis");
            }
        }

        /// <summary>
        /// Starts or stops tracing, depending on the toggle's IsChecked state when the command
        /// runs.
        /// </summary>
        private void StartTraceCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (DockWindowGroupMain.SelectedDockWindow == null) return;
            if (DockWindowGroupMain.SelectedDockWindow is DockWindowTrace)
            {
                DockWindowTrace tmpDock = (DockWindowTrace)DockWindowGroupMain.SelectedDockWindow;
                tmpDock.trace.NewTrace = false;

                if (this.cmdStartTrace.IsChecked)
                {
                    this.lstStructures.SelectedIndex = -1;
                    if (tmpDock.trace.Structures.Count > 0)
                    {
                        // Answering Yes removes every structure and resets Calibration to 1 with
                        // both lateral facial points at the origin, so tracing restarts with
                        // calibration. No keeps the existing structures and resumes at the first
                        // untraced one.
                        if (MessageBox.Show("Do you want to remove all the structures and start over?", "MelsaFen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            tmpDock.trace.RemoveCanvas(tmpDock);
                            tmpDock.trace.Calibration = 1;
                            tmpDock.trace.LateralFacialLabialSulcus = new Point(0, 0);
                            tmpDock.trace.LateralFacialPronasale = new Point(0, 0);
                            tmpDock.trace.Structures.Clear();
                        }
                    }
                    tmpDock.trace.ShowTrace = true;
                    cmdDisplayTrace.IsChecked = tmpDock.trace.ShowTrace;
                    cmdDisplayBolton.IsChecked = tmpDock.trace.ShowBolton;
                    cmdDisplayAnalysis.IsChecked = tmpDock.trace.ShowAnalysis;
                    StartTraceNextStructure();
                }
                else
                    StopTracing(false);
                }
            }

        /// <summary>
        /// Opens an empty structure-authoring dock. Only Closed and Activated are wired for it, so
        /// it does not drive the tracing side panel.
        /// </summary>
        private void StartTraceNewStructureCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Hidden;
            ImageDescription.Visibility = Visibility.Hidden;

            var tmpDock = new DockWindowTraceStructure();
            tmpDock.Closed += tmpDock_Closed;
            tmpDock.Activated += tmpDock_Activated;

            DockWindowGroupMain.Items.Add(tmpDock);
            tmpDock.IsSelected = true;
            tmpDock.FocusContent();
        }       

        /// <summary>
        /// Opens a custom analysis dock, wired only for Closed and Activated like the
        /// structure-authoring dock.
        /// </summary>
        private void CustomAnalysisCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.lstAnalysis.Visibility = System.Windows.Visibility.Hidden;
            GridSuperimposition.Visibility = System.Windows.Visibility.Hidden;
            sampleImage.Visibility = Visibility.Hidden;
            ImageDescription.Visibility = Visibility.Hidden;

            var tmpDock = new DockWindowCreateAnalysis();
            tmpDock.Closed += tmpDock_Closed;
            tmpDock.Activated += tmpDock_Activated;

            DockWindowGroupMain.Items.Add(tmpDock);
            tmpDock.IsSelected = true;
            tmpDock.FocusContent();
        }

        /// <summary>
        /// Entering full screen auto-hides both side docks and minimizes the ribbon. Leaving
        /// restores the ribbon and, for a selected superimposition dock, keeps the structures panel
        /// hidden, matching DockWindowGroupMain_SelectionChanged.
        /// </summary>
        private void FullScreenToggleCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!FullScreen)
            {
                dockStructures.IsAutoHide = true;
                dockTrace.IsAutoHide = true;
                this.MainRibbon.IsMinimized = true;
            }
            else
            {
                this.MainRibbon.IsMinimized = false;
                if (DockWindowGroupMain.SelectedDockWindow is DockWindowSuperImposition)
                {
                    dockStructures.IsAutoHide = true;
                    dockTrace.IsAutoHide = false;
                }
                else
                {
                    dockStructures.IsAutoHide = false;
                    dockTrace.IsAutoHide = false;
                }
            }
            FullScreen = !FullScreen;
        }




        private void DevelopmentToggleCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            // Any state other than Collapsed, including Hidden, collapses the tab.
            if (ribbonTabDevelopment.Visibility == Visibility.Collapsed)
            {
                ribbonTabDevelopment.Visibility = Visibility.Visible;
            }
            else
            {
                ribbonTabDevelopment.Visibility = Visibility.Collapsed;
            }

        }




        #endregion

        /// <summary>
        /// Flips the analysis display. Turning it on passes true for the warning, while turning it
        /// off never warns.
        /// </summary>
        private void DisplayAnalysisCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.cmdDisplayAnalysis.IsChecked)
            {
                SetAnalysisVisual(false, false);
                cmdDisplayAnalysis.IsChecked = false;
            }
            else
            {
                SetAnalysisVisual(true, true);
                cmdDisplayAnalysis.IsChecked = true;
            }
        }

        /// <summary>
        /// Copies the visible analysis list as tab-separated lines of abbreviation, value and
        /// range, in the grouped view's order. Every item must be an AnalysisDataStruct, because
        /// the loop variable is typed that way.
        /// </summary>
        private void lstAnalysisContextMenu_Copy(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            String clipboardText = "";
            foreach (AnalysisDataStruct data in lstAnalysis.Items)
            {
                clipboardText += data.Abbr + "\t" + data.Value + "\t" + data.RangeOutput + Environment.NewLine;
            }

            Clipboard.SetText(clipboardText);
            Mouse.OverrideCursor = Cursors.Arrow;
        }



    }
}
