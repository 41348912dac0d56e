/*
 * Bootstraps a WPF cephalometric tracing application and holds the static state its windows share.
 * The constructor points Leadtools assembly loading at a subfolder matching the process bitness
 * and applies the UI culture from settings. Application_Startup then reads the command line and
 * registry, loads or rebuilds the settings file under SaveDirectory, builds the SQL connection
 * string, and checks structures.xml. After that it either writes a report and shuts down or opens
 * frmMain. The remaining static helpers render WPF elements to JPEG or the clipboard, compute
 * ages, list trace files per timepoint, and send files through PipeAddressEdge; Exit deletes the
 * temporary analysis files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Dorvolor.Client;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ImagingClasses;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using Microsoft.Win32;
using OurDataAccess;
using MelsaFen.Bolton;

namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : DorvolorChildApplication
    {
        #region Fields

        /// <summary>
        /// File name of the settings XML; MelsaFenXmlPath joins it to SaveDirectory, and
        /// MoveLegacyFiles looks for it beside the executable.
        /// </summary>
        public const string SettingsFileName = "MelsaFen.xml";

        public static string ApplicationDirectory;
        /// <summary>
        /// SQL Server connection string, built once in Application_Startup from registry values and
        /// the login derived by GetVPLogin; GetPAID opens its connections with it.
        /// </summary>
        public static string ConnectStr = "";
        public static string CustomerID = "";
        /// <summary>
        /// Raw command-line arguments as Application_Startup received them: 0 is the primary code,
        /// 1 a trace file name, 2 either REPORT or a user id, 3 the imaging path, 4 the pipe
        /// address and 5 the patient id.
        /// </summary>
        public static string[] args;

        /// <summary>
        /// The six ImageId fields are image type ids that ApplicationInitialization fills, either
        /// from OurImaging.ini or from ImageTypes.xml; any not found there stays empty, except the
        /// facial lateral one, which falls back to "01".
        /// </summary>
        public static string ImageIdFacialLateral = "";
        public static string ImageIdTracedLateral = "";
        public static string ImageIdTracedLateralCeph = "";
        public static string ImageIdTracedLateralPhoto = "";
        public static string ImageIdAnalysisReport = "";
        public static string ImageIdSuperimposition = "";

        /// <summary>
        /// Set only when the command line has at least four arguments; it makes
        /// ApplicationInitialization read image ids from ImageTypes.xml instead of the ini file.
        /// </summary>
        public static bool IsEdgeFamily = false;

        public static SolidColorBrush MarkerFill = Brushes.Khaki;
        public static double markersize = 8.5;
        public static SolidColorBrush MarkerStroke = Brushes.Brown;
        public static SolidColorBrush MarkerStrokeLandmark = Brushes.DarkCyan;

        /// <summary>
        /// Imaging root folder: it comes from the registry value "OUR", or from args[3] when that
        /// is given, and it is "" when neither exists.
        /// </summary>
        public static string PathVpImaging;

        public static string PrimaryCode = "";

        public static int PatientId = 0;

        /// <summary>
        /// Stays null unless a fifth command-line argument supplies it; SaveImageToEdge does
        /// nothing while it is null.
        /// </summary>
        public static string PipeAddressEdge = null;
        public static Random RandNum = new Random();

        /// <summary>
        /// Every path added here is deleted on exit, together with up to twenty page JPEGs named
        /// after it.
        /// </summary>
        public static List<string> AnalysisTempFilenames = new List<string>();

        /// <summary>
        /// Path.GetTempFileName creates an empty file as soon as the type is initialised, so this
        /// path exists from the start; App_Exit deletes it.
        /// </summary>
        public static string AnalysisTempImageFilename = System.IO.Path.GetTempFileName();

        public static List<string> xpsDocPaths = new List<string>();

        /// <summary>
        /// Folder for the settings file and the default custom analysis folder; MoveLegacyFiles
        /// repoints it to ApplicationDirectory when it cannot move the legacy settings file there.
        /// </summary>
        public static string SaveDirectory = System.IO.Path.Combine(Dorvolor.DataTypes.Globals.ApplicationDataPath, "MelsaFen");

        public static string SelectedAnalysis = null;

        /// <summary>
        /// Backing list for SelectedStructures; each entry holds the XML text of one structure, as
        /// read from the settings file or an analysis definition.
        /// </summary>
        private static ObservableCollection<string> _selectedStructures = new ObservableCollection<string>();

        /// <summary>
        /// Folder for user-edited analysis files; SetCustomAnalysisPath sets it, and the settings
        /// file may override it.
        /// </summary>
        public static string CustomAnalysisPath { get; set; }

        public static double strokethickness = 1.5;

        /// <summary>
        /// Millimetres per drawing unit, derived at startup from the lower incisor in
        /// structures.xml; it stays 1.0 when that structure is absent.
        /// </summary>
        public static double structurecalibration = 1.0;

        public static App TheApp;

        public static frmMain TheFrmMain;

        /// <summary>
        /// Two preset superimpositions keyed by their names; ReadMelsaFenXML replaces both with the
        /// saved ones when the settings file holds any.
        /// </summary>
        public static Dictionary<string, SuperimpositionLibraryItem> Superimpositionlibrary = new Dictionary<string, SuperimpositionLibraryItem>()
            {{"Sella-Nasion",new SuperimpositionLibraryItem("Sella-Nasion","Sella","Sella","Nasion","Nasion","Sella","Sella")},
                {"Frankfort Horiz.",new SuperimpositionLibraryItem("Frankfort Horiz.","Porion","Porion","Orbitale","Orbitale","Porion","Porion")}};

        /// <summary>
        /// Timepoint colours: 22 named brushes followed by 100 pink ones, all added in
        /// Application_Startup; BuildTimepointList picks from it by sorted position.
        /// </summary>
        public static List<SolidColorBrush> TheBrushes = new List<SolidColorBrush>();
        /// <summary>
        /// Starts at 1, but when a third argument other than REPORT is given, int.TryParse
        /// overwrites it, and a non-numeric value sets it to 0.
        /// </summary>
        public static int UserID = 1;

        /// <summary>
        /// Indent settings are applied in Application_Startup after the first possible
        /// WriteMelsaFenXML call, so a settings file rebuilt at that point is written without
        /// indentation.
        /// </summary>
        public static XmlWriterSettings xmlwritersettings = new XmlWriterSettings();

        public static Point ZeroPoint;
        /// <summary>
        /// Loaded from the embedded resource MelsaFen.Analysis.Lookups.xml; it stays an empty
        /// document when the resource stream is null.
        /// </summary>
        public static XmlDocument XmlDocLookups;

        private static readonly UTF8Encoding _encoding = new UTF8Encoding();

        /// <summary>
        /// Lastname, Firstname and Timepoint are filled from the trace only in report mode.
        /// </summary>
        private string Lastname;
        private string Firstname;
        private string Timepoint;
        /// <summary>
        /// Instance initialisers run before the constructor body, so this holds the working
        /// directory by the time the assembly resolvers are registered and can fire.
        /// </summary>
        private string _currentDir = Environment.CurrentDirectory;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Registers assembly resolution, removes Leadtools files from the working folder, installs
        /// the crash handler and applies the UI culture, in that order.
        /// </summary>
        public App()
        {
            // An 8-byte pointer means a 64-bit process, so the x64 copies of Leadtools are loaded;
            // otherwise the x86 ones.
            if (IntPtr.Size == 8)
            {
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_AssemblyResolve64;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve64;
            }
            else
            {
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_AssemblyResolve32;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve32;
            }
            // With no Leadtools files left beside the executable or in its MelsaFen subfolder,
            // normal probing fails for them and AssemblyResolve hands the load to the handler for
            // the right bitness.
            CleanupFiles(System.IO.Path.GetFullPath("."), "Leadtools.*", "Leadtool DLLs");
            var p = System.IO.Path.Combine(System.IO.Path.GetFullPath("."), "MelsaFen");
            if (Directory.Exists(p))
            {
                CleanupFiles(p, "Leadtools.*", "Leadtool DLLs");
            }

            // Every exception that reaches the dispatcher is shown once and then ends the
            // application.
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            try
            {
                // Culture errors are swallowed here, so a bad culture setting leaves the system
                // defaults in place rather than stopping startup.
                SetDefaultCulture(Dorvolor.Client.SettingsWrapper.Default.UICulture);
                Thread.CurrentThread.CurrentCulture = Dorvolor.Client.SettingsWrapper.Default.UICulture;
                Thread.CurrentThread.CurrentUICulture = Dorvolor.Client.SettingsWrapper.Default.UICulture;
                // Overriding the default Language metadata makes WPF elements format numbers and
                // dates with the configured culture instead of en-US.
                FrameworkElement.LanguageProperty.OverrideMetadata
                    (typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(SettingsWrapper.Default.UICulture.IetfLanguageTag)));
            }
            catch (Exception)
            { }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Writes the culture into CultureInfo's non-public static fields s_userDefaultCulture and
        /// s_userDefaultUICulture by reflection, so code that asks for the user default culture
        /// sees it too; if those fields are not found, the exception is ignored.
        /// </summary>
        private static void SetDefaultCulture(System.Globalization.CultureInfo culture)
        {
            var type = typeof(System.Globalization.CultureInfo);
            try
            {
                // For a static field the target argument is ignored; the value comes from the
                // object array.
                type.InvokeMember("s_userDefaultCulture",
                    System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static,
                    null,
                    culture,
                    new object[] { culture });

                type.InvokeMember("s_userDefaultUICulture",
                    System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static,
                    null,
                    culture,
                    new object[] { culture });
            }
            catch
            {
                //eat exceptions as setting the default culture isn't crucial
            }
        }

        /// <summary>
        /// Used to resolve Leadtools assemblies to the Leadtools/x64
        /// directory
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve64(object sender, ResolveEventArgs args)
        {
            // Only requests whose assembly names start with Leadtools are handled; returning null
            // leaves every other assembly to the normal loader.
            if (args.Name.StartsWith("Leadtools"))
            {
                // The requested name is a full display name such as "Leadtools.Codecs,
                // Culture=neutral, ..."; the part before the first comma becomes
                // Leadtools/x64/Leadtools.Codecs.dll under _currentDir.
                var checkName = args.Name.Split(',');
                var path = System.IO.Path.Combine(_currentDir, "Leadtools/x64/", checkName[0] + ".dll");
                return (Assembly.LoadFrom(path));
            }
            return null;
        }

        /// <summary>
        /// Used to resolve Leadtools assemblies to the Leadtools/x86
        /// directory
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve32(object sender, ResolveEventArgs args)
        {
            // Same rule as the 64-bit resolver, but it loads from Leadtools/x86.
            if (!args.Name.StartsWith("Leadtools")) return null;
            var checkName = args.Name.Split(',');
            var path = System.IO.Path.Combine(_currentDir, "Leadtools/x86/", checkName[0] + ".dll");
            return (Assembly.LoadFrom(path));
        }

        /// <summary>
        /// Deletes every file in path that matches fileMatch; any failure shows a message that
        /// names nameOfFiles and then requests shutdown.
        /// </summary>
        private void CleanupFiles(string path, string fileMatch, string nameOfFiles)
        {
            try
            {
                var leads = Directory.GetFiles(path, fileMatch);
                foreach (var file in leads)
                {
                    // The read-only flag is cleared first because File.Delete fails on read-only
                    // files.
                    if (File.Exists(file))
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // One failed file stops the loop, so files after it in the listing are left in
                // place.
                MessageBox.Show("There was a problem cleaning up old " + nameOfFiles + ".  Please rerun Edge as Administrator.");
                Shutdown();
            }
        }

        /// <summary>
        /// General catch all for exceptions that rise to the surface.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled stops WPF's default crash handling; Shutdown then closes the
            // application in an orderly way.
            MessageBox.Show(e.Exception.Message, "Critical MelsaFen Error");
            e.Handled = true;
            Shutdown();
        }

        /// <summary>
        /// Remove cached images when application exits.
        /// </summary>
        private void App_Exit(object sender, ExitEventArgs e)
        {
            // For each temporary XPS path, page images named path.Page0.jpg through
            // path.Page19.jpg are removed, then the path itself.
            foreach (string xpsDocPath in AnalysisTempFilenames)
            {
                // Only the first twenty page indices are tried, so a page image with index 20 or
                // above stays on disk.
                for (int i = 0; i < 20; i++)
                {
                    string pagegpeg = xpsDocPath + ".Page" + i + ".jpg";
                    if (File.Exists(pagegpeg))
                    {
                        File.SetAttributes(pagegpeg, FileAttributes.Normal);
                        File.Delete(pagegpeg);
                    }
                }
                if (File.Exists(xpsDocPath))
                {
                    File.SetAttributes(xpsDocPath, FileAttributes.Normal);
                    File.Delete(xpsDocPath);
                }
            }
            // The temp image file is removed last, with its read-only flag cleared first, as with
            // the other files.
            if (File.Exists(AnalysisTempImageFilename))
            {
                File.SetAttributes(AnalysisTempImageFilename, System.IO.FileAttributes.Normal);
                File.Delete(AnalysisTempImageFilename);
            }
        }

        /// <summary>
        /// Sets up the colour palette, the settings file, the database connection and the
        /// structure calibration, then either produces a report or opens the main window.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // TheApp has to be set before anything that calls back through it; the login arguments
            // are processed before the palette is built.
            TheApp = this;
            ProcessLoginCommandLineArgs(e.Args);

            // These 22 brushes are the default timepoint colours in order; a timepoint whose file
            // names no colour gets the brush at its sorted index.
            TheBrushes.Add(Brushes.Black);
            TheBrushes.Add(Brushes.Blue);
            TheBrushes.Add(Brushes.Red);
            TheBrushes.Add(Brushes.Green);
            TheBrushes.Add(Brushes.Purple);
            TheBrushes.Add(Brushes.Brown);
            TheBrushes.Add(Brushes.Aqua);
            TheBrushes.Add(Brushes.DarkRed);
            TheBrushes.Add(Brushes.DarkBlue);
            TheBrushes.Add(Brushes.DarkGreen);
            TheBrushes.Add(Brushes.DeepPink);
            TheBrushes.Add(Brushes.DarkOrange);
            TheBrushes.Add(Brushes.SpringGreen);
            TheBrushes.Add(Brushes.Plum);
            TheBrushes.Add(Brushes.LimeGreen);
            TheBrushes.Add(Brushes.Maroon);
            TheBrushes.Add(Brushes.Olive);
            TheBrushes.Add(Brushes.DarkCyan);
            TheBrushes.Add(Brushes.Honeydew);
            TheBrushes.Add(Brushes.MediumPurple);
            TheBrushes.Add(Brushes.MediumBlue);
            TheBrushes.Add(Brushes.MintCream);

            // SetCustomAnalysisPath runs before MoveLegacyFiles, so CustomAnalysisPath is derived
            // from SaveDirectory as it stands now and from whatever settings file is already
            // there.
            SetCustomAnalysisPath();
            // App_Exit deletes the temporary analysis files on shutdown.
            Exit += App_Exit;

            args = e.Args;
            ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // The imaging path comes from the registry first; args[3] overrides it below when
            // present.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\TorvaVex\\Image32");
            if (regKey != null)
            {
                PathVpImaging = (string)regKey.GetValue("OUR");
            }
            else
            {
                PathVpImaging = "";
            }

            // The optional arguments depend on each other: four or more turn on IsEdgeFamily and
            // replace the imaging path, a fifth gives the pipe address, and a sixth the patient
            // id.
            if (args.Length >= 4)
            {
                IsEdgeFamily = true;
                PathVpImaging = args[3];
            }
            if (args.Length >= 5)
            {
                PipeAddressEdge = e.Args[4];
            }
            if (args.Length >= 6)
            {
                // A non-numeric patient id leaves PatientId at 0, because TryParse writes 0 on
                // failure.
                int.TryParse(e.Args[5], out PatientId);
            }

            // MoveLegacyFiles may repoint SaveDirectory, so it must run before MelsaFenXmlPath is
            // read.
            MoveLegacyFiles();
            // A missing or unreadable settings file, or one that yields no analysis or structures,
            // is replaced by defaults: the McNamara analysis and its standard structures.
            if (!File.Exists(MelsaFenXmlPath) || !ReadMelsaFenXML())
            {
                SelectedAnalysis = "McNamara";
                SelectedStructures = new ObservableCollection<string>(LoadStandardStructures(SelectedAnalysis));
                WriteMelsaFenXML();
            }

            // These settings take effect only for writes made from here on.
            xmlwritersettings.Indent = true;
            xmlwritersettings.IndentChars = "\t";

            // Spare colours for any further timepoints
            for (int i = 0; i < 100; i++)
            {
                // Extra pink entries let BuildTimepointList index by position for up to 122
                // timepoints.
                TheBrushes.Add(Brushes.Pink);
            }

            regKey = Registry.CurrentUser.OpenSubKey("Software\\TorvaVex");
            if (regKey != null)
            {
                // CustomerID is "0" when the key or the value is missing; GetVPLogin derives the
                // database password from it.
                CustomerID = (string)regKey.GetValue("CustomerID", "0");
            }
            else
            {
                CustomerID = "0";
            }

            // SQL Server authentication with a fixed user name; the password is computed from the
            // customer id, not stored.
            var connBuilder = new SqlConnectionStringBuilder();
            connBuilder.IntegratedSecurity = false;
            connBuilder.UserID = "VPLogin";
            // GetVPLogin reads every character of CustomerID as a digit, so a non-numeric registry
            // value makes int.Parse throw here.
            connBuilder.Password = GetVPLogin(CustomerID);

            regKey = Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\Ortho32", false);
            if (regKey != null)
            {
                connBuilder.DataSource = (string)regKey.GetValue("Server", "127.0.0.1");
                connBuilder.InitialCatalog = (string)regKey.GetValue("Database", "OTrain");
            }
            ConnectStr = connBuilder.ToString();

            double calibration = 1.0;
            var structuresDoc = new XmlDocument();
            try
            {
                // A missing structures.xml shows the critical-file message and requests shutdown,
                // but execution continues here with the empty document.
                structuresDoc.Load(ApplicationDirectory + "structures.xml");
            }
            catch (FileNotFoundException fnfEx)
            {
                CriticalFileMissing(fnfEx);
            }

            try
            {
                // Lookups.xml is read from an embedded resource, so it only has to be present in
                // the built assembly, not on disk.
                Stream lookupStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MelsaFen.Analysis.Lookups.xml");
                XmlDocLookups = new XmlDocument();
                if (lookupStream != null)
                {
                    XmlDocLookups.Load(lookupStream);
                }
            }
            catch (FileNotFoundException fnfEx)
            {
                CriticalFileMissing(fnfEx);
            }

            // The lower incisor is taken to be 22 mm long
            XPathNodeIterator structureIter = structuresDoc.CreateNavigator().Select("descendant::Structure");
            // Each structure is parsed with the first brush and unit scale; only the one named
            // Lower Incisor affects calibration, and if several carry that name the last one wins.
            while (structureIter.MoveNext() && structureIter.Current != null)
            {
                var loadedStructure = new Structure(structureIter.Current.OuterXml, TheBrushes[0], 1.0, false);
                if (loadedStructure.Name == "Lower Incisor")
                {
                    Point incisalEdge = loadedStructure.GetLandmarkPosition("Lower Incisor Incisal Edge");
                    Point apex = loadedStructure.GetLandmarkPosition("Lower Incisor Apex");
                    Vector incisor = incisalEdge - apex;
                    // Example: edge at (100,50) and apex at (100,94) give a length of 44 units, so
                    // calibration = 22 / 44 = 0.5 mm per unit.
                    calibration = 22.0 / incisor.Length;
                }
            }

            // Every landmark after the first must lock the one selected before it
            foreach (Structure checkedStructure in Structure.StructureNames.Select(Structure.ByName).Where(s => s.Landmarks.Count > 1))
            {
                // Landmarks are checked in the order they are picked, which is ascending
                // PointIndex.
                var orderedLandmarks = checkedStructure.Landmarks.OrderBy(l => l.Value.PointIndex).ToList();
                for (int i = 1; i < orderedLandmarks.Count; i++)
                {
                    // The second landmark is exempt when it uses the rotate draw method (compared
                    // case-insensitively).
                    if (i == 1 && orderedLandmarks[i].Value.DrawMethod.ToLower() == "rotate")
                    {
                        continue;
                    }
                    // Example: PointIndex values 0, 1, 2, where landmark 2 has LockPoints {0}: the
                    // max, 0, is below the previous index 1, so startup throws and names that
                    // landmark.
                    if (orderedLandmarks[i].Value.LockPoints.Max() < orderedLandmarks[i - 1].Value.PointIndex)
                    {
                        throw new ArgumentException(string.Format("Invalid Structures.xml configuration file.\r\nPreviously selected landmark is not locked after selection.\r\nStructure Name: {0}\r\nLandmark name:{1}",
                            checkedStructure.Name, orderedLandmarks[i].Key));
                    }
                }
            }
            // The calibration is published only after every structure has passed the lock check.
            structurecalibration = calibration;

            // Report mode opens no main window: it writes the analysis, if one can be produced,
            // and the app shuts down.
            if (args.Length > 2 && args[2].ToUpper() == "REPORT")
            {
                // In report mode args[0] is the patient's primary code and args[1] the trace file
                // name inside that patient's folder.
                PrimaryCode = args[0];
                string patientDir = System.IO.Path.Combine(PathVpImaging, PrimaryCode);
                // Analysis glues its file name onto the folder, so it needs the trailing separator
                // frmMain gives it too.
                if (!patientDir.EndsWith("\\")) patientDir += "\\";
                string patDataPath = System.IO.Path.Combine(patientDir, "patdata.xml");
                string tracePath = System.IO.Path.Combine(patientDir, args[1]);
                // The trace is loaded from the patient folder, patdata.xml and the trace file; its
                // name and timepoint are kept in the instance fields.
                var trace = new Trace(patientDir, patDataPath, tracePath, TheBrushes[0]);
                Lastname = trace.LastName;
                Firstname = trace.FirstName;
                Timepoint = trace.Timepoint;
                // An analysis is built only when the trace did not bring one with it; its result
                // is checked again below.
                if (trace.Analysis == null)
                {
                    trace.DisplayAnalysis(true, true);
                }
                if (trace.Analysis != null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    Mouse.OverrideCursor = Cursors.Arrow;
                }
                // Report mode always ends here, whether or not an analysis was produced.
                Shutdown();
                return;
            }

            // This check comes after all shared setup, so even a bare launch runs the legacy move
            // and writes the settings file first.
            if (args.Length == 0)
            {
                MessageBox.Show("This application requires a command line and should be launched from ViewPoint Or Edge.", "MelsaFen");
                Shutdown();
                return;
            }

            if (args.Length > 2)
            {
                // args[2] is a user id here, since the REPORT case has already returned.
                int.TryParse(args[2], out UserID);
            }

            // Normal mode ends by showing the main window; from here on, frmMain drives the
            // application.
            var mainForm = new frmMain();
            mainForm.Show();
        }

        /// <summary>
        /// The pathway for running ortho applications in non-root directories (classic OUR) changed
        /// to be in C:\ProgramData. We need to check for legacy all the system file locations and move
        /// all their contents to the new one.
        /// </summary>
        private void MoveLegacyFiles()
        {
            // The legacy settings file is looked for beside the executable first, then in a
            // MelsaFen folder under the application directory's parent.
            string appDir = ApplicationDirectory;
            string fileTemp = System.IO.Path.Combine(appDir, SettingsFileName);
            if (!File.Exists(fileTemp))
            {
                // Falls back to a MelsaFen folder beside the application directory's parent.
                fileTemp = System.IO.Path.Combine(new DirectoryInfo(appDir).Parent.FullName, "MelsaFen/MelsaFen.xml");
            }
            // A legacy settings file found in either place is copied over any file at
            // MelsaFenXmlPath and then deleted, so the move runs once.
            if (File.Exists(fileTemp))
            {
                try
                {
                    // Both the parent and SaveDirectory are created before the copy; on any
                    // failure SaveDirectory becomes the application directory, and MelsaFenXmlPath
                    // follows it.
                    System.IO.Directory.GetParent(SaveDirectory).Create();
                    System.IO.Directory.CreateDirectory(SaveDirectory);
                    var fi = new FileInfo(fileTemp);
                    fi.CopyTo(MelsaFenXmlPath, true);
                    fi.Delete();
                }
                catch (Exception)
                {
                    // Note: we can't really create a directory like this and then have the app
                    // config use it since it's loaded in when custom classes are created.
                    SaveDirectory = ApplicationDirectory;
                }
            }
            // The legacy analysis folder is searched in the same two places as the settings file.
            fileTemp = System.IO.Path.Combine(ApplicationDirectory, "analysis");
            if (!Directory.Exists(fileTemp))
            {
                fileTemp = System.IO.Path.Combine(new DirectoryInfo(appDir).Parent.FullName, "MelsaFen/analysis");
            }
            // Only *.xml files are handled; other files stay, so the non-recursive folder delete
            // below fails and is ignored whenever any remain.
            if (Directory.Exists(fileTemp))
            {
                try
                {
                    var d = new DirectoryInfo(fileTemp);
                    var files = d.GetFiles("*.xml");
                    foreach (var analysisFile in files)
                    {
                        // This folder also contained ceph images and structure and profile files. We don't want to
                        // copy those to the new analysis folder. If this file is one of the standard analysis files,
                        // just delete it since it is already included in the new installation.
                        try
                        {
                            // Read-only is cleared so the delete after the copy can succeed.
                            if (analysisFile.IsReadOnly) analysisFile.Attributes -= FileAttributes.ReadOnly;
                            // Example: a legacy file lookups.xml matches the resource
                            // MelsaFen.Analysis.Lookups.xml by case-insensitive suffix, so it is
                            // deleted rather than copied.
                            if (StandardAnalysisFiles.FirstOrDefault(f => f.ToLower().EndsWith(analysisFile.Name.ToLower())) != null)
                            {
                                analysisFile.Delete();
                            }
                            else
                            {
                                // Non-standard files are treated as user edits and moved into
                                // CustomAnalysisPath, overwriting any file of the same name; a
                                // failure on one file is ignored and the loop moves to the next.
                                System.IO.Directory.GetParent(SaveDirectory).Create();
                                System.IO.Directory.CreateDirectory(SaveDirectory);
                                System.IO.Directory.CreateDirectory(CustomAnalysisPath);
                                analysisFile.CopyTo(System.IO.Path.Combine(CustomAnalysisPath, analysisFile.Name), true);
                                analysisFile.Delete();
                            }
                        }
                        catch
                        { }
                    }
                    try
                    {
                        // DirectoryInfo.Delete without recursion throws on a non-empty folder;
                        // that is swallowed, leaving the folder in place.
                        d.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                    // Errors from listing the folder are rethrown to Application_Startup
                    // unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// The default is a "Custom Analysis" folder under SaveDirectory, with a trailing
        /// separator; a CustomAnalysisPath element in the settings file replaces it.
        /// </summary>
        private void SetCustomAnalysisPath()
        {
            string dir = System.IO.Path.Combine(SaveDirectory, "Custom Analysis\\");
            try
            {
                // Folder creation errors are ignored; the path is still assigned below even if the
                // folder could not be created.
                if (!System.IO.Directory.GetParent(SaveDirectory).Exists) System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(SaveDirectory).FullName);
                if (!System.IO.Directory.Exists(SaveDirectory)) System.IO.Directory.CreateDirectory(SaveDirectory);
                if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
            }
            catch (Exception)
            {
            }
            // A settings file that fails to load keeps the default folder; a path taken from the
            // file is not created here.
            if (System.IO.File.Exists(MelsaFenXmlPath))
            {
                XmlDocument xdoc = new XmlDocument();
                try
                {
                    xdoc.Load(MelsaFenXmlPath);

                    // Check for a custom path that has been set in the Melsafen.xml.
                    var customPath = xdoc.SelectSingleNode("MelsaFen/CustomAnalysisPath");
                    if (customPath != null)
                    {
                        dir = customPath.InnerText;
                    }
                }
                catch (Exception) //if there is a problem loading the xml file, it is likely to be the first time its been used.
                {
                }
            }

            // Runs on every path, including failures, so CustomAnalysisPath is never left unset
            // once this method returns.
            CustomAnalysisPath = dir;
        }

        /// <summary>
        /// Returns the inner XML of every Structure element in the named analysis definition, or an
        /// empty list when the name is blank or FrmAnalysisOptions.AnalysisNames lacks it.
        /// </summary>
        private static List<string> LoadStandardStructures(string analysisName)
        {
            var retval = new List<string>();
            var frmAnalysisTemp = new FrmAnalysisOptions();

            var analysisNames = FrmAnalysisOptions.AnalysisNames;
            // An empty list here makes ReadMelsaFenXML report failure and leaves
            // Application_Startup with no default structures.
            if (string.IsNullOrWhiteSpace(analysisName) || analysisNames == null || !analysisNames.ContainsKey(analysisName)) return retval;
            var xNavigate = analysisNames[analysisName].CreateNavigator();
            var xIter = xNavigate.Select("descendant::Structure");
            while (xIter.MoveNext() && xIter.Current != null)
            {
                // InnerXml keeps each structure's child markup as text, the same form the settings
                // file stores.
                retval.Add(xIter.Current.InnerXml);
            }

            return retval;
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Get the Structures that are active when you first open the app
        /// regardless of whether the items are currently selected in the
        /// selection box on the main screen. Only selected structures can be
        /// currently active and on screen with the patient on the main screen,
        /// the user may have different structures tied to the analysis they
        /// are using.
        /// </summary>
        public static ObservableCollection<string> SelectedStructures
        {
            get
            {
                return _selectedStructures;
            }
            set
            {
                // Assigning the property passes the new collection to the main window when one is
                // registered, so both share the same instance; adding to the existing collection
                // does not go through here.
                _selectedStructures = value;
                if (TheFrmMain != null)
                {
                    TheFrmMain.SelectedStructures = value;
                }
            }
        }

        /// <summary>
        /// The files located in the EXE directory that are considered our standard files. The
        /// custom analysis folder will contain any custom edits that have been made to these files.
        /// </summary>
        public static List<string> StandardAnalysisFiles
        {
            get
            {
                // The list is rebuilt on each access from the embedded resource names ending in
                // .xml, compared case-insensitively.
                var assembly = Assembly.GetExecutingAssembly();
                var names = assembly.GetManifestResourceNames();
                return names.Where(name => name.ToLower().EndsWith(".xml")).ToList();
            }
        }

        public static string MelsaFenXmlPath
        {
            get
            {
                // Computed each time, so it tracks any change MoveLegacyFiles makes to
                // SaveDirectory.
                return System.IO.Path.Combine(SaveDirectory, SettingsFileName);
            }
        }

        /// <summary>
        /// Set from the settings file; true when the element is missing and false when its value
        /// cannot be parsed.
        /// </summary>
        public static bool PrintTraceOnReport { get; set; }

        #endregion Properties

        #region Other Static Methods

        /// <summary>
        /// Both helpers use the shared UTF8Encoding instance; GetBytes writes no byte-order mark.
        /// </summary>
        public static string UTF8ByteArrayToString(byte[] characters)
        {
            return (_encoding.GetString(characters));
        }

        public static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            return _encoding.GetBytes(pXmlString);
        }

        /// <summary>
        /// Computes whole years, then whole months, then the remaining days between two date
        /// strings; a blank or unparsable date counts as today.
        /// </summary>
        public static void Age(string startDate, string endDate, ref int years, ref int months, ref int days)
        {
            DateTime myStartDate;
            DateTime myEndDate;

            try //now test the constructor
            {
                // Convert.ToDateTime parses with the current culture, which the constructor sets
                // from the UI culture.
                if (string.IsNullOrWhiteSpace(startDate)) myStartDate = DateTime.Today;
                else myStartDate = System.Convert.ToDateTime(startDate);
            }
            catch (Exception)
            {
                myStartDate = DateTime.Today;
            }

            try //now test the constructor
            {
                if (string.IsNullOrWhiteSpace(endDate)) myEndDate = DateTime.Today;
                else myEndDate = System.Convert.ToDateTime(endDate);
            }
            catch (Exception)
            {
                myEndDate = DateTime.Today;
            }
            // The year difference is reduced by one when the anniversary in the end year has not
            // been reached yet.
            years = myEndDate.Year - myStartDate.Year;
            months = 0;
            days = 0;
            // Example: 2010-03-15 to 2015-02-10 gives 5 years, but 2015-03-15 is after the end
            // date, so years becomes 4 and the start moves to 2014-03-15.
            if (myEndDate < myStartDate.AddYears(years) && years != 0)
            {
                years = years - 1;
            }
            myStartDate = myStartDate.AddYears(years);
            // Within the same year, months is the plain month difference; across a year boundary
            // it wraps through December.
            if (myStartDate.Year == myEndDate.Year)
            {
                months = myEndDate.Month - myStartDate.Month;
            }
            else
            {
                // Continuing the example: (12 - 3) + 2 = 11 months, but 2015-02-15 is after the
                // end, so months becomes 10 and the start moves to 2015-01-15.
                months = (12 - myStartDate.Month) + myEndDate.Month;
            }
            if (myEndDate < myStartDate.AddMonths(months) && months != 0)
            {
                months = months - 1;
            }
            myStartDate = myStartDate.AddMonths(months);
            // Example ends with 26 days, from 2015-01-15 to 2015-02-10; if the end precedes the
            // start, the results can be negative.
            TimeSpan t = myEndDate - myStartDate;
            days = t.Days;
        }

        /// <summary>
        /// Round-trips a bitmap through JPEG in memory to produce a BitmapImage; JPEG has no alpha
        /// channel, so any transparency is lost.
        /// </summary>
        public static BitmapImage BitmapSourceToBitmapImage(BitmapSource bitmapSource)
        {

            JpegBitmapEncoder encoder = new JpegBitmapEncoder();

            MemoryStream memoryStream = new MemoryStream();

            BitmapImage bImg = new BitmapImage();

            // The encoded bytes are copied into a second stream, so the first can be closed while
            // the image still reads from its own copy.
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

            encoder.Save(memoryStream);

            bImg.BeginInit();

            bImg.StreamSource = new MemoryStream(memoryStream.ToArray());

            bImg.EndInit();

            memoryStream.Close();

            return bImg;

        }

        /// <summary>
        /// Lists every *.trace.xml file in datapath as an unselected timepoint, sorted by date, and
        /// gives colours to those whose files name none.
        /// </summary>
        public static List<TimepointStruct> BuildTimepointList(string datapath)
        {
            List<TimepointStruct> thetimepointlist = new List<TimepointStruct>();
            TimepointStruct thestruct;
            int thecounter;

            // Each file is fully loaded; a malformed one makes XmlDocument.Load throw out of this
            // method.
            foreach (string timepointname in Directory.GetFiles(datapath, "*.trace.xml")) //get the number of files in the directory
            {
                thestruct = new TimepointStruct(); //and the struct to store the info
                var xdoc = new XmlDocument();
                xdoc.Load(timepointname); //open the XML file

                var xnode = xdoc.SelectSingleNode("Trace/Timepoint");
                if (xnode != null)
                {
                    thestruct.Timepoint = xnode.InnerXml;
                }
                xnode = xdoc.SelectSingleNode("Trace/TimepointDate");
                if (xnode != null)
                {
                    thestruct.TimepointDate = xnode.InnerXml;
                }
                xnode = xdoc.SelectSingleNode("Trace/TimepointColor");
                if (xnode != null)
                {
                    // BrushConverter accepts named colours or hex strings; the cast assumes it
                    // returns a SolidColorBrush.
                    thestruct.Color = (SolidColorBrush)new BrushConverter().ConvertFromString(xnode.InnerXml);
                }
                else
                {
                    // Marked so the palette colour can be assigned after sorting, when each
                    // timepoint's position is known.
                    thestruct.ColorNotLoadedFromFile = true;
                }

                thestruct.Selected = false; //initialize to NOT selected, as we don't want the user to open every trace in the directory at once!
                thestruct.Selectable = true;
                thestruct.Filename = timepointname;

                thetimepointlist.Add(thestruct);
            }

            // Dates that both parse are compared as dates; if either fails to parse, the raw
            // strings are compared instead, so blank dates sort before non-blank ones.
            thetimepointlist.Sort((A, B) =>
            {
                //Due to variableness in the timepoint date a blank is equal to the earliest timepoint. We need to do a string 
                // diff to be able to put them in some sort of order even if it doesn't make clinically sense.
                DateTime DateA, DateB;
                // TryParse uses the current culture, so date strings written under another culture
                // may fall back to the string comparison.
                if (!DateTime.TryParse(A.TimepointDate, out DateA) || !DateTime.TryParse(B.TimepointDate, out DateB))
                {
                    return A.TimepointDate.CompareTo(B.TimepointDate);
                }
                return DateA.CompareTo(DateB);
            });
            thecounter = 0;
            // The counter grows for every timepoint, so the colour reflects the sorted position
            // even when earlier entries had their own colours.
            foreach (TimepointStruct lpStruct in thetimepointlist)
            {
                if (lpStruct.ColorNotLoadedFromFile == true) //check whether we have to get the color from the array instead of from the file
                {
                    // Example: the third timepoint by date, without a colour in its file, gets
                    // TheBrushes[2], which is red.
                    lpStruct.Color = TheBrushes[thecounter];
                }
                thecounter++;
            }
            return thetimepointlist;
        }

        /// <summary>
        /// Scales an image by targetRatio with bicubic resampling and saves it as JPEG; a null
        /// source path does nothing.
        /// </summary>
        public static void CreateThumbnail(string sourcePath, string destPath, double targetRatio)
        {
            if (sourcePath == null) return;

            var codecs = new RasterCodecs();
            using (var rasterImage = codecs.Load(sourcePath))
            {
                // Example: 2000 x 1500 at ratio 0.1 gives 200 x 150; each dimension is rounded
                // separately.
                int newWidth = (int)Math.Round((rasterImage.Width * targetRatio), 0);
                int newHeight = (int)Math.Round((rasterImage.Height * targetRatio), 0);
                new Leadtools.ImageProcessing.SizeCommand(newWidth, newHeight, Leadtools.RasterSizeFlags.Bicubic).Run(rasterImage);
                // The JPEG keeps the source's bits per pixel.
                codecs.Save(rasterImage, destPath, Leadtools.RasterImageFormat.Jpeg, rasterImage.BitsPerPixel);
            }
        }

        /// <summary>
        /// Canvas overload: the canvas is both the size source and the element that is rendered.
        /// </summary>
        public static void ExportToJpg(Uri path, Canvas theCanvas, bool trim)
        {
            ExportToJpg(path, theCanvas, theCanvas, trim);
        }

        /// <summary>
        /// Renders element at the canvas's Width and Height at 96 dpi, optionally trims white
        /// margins, and writes a JPEG to the local path of the URI.
        /// </summary>
        public static void ExportToJpg(Uri path, Canvas theCanvas, FrameworkElement element, bool trim)
        {
            if (path == null) return;
            double dimension = 96;
            Transform transform = element.LayoutTransform;
            // The layout transform is removed so the image is rendered unrotated and unscaled; it
            // is put back after the file is written.
            element.LayoutTransform = null;
            // The declared Width and Height are used, not the actual size, so the canvas must have
            // both set.
            var size = new Size(theCanvas.Width, theCanvas.Height);
            element.Measure(size);
            element.Arrange(new Rect(size));

            // At 96 dpi one device-independent unit is one pixel, so the bitmap matches the layout
            // size.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, dimension, dimension, PixelFormats.Pbgra32);
            bmp.Render(element);
            BitmapSource theImage = null;

            if (trim)
            {
                // The trim relies on Pbgra32 pixels, which TrimBitmap reads as four bytes each.
                Int32Rect rect = TrimBitmap(bmp);
                theImage = new CroppedBitmap(bmp, rect);
            }
            else
            {
                theImage = bmp;
            }

            using (FileStream outStream = new FileStream(path.LocalPath, FileMode.Create))
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(theImage));
                encoder.Save(outStream);
                outStream.Close();
            }
            element.LayoutTransform = transform; // Revert the canvas back to its original orientation.

        }

        /// <summary>
        /// Same as the canvas export, but the size is the Viewbox's ActualWidth and ActualHeight,
        /// so it must already have been laid out.
        /// </summary>
        public static void ExportToJpg(Uri path, Viewbox surface, bool trim)
        {
            if (path == null) return;

            double dimension = 96;
            Transform transform = surface.LayoutTransform;
            surface.LayoutTransform = null;
            // A Viewbox that has never been laid out has an actual size of zero, which gives a
            // zero-sized bitmap.
            var size = new Size(surface.ActualWidth, surface.ActualHeight);
            surface.Measure(size);
            surface.Arrange(new Rect(size));

            RenderTargetBitmap bmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, dimension, dimension, PixelFormats.Pbgra32);
            bmp.Render(surface);
            BitmapSource theImage = null;

            if (trim)
            {
                Int32Rect rect = TrimBitmap(bmp);
                theImage = new CroppedBitmap(bmp, rect);
            }
            else
            {
                theImage = bmp;
            }

            using (FileStream outStream = new FileStream(path.LocalPath, FileMode.Create))
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder
                {
                    Frames = { BitmapFrame.Create(theImage) }
                };
                encoder.Save(outStream);
                outStream.Close();
            }
            surface.LayoutTransform = transform; // Revert the canvas back to its original orientation.
        }

        /// <summary>
        /// A new IniFile is built on each access from OurImaging.ini in the imaging root.
        /// </summary>
        private static IniFile OurImagingIniFile
        {
            get
            {
                string filename = System.IO.Path.Combine(PathVpImaging, "OurImaging.ini");
                return new IniFile(filename);
            }
        }

        /// <summary>
        /// Fills image names colllection
        /// </summary>
        /// <param name="thecol"> The image name collection</param>
        public static void FillColImageNamesKeyName(ref Dictionary<string, string> thecol)
        {
            // Each entry of the ImageName section is split on '='; the second part becomes the
            // key. Example: "01=Facial lateral" gives col["Facial lateral"] = "01".
            foreach (string[] parts in OurImagingIniFile.GetINISection("ImageName").Cast<string>().Select(imagename => imagename.Split('=')))
            {
                // Dictionary.Add throws on a repeated name, and an entry without '=' has no
                // parts[1] and throws too.
                thecol.Add(parts[1], parts[0]);
            }
        }

        public static void FillColImageNamesKeyNumber(ref Dictionary<string, string> thecol)
        {
            // The reverse mapping: "01=Facial lateral" gives col["01"] = "Facial lateral";
            // repeated numbers throw.
            foreach (string[] parts in OurImagingIniFile.GetINISection("ImageName").Cast<string>().Select(imagename => imagename.Split('=')))
            {
                thecol.Add(parts[0], parts[1]);
            }
        }

        /// <summary>
        /// Formats Age's result with days dropped; e.g. 2010-03-15 to 2015-02-10 gives "4 yrs. 10
        /// mos.".
        /// </summary>
        public static string FormatAge(string startDate, string endDate)
        {
            int years = 0;
            int months = 0;
            int days = 0;

            Age(startDate, endDate, ref years, ref months, ref days);

            return (Convert.ToString(years) + " yrs. " + Convert.ToString(months) + " mos.");
        }

        /// <summary>
        /// Renders element at a resolution chosen so its output covers width x height
        /// device-independent units at up to 300 dpi, optionally trimmed to non-white content.
        /// </summary>
        public static BitmapSource GetBitmap(FrameworkElement element, int? dpiX, int? dpiY, double width, double height, bool trim, string debugFilenameAddition = "")
        {
            // Missing dpi values default to 300, and larger ones are capped at 300; smaller values
            // are kept.
            if (!dpiX.HasValue)
                dpiX = 300;
            else if (dpiX > 300)
                dpiX = 300;

            if (!dpiY.HasValue)
                dpiY = 300;
            else if (dpiY > 300)
                dpiY = 300;
            Transform transform = element.LayoutTransform;
            element.LayoutTransform = null;
            var size = new Size(element.ActualWidth, element.ActualHeight);
            element.Measure(size);
            element.Arrange(new Rect(size));
            BitmapSource theImage = null;

            RenderTargetBitmap bmp = null;
            // Target size in pixels: e.g. width 960 at 300 dpi is 960 x 300 / 96 = 3000 pixels.
            var theClientWidth = (width) * (dpiX.Value / 96.0);
            var theClientHeight = (height) * (dpiY.Value / 96.0);

            var theZoom = 1.0;

            // Ratios of target pixels to the element's own size; an element with zero actual size
            // makes these infinite.
            var theRatioX = theClientWidth / (element.ActualWidth);
            var theRatioY = theClientHeight / (element.ActualHeight);

            // The larger ratio wins, so the render covers the target in both directions; e.g.
            // ratios 3.0 and 2.5 give zoom 3.0.
            theZoom = theRatioX;

            if (theRatioX > theRatioY)
                theZoom = theRatioX;

            if (theRatioY > theRatioX)
                theZoom = theRatioY;

            // The pixel size and the dpi both scale by the zoom, so the element fills the bitmap
            // exactly: zoom 3.0 on a 1000-unit-wide element gives 3000 pixels at 288 dpi.
            bmp = new RenderTargetBitmap(
                (int)((element.ActualWidth) * theZoom),
                (int)((element.ActualHeight) * theZoom), 96 * theZoom, 96 * theZoom, PixelFormats.Pbgra32);

            bmp.Render(element);
            Int32Rect rect = new Int32Rect();
            if (trim)
            {
                rect = TrimBitmap(bmp);
                theImage = new CroppedBitmap(bmp, rect);
            }
            else
                theImage = bmp;


            element.LayoutTransform = transform;
            return theImage;
        }

        /// <summary>
        /// Loads an image file fully into memory; filename must be an absolute path or a URI that
        /// Uri accepts.
        /// </summary>
        public static BitmapImage GetBitmapImage(string filename)
        {
            BitmapImage retval = new BitmapImage();
            retval.BeginInit();
            retval.CacheOption = BitmapCacheOption.OnLoad; //otherwise the image remains open.
            retval.UriSource = new Uri(filename);
            retval.EndInit();
            return retval;
        }

        /// <summary>
        /// Looks up the patient id for a primary code; returns 0 when no row matches.
        /// </summary>
        public static int GetPAID(string primarycode)
        {
            int thepaid = 0;
            var myConnection = new SqlConnection(ConnectStr);
            myConnection.Open();

            // LIKE with a parameter means '%' or '_' in the code act as wildcards; only the first
            // row returned is read.
            var myCommand = new SqlCommand("SELECT paid FROM Patient WHERE paPrimaryCode LIKE @primarycode", myConnection);
            myCommand.Parameters.AddWithValue("@primarycode", primarycode);
            var myReader = myCommand.ExecuteReader();

            // Convert.ToInt32 throws if the paid column is DBNull.
            if (myReader.Read())
            {
                thepaid = Convert.ToInt32(myReader[0]);
            }
            myReader.Close();
            myConnection.Close();

            return thepaid;
        }


        /// <summary>
        /// Copies the canvas to the clipboard at its actual size and 96 dpi, with its layout
        /// transform removed for the render and then restored.
        /// </summary>
        public static void PutOnClipboard(Canvas surface)
        {
            double dimension = 96;

            Transform transform = surface.LayoutTransform;
            surface.LayoutTransform = null;
            var size = new Size(surface.ActualWidth, surface.ActualHeight);
            surface.Measure(size);
            surface.Arrange(new Rect(size));

            RenderTargetBitmap bmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, dimension, dimension, PixelFormats.Pbgra32);
            bmp.Render(surface);
            // Clipboard.SetImage must run on an STA thread, which the WPF UI thread is.
            Clipboard.SetImage(bmp);

            surface.LayoutTransform = transform;
        }

        /// <summary>
        /// Viewbox version of the clipboard copy; the render steps are the same as for the canvas.
        /// </summary>
        public static void PutOnClipboard(Viewbox surface)
        {
            double dimension = 96;

            Transform transform = surface.LayoutTransform;
            surface.LayoutTransform = null;
            var size = new Size(surface.ActualWidth, surface.ActualHeight);
            surface.Measure(size);
            surface.Arrange(new Rect(size));

            RenderTargetBitmap bmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, dimension, dimension, PixelFormats.Pbgra32);
            bmp.Render(surface);
            Clipboard.SetImage(bmp);

            surface.LayoutTransform = transform; // Revert the canvas back to its original orientation.
        }

        /// <summary>
        /// Read MelsaFen xml file for analysis and structures.
        /// </summary>
        /// <returns>True if succeeded.</returns>
        public static bool ReadMelsaFenXML()
        {
            // Loads the analysis name, report option, superimposition library and selected
            // structures from the settings file; returns false if the file is missing or
            // malformed, or if no analysis is named.
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(MelsaFenXmlPath);
            }
            catch (FileNotFoundException)
            {
                // Only these two exception types become false; any other load error propagates to
                // the caller.
                return (false); //couldn't find the file
            }
            catch (XmlException)
            {
                return (false);
            }

            // Load the name of the last analysis used
            XmlNode xNode = doc.SelectSingleNode("MelsaFen/SelectedAnalysis");
            if (xNode != null)
            {
                SelectedAnalysis = xNode.InnerXml;
            }

            // Load if the trace should be printed out on the analysis report or not
            xNode = doc.SelectSingleNode("MelsaFen/PrintTraceOnReport");
            if (xNode != null)
            {
                bool result = true;
                // TryParse writes false when it fails, so an unreadable value becomes false, not
                // the initial true.
                bool.TryParse(xNode.InnerXml, out result);
                PrintTraceOnReport = result;
            }
            else
            {
                PrintTraceOnReport = true;
            }

            // Load the superimposition structures that are stored in the xml
            XPathNavigator xNavigate = doc.CreateNavigator();
            XPathNodeIterator xIter = xNavigate.Select("descendant::Superimposition");
            // Presets are cleared only when the file holds at least one superimposition, so an
            // empty library in the file keeps the two presets.
            if (xIter.Count > 0)
            {
                // Superimpositionlibrary should not load any preset superimpositions, but should
                // instead load the last ones used.
                Superimpositionlibrary.Clear();
            }
            while (xIter.MoveNext())
            {
                // Each superimposition needs all seven child elements; a missing one makes
                // SelectSingleNode return null and the Value access throw.
                var newStructure = new SuperimpositionLibraryItem(xIter.Current.SelectSingleNode("Name").Value,
                    xIter.Current.SelectSingleNode("Structure0").Value,
                    xIter.Current.SelectSingleNode("Landmark0").Value,
                    xIter.Current.SelectSingleNode("Structure1").Value,
                    xIter.Current.SelectSingleNode("Landmark1").Value,
                    xIter.Current.SelectSingleNode("OriginStructure").Value,
                    xIter.Current.SelectSingleNode("OriginLandmark").Value);
                // Two superimpositions with the same name make Add throw.
                Superimpositionlibrary.Add(newStructure.Name, newStructure);
            }
            // Load currently active structures from the cached xml file.
            xIter = xNavigate.Select("descendant::Structure");
            // Structures are appended to the current collection, not replacing it, so calling this
            // twice duplicates them.
            while (xIter.MoveNext())
            {
                SelectedStructures.Add(xIter.Current.InnerXml);
            }

            // The structures are already loaded by this point, even when this returns false.
            if (string.IsNullOrWhiteSpace(SelectedAnalysis)) return false;
            // Get a default structure set from the analysis files that are selected. This should
            // only occur if the anlaysis file has not been loaded at least once after installation.
            if (SelectedStructures == null || SelectedStructures.Count == 0)
            {
                // Uses the property setter, so the new list also reaches frmMain, and then saves
                // it so the next read finds structures.
                SelectedStructures = new ObservableCollection<string>(LoadStandardStructures(SelectedAnalysis));
                if (SelectedStructures == null || SelectedStructures.Count == 0) return false;
                WriteMelsaFenXML();
            }
            return true; // success
        }

        /// <summary>
        /// Sends the file at filepath, GZip-compressed and tagged with the primary code and its
        /// file name, over the pipe named by PipeAddressEdge.
        /// </summary>
        public static void SaveDataToEdge(string filepath)
        {
            var melsaFenData = new MelsaFenData
                                    {
                                        PrimaryCode = PrimaryCode,
                                        CompressedBytes = Compression.Compress(filepath.ReadFromFile(), CompressionType.GZip),
                                        FileName = System.IO.Path.GetFileName(filepath)
                                    };

            OurDataAccess.Global.UploadMelsaFenData(PipeAddressEdge, melsaFenData);
        }

        /// <summary>
        /// Uploads one image file with its type id taken from the file name and the timepoint name
        /// given; when no pipe address is set, this does nothing.
        /// </summary>
        public static void SaveImageToEdge(string timePointName, string filepath)
        {
            // A null pipe address means the app is not connected to a host, so nothing is sent.
            if (PipeAddressEdge != null)
            {
                int imageTypeId = OurImage.GetImageTypeIdFromFileName(filepath);

                var ourImage = new OurImage
                {
                    ImageFormat = OurImage.GetImageFormat(System.IO.Path.GetExtension(filepath))
                    , PrimaryCode = PrimaryCode
                    , PatientId = PatientId
                    , ImageType = new ImageType(imageTypeId)
                    , TimePoint = new TimePoint { Name = timePointName, Id = 1 }
                    , ChangeDate = DateTime.Now
                    , ImageBytes = filepath.ReadFromFile()
                };
                // The upload file name is derived from the properties set above, so it must be
                // called after they are all set.
                ourImage.SetFileNameFromProperties();
                Global.UploadImage(PipeAddressEdge, ourImage);
            }
        }
        /// <summary>
        /// Writes the whole settings file again from the current static state; any failure is
        /// reported in a message box rather than thrown.
        /// </summary>
        public static void WriteMelsaFenXML()
        {
            try
            {
                // Element names here must stay in step with those ReadMelsaFenXML and
                // SetCustomAnalysisPath read.
                var w = XmlWriter.Create(MelsaFenXmlPath, xmlwritersettings);
                w.WriteStartElement("MelsaFen");
                // A blank analysis name is replaced by McNamara, and the static field itself is
                // changed, not only the file.
                if (string.IsNullOrWhiteSpace(SelectedAnalysis))
                {
                    SelectedAnalysis = "McNamara";
                }
                // The CustomAnalysisPath written here is read back by SetCustomAnalysisPath on the
                // next start.
                w.WriteElementString("SelectedAnalysis", SelectedAnalysis);
                w.WriteElementString("CustomAnalysisPath", CustomAnalysisPath);
                w.WriteElementString("PrintTraceOnReport", PrintTraceOnReport.ToString());

                w.WriteStartElement("SuperimpositionLibrary");
                foreach (var kv in Superimpositionlibrary)
                {
                    w.WriteStartElement("Superimposition");
                    w.WriteElementString("Name", kv.Value.Name);
                    w.WriteElementString("Structure0", kv.Value.Structure0);
                    w.WriteElementString("Landmark0", kv.Value.Landmark0);
                    w.WriteElementString("Structure1", kv.Value.Structure1);
                    w.WriteElementString("Landmark1", kv.Value.Landmark1);
                    w.WriteElementString("OriginStructure", kv.Value.OriginStructure);
                    w.WriteElementString("OriginLandmark", kv.Value.OriginLandmark);

                    w.WriteEndElement();
                }
                w.WriteEndElement();

                w.WriteStartElement("Structures");
                // Each structure string is written as element text, so any markup in it is
                // escaped.
                foreach (string structuretext in SelectedStructures)
                {
                    w.WriteElementString("Structure", structuretext);
                }
                w.WriteEndElement();

                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            catch (Exception)
            {
                // The writer is not closed on this path, so the file may stay locked until the
                // writer is collected.
                MessageBox.Show("The file '" + MelsaFenXmlPath + "' could not be saved.  Please check the permission and make sure the file is not marked as read only.", "MelsaFen");
            }
        }

        /// <summary>
        /// Finds the bounds of everything in the bitmap that is not white.
        /// </summary>
        public static Int32Rect TrimBitmap(BitmapSource source)
        {
            // Copies all pixels into a byte array, then scans inward from each side for the first
            // pixel that is not pure white and returns the tight rectangle around them.
            int stride = (source.PixelWidth * source.Format.BitsPerPixel + 7) / 8;
            byte[] pixels = new byte[source.PixelHeight * stride];
            source.CopyPixels(new Int32Rect(0, 0, source.PixelWidth, source.PixelHeight), pixels, stride, 0);

            Func<int, int, bool> isWhite = (x, y) =>
            {
                // Four bytes per pixel are assumed, as in Pbgra32; bytes 0 to 2 are blue, green
                // and red, and alpha is ignored.
                int offset = y * stride + 4 * x;
                return pixels[offset] == 255 && pixels[offset + 1] == 255 && pixels[offset + 2] == 255;
            };

            // Sentinels that are overwritten by the scans below; all-white input returns before
            // they are used.
            int left = int.MaxValue;
            int right = int.MinValue;
            int top = int.MaxValue;
            int bottom = int.MinValue;

            bool found = false;
            // Left edge: the columns are scanned from the left, and the first column holding any
            // non-white pixel stops the search.
            for (int x = 0; x < source.PixelWidth && !found; x++)
            {
                for (int y = 0; y < source.PixelHeight; y++)
                {
                    if (!isWhite(x, y))
                    {
                        left = x;
                        found = true;
                        break;
                    }
                }
            }
            // An all-white bitmap gives an empty rectangle, which callers pass to CroppedBitmap as
            // it is.
            if (!found)
            {
                return new Int32Rect();
            }

            found = false;
            // Top edge: rows are scanned from the top, starting at the left edge found above.
            for (int y = 0; y < source.PixelHeight && !found; y++)
            {
                for (int x = left; x < source.PixelWidth; x++)
                {
                    if (!isWhite(x, y))
                    {
                        top = y;
                        found = true;
                        break;
                    }
                }
            }

            found = false;
            // Right edge: columns are scanned from the right down to the left edge, below the top.
            for (int x = source.PixelWidth - 1; x >= left && !found; x--)
            {
                for (int y = top; y < source.PixelHeight; y++)
                {
                    if (!isWhite(x, y))
                    {
                        right = x;
                        found = true;
                        break;
                    }
                }
            }

            found = false;
            // Bottom edge: rows are scanned from the bottom, checking only between left and right.
            for (int y = source.PixelHeight - 1; y >= top && !found; y--)
            {
                for (int x = left; x <= right; x++)
                {
                    if (!isWhite(x, y))
                    {
                        bottom = y;
                        found = true;
                        break;
                    }
                }
            }

            // Bounds are inclusive, hence the +1: a 10 x 10 image whose only dark pixel is at
            // (3,4) gives (3,4,1,1).
            return new Int32Rect(left, top, right - left + 1, bottom - top + 1);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows which critical file is missing and ends the application with exit code -1; callers
        /// keep running until control returns to the dispatcher.
        /// </summary>
        internal static void CriticalFileMissing(FileNotFoundException fnfEx)
        {
            MessageBox.Show(string.Format("The file {0} could not be found.  It is a critical startup file.  Please contact support for information on how to obtain this file.",
                fnfEx.FileName), "Critical File Missing", MessageBoxButton.OK, MessageBoxImage.Error);
            // Shutdown does not stop the calling method; execution continues after this call.
            Application.Current.Shutdown(-1);
        }

        /// <summary>
        /// Builds the database password from the customer number: the digits are reversed, and each
        /// digit, with a running total, picks two entries of a 65-entry table that are
        /// concatenated.
        /// </summary>
        private static string GetVPLogin(string custNum)
        {
            int maxVal = 65;
            // lookups holds maxVal (65) entries, so lookupA and lookupB must each stay within 0 to
            // 64.
            string[] lookups = Enumerable.Repeat("LOOKUP_TABLE_PLACEHOLDER", maxVal).ToArray();

            var mynum = custNum;
            int myLen = mynum.Length;
            string strFlipped = "";

            // Reverses the string: "12" becomes "21".
            for (var i = 0; i < mynum.Length; i++)
            {
                strFlipped += mynum.Substring((mynum.Length - 1) - i, 1);
            }

            int accum = 0;
            int totTemp;
            int lookupA, lookupB;
            string vplogin = "";

            for (int i = 0; i < myLen; i++)
            {
                // Each step adds the digit, 9 times its position, 7 and the previous total;
                // non-digit characters make int.Parse throw.
                totTemp = (int.Parse(strFlipped.Substring(i, 1)) + (9 * (i))) + 7 + accum;
                // Totals above 5183 are reduced by 5183 once.
                if (totTemp > 5183) totTemp -= 5183;
                // lookupA is the quotient plus the position plus one, and lookupB the remainder;
                // for "12", step 0 gives totTemp 9, so entries 1 and 9.
                lookupA = totTemp / maxVal + i + 1;
                lookupB = totTemp % maxVal;
                accum = totTemp;
                // Continuing the example: step 1 gives 1 + 9 + 7 + 9 = 26, so entries 2 and 26 are
                // appended after entries 1 and 9.
                vplogin += lookups[lookupA] + lookups[lookupB];
            }
            return vplogin;
        }

        /// <summary>
        /// Fills a race x sex x view x age grid of cephstd norms, one for every combination of
        /// non-sentinel enum values.
        /// </summary>
        private static void OpenStandardsIntoMemory()
        {
            Bolton.cephstd[,,,] thecephstd = null;
            int thesizeof_race = 2; //intro cephstd structure to memory
            int thesizeof_sex = 3;
            int thesizeof_pView = 2;
            int thesizeof_age = 18;

            // The dimensions must be at least the number of each enum's values minus its end_
            // sentinel, or the counters run past them.
            thecephstd = new Bolton.cephstd[thesizeof_race, thesizeof_sex, thesizeof_pView, thesizeof_age];
            int counter_race = 0;

            // Counters move only on non-sentinel values, so the indices stay dense: the first
            // value of each enum maps to [0,0,0,0].
            foreach (Bolton.Race race in Enum.GetValues(typeof(Bolton.Race)))
            {
                if (race != Bolton.Race.end_race)
                {
                    int counter_sex = 0;
                    foreach (Bolton.Sex sex in Enum.GetValues(typeof(Bolton.Sex)))
                    {
                        if (sex != Bolton.Sex.end_sex)
                        {
                            int counter_pView = 0;
                            foreach (Bolton.pView pView in Enum.GetValues(typeof(Bolton.pView)))
                            {
                                if (pView != Bolton.pView.end_view)
                                {
                                    int counter_age = 0;
                                    foreach (Bolton.Age age in Enum.GetValues(typeof(Bolton.Age)))
                                    {
                                        if (age != Bolton.Age.end_age)
                                        {
                                            // Each cephstd is built from its four enum values; the
                                            // slot comes from the counters, not from the enum
                                            // numbers.
                                            thecephstd[counter_race, counter_sex, counter_pView, counter_age] = new Bolton.cephstd(race, sex, pView, age);
                                            counter_age++;
                                        }
                                    }
                                    counter_pView++;
                                }
                            }
                            counter_sex++;
                        }
                    }
                    counter_race++;
                }
            }
        }

        /// <summary>
        /// Unlocks the imaging toolkit and looks up the image type ids used when saving images.
        /// </summary>
        internal void ApplicationInitialization()
        {
            //initialize LeadtTools
            RasterSupport.Unlock(RasterSupportType.Medical, "LEADTOOLS_UNLOCK_KEY_PLACEHOLDER");

            // Codec startup follows the unlock, so the medical features are available to every
            // later load and save.
            RasterCodecs.Startup();

            // Without the host flag, image type ids come from OurImaging.ini; with it, from
            // ImageTypes.xml in the imaging root.
            if (!IsEdgeFamily)
            {
                var col = new Dictionary<string, string>();
                // Ids taken from the ini file are used as they are, with no zero padding.
                FillColImageNamesKeyName(ref col);
                // Use a default for facial lateral when the ini file doesn't name it
                if (col.ContainsKey("Facial lateral"))
                {
                    ImageIdFacialLateral = col["Facial lateral"];
                }
                else
                {
                    ImageIdFacialLateral = "01";
                }
                if (col.ContainsKey("Traced Lateral"))
                    ImageIdTracedLateral = col["Traced Lateral"];
                if (col.ContainsKey("Traced Lateral Ceph"))
                    ImageIdTracedLateralCeph = col["Traced Lateral Ceph"];
                if (col.ContainsKey("Traced Lateral Photo"))
                    ImageIdTracedLateralPhoto = col["Traced Lateral Photo"];
                if (col.ContainsKey("Analysis Report"))
                    ImageIdAnalysisReport = col["Analysis Report"];
                if (col.ContainsKey("Superimposition"))
                    ImageIdSuperimposition = col["Superimposition"];

            }
            else
            {
                // Only facial lateral has a default; every other id stays empty when the file or
                // its entry is missing.
                string global_ini = System.IO.Path.Combine(new DirectoryInfo(PathVpImaging).FullName, "ImageTypes.xml");
                if (File.Exists(global_ini))
                {
                    StreamReader sr;
                    sr = new StreamReader(global_ini);

                    // The whole file is lowercased before parsing, so element names and type names
                    // match in lowercase whatever their case in the file.
                    string global_input = sr.ReadToEnd().ToLower();
                    sr.Close();
                    XElement xml = XElement.Parse(global_input);

                    ImageIdFacialLateral = "01";


                    // The first imagetype whose name matches wins; an imagetype without a name
                    // element makes the lookup throw.
                    var temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "facial lateral").FirstOrDefault();

                    // Ids read from the XML are padded to two characters, so "7" becomes "07".
                    if (temp != null)
                        ImageIdFacialLateral = AtLeastTwoCharacters(temp.Element("id").Value);


                    temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "traced lateral").FirstOrDefault();
                    if (temp != null)
                        ImageIdTracedLateral = AtLeastTwoCharacters(temp.Element("id").Value);

                    temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "traced lateral ceph").FirstOrDefault();
                    if (temp != null)
                        ImageIdTracedLateralCeph = AtLeastTwoCharacters(temp.Element("id").Value);

                    temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "traced lateral photo").FirstOrDefault();
                    if (temp != null)
                        ImageIdTracedLateralPhoto = AtLeastTwoCharacters(temp.Element("id").Value);

                    temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "analysis report").FirstOrDefault();
                    if (temp != null)
                        ImageIdAnalysisReport = AtLeastTwoCharacters(temp.Element("id").Value);

                    temp = xml.Elements("imagetype").Where(el => el.Element("name").Value == "superimposition").FirstOrDefault();
                    if (temp != null)
                        ImageIdSuperimposition = AtLeastTwoCharacters(temp.Element("id").Value);

                }
                else
                {
                    ImageIdFacialLateral = "01";
                }
            }
        }

        /// <summary>
        /// Pads one-character values with a leading zero; longer values and empty strings pass
        /// through unchanged, and a null value throws.
        /// </summary>
        private string AtLeastTwoCharacters(string value)
        {
            if (value.Length == 1)
                return "0" + value;
            else return value;
        }
        #endregion
    }
}
