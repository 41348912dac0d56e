/*
 * Lets the user pick an analysis definition and edit the ordered list of structures it uses, plus
 * a custom folder for extra definitions and a trace-printing flag. LoadAnalysis reads definitions
 * from embedded resources and from the custom folder into the static AnalysisNames dictionary.
 * Setting SelectedAnalysis then fires SetStructures, which refills SelectedStructures from that
 * definition's Structure elements. The move buttons shift names between the available list, whose
 * filter hides names already selected, and the selected list. The view is refreshed after each
 * change. OK checks the mandible/symphysis rule, copies the selection into App and sets
 * DialogResult. The Closing handler then saves the path and trace flag and writes the settings
 * file, but only when DialogResult is true.
 */
#pragma warning disable 1591

namespace MelsaFen
{
    #region #using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using System.Windows.Resources;
    using System.Xml;
    using System.Xml.XPath;

    using Dorvolor.Client.Controls.ClientControls;
    using Dorvolor.DataTypes.ExtensionMethods;


    #endregion

    /// <summary>
    /// Interaction logic for FrmAnalysisOptions.xaml
    /// </summary>
    public partial class FrmAnalysisOptions : Window
    {
        /// <summary>
        /// Static, so definitions loaded by one window remain for later ones. It is keyed by the
        /// Analysis/Name text, and the first document seen with a given name is the one kept.
        /// </summary>
        public static readonly Dictionary<string, XmlDocument> AnalysisNames = new Dictionary<string, XmlDocument>();

        public static readonly DependencyProperty CustomAnalysisPathProperty = DependencyProperty.Register(
            "CustomAnalysisPath", typeof(string), typeof(FrmAnalysisOptions), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SelectedStructuresProperty = DependencyProperty.Register(
            "SelectedStructures", typeof(ObservableCollection<string>), typeof(FrmAnalysisOptions), new FrameworkPropertyMetadata(null, OnSelectedStructuresChanged));

        public static readonly DependencyProperty AvailableAnalysisProperty = DependencyProperty.Register(
            "AvailableAnalysis", typeof(List<string>), typeof(FrmAnalysisOptions), new FrameworkPropertyMetadata(null, OnAvailableAnalysisChanged));

        /// <summary>
        /// The default is string.Empty, so assigning an empty App.SelectedAnalysis raises no change
        /// callback and leaves SelectedStructures as it was.
        /// </summary>
        public static readonly DependencyProperty SelectedAnalysisProperty = DependencyProperty.Register(
            "SelectedAnalysis", typeof(string), typeof(FrmAnalysisOptions), new FrameworkPropertyMetadata(string.Empty, OnSelectedAnalysisChanged));

        public static readonly DependencyProperty PrintTraceOnReportProperty = DependencyProperty.Register(
            "PrintTraceOnReport", typeof(bool), typeof(FrmAnalysisOptions), new FrameworkPropertyMetadata(true, OnPrintTraceOnReportChanged));
            

        public FrmAnalysisOptions()
        {
            this.InitializeComponent();

            // Created before LoadAnalysis, because setting SelectedAnalysis there calls
            // SetStructures, which clears this collection.
            this.SelectedStructures = new ObservableCollection<string>();
            this.CustomAnalysisPath = App.CustomAnalysisPath;
            this.PrintTraceOnReport = App.PrintTraceOnReport;
            this.Closing += this.FrmAnalysisOptions_Closing;
            this.LoadAnalysis();

            // A non-empty saved selection from App replaces, with a copy, the structures that
            // SetStructures took from the analysis definition. This way the user's last saved
            // order wins.
            if (App.SelectedStructures != null && App.SelectedStructures.Count > 0)
            {
                this.SelectedStructures = new ObservableCollection<string>(App.SelectedStructures);
            }

            this.ResetAvailableStructures();
            this.SetIcon();
        }

        public string CustomAnalysisPath
        {
            get
            {
                return (string)this.GetValue(CustomAnalysisPathProperty);
            }

            set
            {
                this.SetValue(CustomAnalysisPathProperty, value);
            }
        }

        public ObservableCollection<string> SelectedStructures
        {
            get
            {
                return (ObservableCollection<string>)this.GetValue(SelectedStructuresProperty);
            }

            set
            {
                this.SetValue(SelectedStructuresProperty, value);
            }
        }

        private static void OnSelectedStructuresChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FrmAnalysisOptions)d).OnSelectedStructuresChanged(e);
        }

        public List<string> AvailableAnalysis
        {
            get
            {
                return (List<string>)this.GetValue(AvailableAnalysisProperty);
            }

            set
            {
                this.SetValue(AvailableAnalysisProperty, value);
            }
        }

        private static void OnAvailableAnalysisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FrmAnalysisOptions)d).OnAvailableAnalysisChanged(e);
        }

        public string SelectedAnalysis
        {
            get
            {
                return (string)this.GetValue(SelectedAnalysisProperty);
            }

            set
            {
                this.SetValue(SelectedAnalysisProperty, value);
            }
        }

        private static void OnSelectedAnalysisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FrmAnalysisOptions)d).OnSelectedAnalysisChanged(e);
        }

        public bool PrintTraceOnReport
        {
            get
            {
                return (bool)this.GetValue(PrintTraceOnReportProperty);
            }

            set
            {
                this.SetValue(PrintTraceOnReportProperty, value);
            }
        }

        private static void OnPrintTraceOnReportChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FrmAnalysisOptions)d).OnPrintTraceOnReportChanged(e);
        }

        protected virtual void OnAvailableAnalysisChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Each change of analysis discards the current selection and reloads it from the chosen
        /// definition.
        /// </summary>
        protected virtual void OnSelectedAnalysisChanged(DependencyPropertyChangedEventArgs e)
        {
            this.SetStructures();
        }

        protected virtual void OnSelectedStructuresChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        protected virtual void OnPrintTraceOnReportChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        private void AvailableStructures_Filter(object sender, FilterEventArgs e)
        {
            // A null item is replaced by a plain object so that ToString does not throw.
            string name = (e.Item ?? new object()).ToString();
            // Hides any name already in SelectedStructures; when that collection is null, nothing
            // is hidden.
            e.Accepted = this.SelectedStructures == null || !this.SelectedStructures.Contains(name);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string path;
            // The path changes only when the browser returns true, so cancelling keeps the
            // previous folder.
            if (FolderBrowser.BrowseForFolder(out path, this, this.CustomAnalysisPath)) {
                this.CustomAnalysisPath = path;
            }
        }

        private void FrmAnalysisOptions_Closing(object sender, CancelEventArgs e)
        {
            // Cancel and the window's close button leave DialogResult not true, so nothing is
            // saved. The analysis and structures are stored by CmdOkClick, not here.
            if (this.DialogResult != true) {
                return;
            }
            App.CustomAnalysisPath = this.CustomAnalysisPath;
            App.PrintTraceOnReport = this.PrintTraceOnReport;
            App.WriteMelsaFenXML();
        }

        private static string AddAnalysis(XmlDocument analysisDefinition)
        {
            if (analysisDefinition == null) {
                return string.Empty;
            }

            // The name comes from the Analysis/Name element. A document without that element is
            // not registered and yields an empty name.
            XmlNode xNode = analysisDefinition.SelectSingleNode("Analysis/Name");

            if (xNode != null) {
                string s = xNode.InnerXml;
                // A name that is already present keeps its first document, yet the name is still
                // returned so the caller can list it.
                if (!AnalysisNames.ContainsKey(s)) {
                    AnalysisNames.Add(s, analysisDefinition);
                }

                return s;
            }

            return string.Empty;
        }

        private void CmdCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CmdMoveLeftClick(object sender, RoutedEventArgs e)
        {
            if (lstStructures.SelectedItem == null || this.SelectedStructures == null) {
                return;
            }

            var s = lstStructures.SelectedItem.ToString();

            // The Contains check keeps names unique, which the Remove-then-Insert moves below rely
            // on, since Remove takes the first match.
            if (this.SelectedStructures.Contains(s) == false) {
                this.SelectedStructures.Add(s);
                this.ResetAvailableStructures();
            }
        }

        private void CmdMoveRightClick(object sender, RoutedEventArgs e)
        {
            if (lstSelectedStructures.SelectedItem == null || this.SelectedStructures == null) {
                return;
            }

            var s = lstSelectedStructures.SelectedItem.ToString();

            if (this.SelectedStructures.Contains(s)) {
                this.SelectedStructures.Remove(s);
                this.ResetAvailableStructures();
            }
        }

        private void CmdMoveUpClick(object sender, RoutedEventArgs e)
        {
            // Index 0 cannot move up; this also covers a list with a single item.
            if (lstSelectedStructures.SelectedItem == null || this.SelectedStructures == null || lstSelectedStructures.SelectedIndex == 0) {
                return;
            }

            object item = lstSelectedStructures.SelectedItem;
            int itemIndex = lstSelectedStructures.SelectedIndex;
            
            // Removes the item, then inserts it one position earlier. With A, B, C and C selected
            // at index 2, Remove leaves A, B, and Insert at 1 gives A, C, B. The selection then
            // follows the moved item.
            this.SelectedStructures.Remove(item.ToString());
            this.SelectedStructures.Insert(itemIndex - 1, item.ToString());
            lstSelectedStructures.SelectedIndex = itemIndex - 1;
            lstSelectedStructures.ScrollIntoView(item.ToString());
        }

        private void CmdMoveDownClick(object sender, RoutedEventArgs e)
        {
            // The last index cannot move down.
            if (lstSelectedStructures.SelectedItem == null || this.SelectedStructures == null || lstSelectedStructures.SelectedIndex == this.SelectedStructures.Count - 1) {
                return;
            }

            object item = lstSelectedStructures.SelectedItem;
            int itemIndex = lstSelectedStructures.SelectedIndex;
            
            // With A, B, C and A selected at index 0, Remove leaves B, C, and Insert at 1 gives B,
            // A, C.
            this.SelectedStructures.Remove(item.ToString());
            this.SelectedStructures.Insert(itemIndex + 1, item.ToString());
            lstSelectedStructures.SelectedIndex = itemIndex + 1;
            lstSelectedStructures.ScrollIntoView(item.ToString());
        }

        private void CmdOkClick(object sender, RoutedEventArgs e)
        {
            // Reads lstSelectedStructures.Items, so the structure types checked are exactly those
            // the list shows.
            bool hasMandSym = false, hasMandibleBody = false;
            foreach (var item in lstSelectedStructures.Items) {
                string structurestype = Structure.ByName((string)item).StructureType;
                if (structurestype == "Symphysis")
                    hasMandSym = true;
                if (structurestype == "Mandible")
                    hasMandibleBody = true;
            }
            // Accepts only when the two flags match: either both a Symphysis and a Mandible
            // structure type are present, or neither is. Having one without the other shows the
            // message and keeps the window open.
            if (hasMandibleBody && hasMandSym || !hasMandibleBody && !hasMandSym) {
                // With no analysis chosen, App keeps its old analysis and structures, yet the
                // dialog still closes as accepted.
                if (!string.IsNullOrWhiteSpace(this.SelectedAnalysis)) {
                    App.SelectedAnalysis = this.SelectedAnalysis;
                    // App receives this same collection object, not a copy.
                    App.SelectedStructures = this.SelectedStructures;
                }                
                // Setting DialogResult closes a window shown with ShowDialog. That runs
                // FrmAnalysisOptions_Closing, which persists the path and trace flag.
                DialogResult = true;
            } 
            else
                MessageBox.Show("You need to have both a mandible symphysis structure type and a mandible structure type selected, or neither type selected.");
        }

        private void LoadAnalysis()
        {
            var tempAvailableAnalysis = new List<string>();

            //// Get standard analysis from resources
            if (App.StandardAnalysisFiles != null) {
                foreach (string standardAnalysisFile in App.StandardAnalysisFiles) {
                    Stream analysisStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(standardAnalysisFile);
                    var analysisXml = new XmlDocument();
                    // With no XmlResolver, external resources referenced by a definition are not
                    // fetched.
                    analysisXml.XmlResolver = null;

                    // A resource name with no matching embedded resource gives a null stream and
                    // is skipped.
                    if (analysisStream != null) {
                        analysisXml.Load(analysisStream);
                        var s = AddAnalysis(analysisXml);

                        if (!string.IsNullOrWhiteSpace(s) && !tempAvailableAnalysis.Contains(s)) {
                            tempAvailableAnalysis.Add(s);
                        }                        
                    }
                }
            }            

            // Custom definitions are read after the standard ones. So a custom file whose name
            // duplicates a standard analysis leaves the standard document in AnalysisNames.
            if (Directory.Exists(App.CustomAnalysisPath)) {
                foreach (string analysisFile in Directory.GetFiles(App.CustomAnalysisPath, "*.xml")) {
                    var analysisXml = new XmlDocument();
                    analysisXml.XmlResolver = null;
                    try {
                        analysisXml.Load(analysisFile);
                    } catch (Exception loadEx) when (loadEx is XmlException || loadEx is IOException || loadEx is UnauthorizedAccessException) {
                        continue;
                    }
                    var s = AddAnalysis(analysisXml);

                    if (!string.IsNullOrWhiteSpace(s) && !tempAvailableAnalysis.Contains(s)) {
                        tempAvailableAnalysis.Add(s);
                    }                    
                }
            }

            // Names are deduplicated above and sorted here, then published to AvailableAnalysis in
            // a single assignment.
            tempAvailableAnalysis.Sort();
            this.AvailableAnalysis = tempAvailableAnalysis;
            // Assigned after AvailableAnalysis; this fires SetStructures only when the value
            // differs from the current one.
            this.SelectedAnalysis = App.SelectedAnalysis;
        }

        private void ResetAvailableStructures()
        {
            // Refreshes the view named StructuresViewSource after SelectedStructures changes.
            this.RefreshCollectionViewSource("StructuresViewSource");
        }

        private void SetIcon()
        {
            try {
                ////Set form icon
                StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri("pack://application:,,,/images/MelsaFenIcon.ico"));
                // Any failure while loading the icon is swallowed, leaving the window's default
                // icon.
                if (resourceStream != null) {
                    var frame = BitmapFrame.Create(resourceStream.Stream);
                    this.Icon = frame;
                }
            }catch (Exception) { }
        }

        private void SetStructures()
        {
            // Clears before the name check, so an empty or unknown analysis leaves no structures
            // selected.
            this.SelectedStructures.Clear();

            if (string.IsNullOrWhiteSpace(this.SelectedAnalysis) || !AnalysisNames.ContainsKey(this.SelectedAnalysis)) {
                return;
            }

            // Collects the inner XML of every Structure element anywhere in the definition, in
            // document order.
            XPathNodeIterator structureIterator = AnalysisNames[this.SelectedAnalysis].CreateNavigator().Select("descendant::Structure");
            while (structureIterator.MoveNext() && structureIterator.Current != null) {
                this.SelectedStructures.Add(structureIterator.Current.InnerXml);
            }

            this.ResetAvailableStructures();
        }
    }
}
