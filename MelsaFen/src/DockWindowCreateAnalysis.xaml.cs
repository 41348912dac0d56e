/*
 * Editor window for custom analyses. It loads a master list of measurements from an embedded
 * resource and structure names from Structure.StructureNames, then reads every XML file in
 * App.CustomAnalysisPath into AnalysisStruct objects listed in cmbCustomAnalysis. The add, remove
 * and move handlers edit the selected analysis's Structures and Measurements and set its Changed
 * flag. Two view-source filters hide master items the selected analysis already holds, and they
 * are refreshed after each edit or selection change. Save writes each changed analysis back to the
 * same folder in the element layout the constructor reads, and both the Save command and window
 * closing depend on the Changed flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using System.Xml.XPath;
using DevComponents.WpfDock;
using Dorvolor.DataTypes.ExtensionMethods;
using System.Collections.ObjectModel;

namespace MelsaFen
{
    public partial class DockWindowCreateAnalysis : DevComponents.WpfDock.DockWindow
    {
        /// <summary>
        /// Parsed in the constructor from the first embedded resource whose name ends in
        /// lookups.xml.
        /// </summary>
        private XmlDocument _xmlDocLookups = null;
        private XmlDocument _xmlDocMeasurements = null;
        /// <summary>
        /// Every analysis read from disk or created with the New button. It is the combo box's item
        /// source, so the loops over cmbCustomAnalysis.Items walk this same list.
        /// </summary>
        ObservableCollection<AnalysisStruct> _analyses = new ObservableCollection<AnalysisStruct>();

        #region IDependencyProperties

        public ObservableCollection<String> Structures
        {
            get { return (ObservableCollection<String>)GetValue(StructuresProperty); }
            set { SetValue(StructuresProperty, value); }
        }
        /// <summary>
        /// The metadata default collection is one instance shared by every window of this type,
        /// which is why the constructor assigns a fresh collection before filling it.
        /// </summary>
        public static readonly DependencyProperty StructuresProperty =
            DependencyProperty.Register("Structures", typeof(ObservableCollection<String>), typeof(DockWindowCreateAnalysis),
            new FrameworkPropertyMetadata(new ObservableCollection<String>()));

        public ObservableCollection<Measurement> Measurements
        {
            get { return (ObservableCollection<Measurement>)GetValue(MeasurementsProperty); }
            set { SetValue(MeasurementsProperty, value); }
        }
        public static readonly DependencyProperty MeasurementsProperty =
            DependencyProperty.Register("Measurements", typeof(ObservableCollection<Measurement>), typeof(DockWindowCreateAnalysis),
            new FrameworkPropertyMetadata(new ObservableCollection<Measurement>()));

        #endregion

        public DockWindowCreateAnalysis()
        {
            InitializeComponent();
            this.Header = "Custom Analysis";
            this.Closing += DockWindowCreateAnalysis_Closing;
            this.CommandBindings.Add(new CommandBinding(
                ApplicationCommands.Save,
                SaveCommandExecute, SaveCanExecuteCommand));

            XPathNavigator nav;
            XPathNodeIterator iterator;

            // Resource names are matched case-insensitively on their ending, and the first match
            // is used. With no match, lookups[0] throws ArgumentOutOfRangeException and the window
            // cannot be constructed.
            List<string> lookups = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames().Where<string>(name => name.ToLower().EndsWith("lookups.xml")).ToList<string>();
            _xmlDocLookups = new XmlDocument();
            Stream strm = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(lookups[0]);
            _xmlDocLookups.Load(strm);

            List<string> meas = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames().Where<string>(name => name.ToLower().EndsWith("measurements.xml")).ToList<string>();
            _xmlDocMeasurements = new XmlDocument();
            Stream strmMeas = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(meas[0]);
            _xmlDocMeasurements.Load(strmMeas);

            nav = _xmlDocMeasurements.CreateNavigator();
            iterator = nav.Select("descendant::Measurement");

            // Fresh collections per window, so the shared metadata defaults are never filled.
            Measurements = new ObservableCollection<Measurement>();
            Structures = new ObservableCollection<String>();

            // Master list sorted by Name for display.
            foreach (Measurement meas1 in Measurement.LoadMeasurements(iterator).Values.ToList<Measurement>().OrderBy<Measurement, string>(e => e.Name).ToList<Measurement>())
                Measurements.Add(meas1);

            foreach (string str in Structure.StructureNames)
                Structures.Add(str);


            // A missing folder just means there are no saved analyses, and the combo box starts
            // empty.
            if (Directory.Exists(App.CustomAnalysisPath))
            {
                foreach (string filename in Directory.GetFiles(App.CustomAnalysisPath, "*.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    // A null resolver keeps the loader from fetching external DTDs or entities
                    // that the file references.
                    doc.XmlResolver = null;
                    try
                    {
                        doc.Load(filename);
                    }
                    catch (Exception loadEx) when (loadEx is XmlException || loadEx is IOException || loadEx is UnauthorizedAccessException)
                    {
                        // Unreadable or malformed files are skipped so they don't abort the
                        // window; other exception types still propagate.
                        continue;
                    }

                    XmlNode node = doc.SelectSingleNode("Analysis/Name");
                    if (node != null)
                    {
                        string name = node.InnerXml;
                        // Files with a blank name, or a name already loaded from an earlier file,
                        // are ignored. The first file read for a given name wins, in the order
                        // Directory.GetFiles returns.
                        if (!string.IsNullOrWhiteSpace(name) && (_analyses.Count((AnalysisStruct e) => { return e.Name == name; }) == 0))
                        {
                            AnalysisStruct a = new AnalysisStruct();
                            a.Name = name;
                            // Setting Name above raised a property change that marked the object
                            // dirty, so the flag is reset here.
                            a.Changed = false;
                            nav = doc.CreateNavigator();
                            // descendant:: selects Structure nodes at any depth, which matches the
                            // Structures/Structure layout that Save writes.
                            iterator = nav.Select("descendant::Structure");

                            while (iterator.MoveNext())
                                a.Structures.Add(iterator.Current.InnerXml);

                            iterator = nav.Select("descendant::Measurement");
                            a.Measurements = new ObservableCollection<Measurement>(Measurement.LoadMeasurements(iterator).Values.ToList<Measurement>());
                            // Assigning Measurements raised another property change, so the flag
                            // is cleared again. A freshly loaded analysis must start clean, or
                            // closing would ask to save it.
                            a.Changed = false;
                            _analyses.Add(a);
                        }
                    }
                }
            }

            cmbCustomAnalysis.ItemsSource = _analyses;
        }


        /// <summary>
        /// Asks about unsaved edits only when some analysis reports Changed: Yes saves, No discards
        /// and Cancel keeps the window open. Unless cancelled, it selects the group's first window,
        /// focuses it and removes this window from its parent. The casts require that parent to be
        /// a DockWindowGroup.
        /// </summary>
        private void DockWindowCreateAnalysis_Closing(object sender, CancelSourceRoutedEventArgs e)
        {
            bool modified = false;

            foreach (object itemObj in this.cmbCustomAnalysis.Items)
            {
                if (((AnalysisStruct)itemObj).Changed)
                {
                    modified = true;
                    break;
                }
            }

            if (modified)
            {
                MessageBoxResult result = MessageBox.Show("Do you want to save changes?", "MelsaFen", MessageBoxButton.YesNoCancel);

                if (result == MessageBoxResult.Yes)
                    this.Save();
                else if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            ((DockWindowGroup)this.Parent).SelectedIndex = 0;
            (((DockWindowGroup)this.Parent).SelectedItem as DockWindow).FocusContent();
            ((DockWindowGroup)this.Parent).Items.Remove(this);
        }

        /// <summary>
        /// Adds each selected master measurement to the selected analysis. Collection edits don't
        /// go through AnalysisStruct setters, so Changed is set explicitly. Refreshing the view
        /// source reruns the filter, so added measurements drop out of the master list.
        /// </summary>
        private void cmdAddMeasurement_Click(object sender, RoutedEventArgs e)
        {
            AnalysisStruct item = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (item == null)
                return;

            foreach (object meas in lstAllMeasurements.SelectedItems)
            {
                Measurement m = meas as Measurement;
                if (m != null)
                {
                    item.Measurements.Add(m);
                    grdAnalysisMeasurements.ScrollIntoView(m);
                }
            }

            lstAllMeasurements.SelectedIndex = -1;
            item.Changed = true;

            this.RefreshCollectionViewSource("AllMeasurementsViewSource");
        }

        private void cmdRemoveMeasurement_Click(object sender, RoutedEventArgs e)
        {
            AnalysisStruct item = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (item == null)
                return;

            // SelectedItems is copied first because removing rows from the bound collection
            // changes the selection while it is being enumerated.
            Measurement[] measurements = new Measurement[this.grdAnalysisMeasurements.SelectedItems.Count];
            this.grdAnalysisMeasurements.SelectedItems.CopyTo(measurements, 0);

            foreach (Measurement m in measurements)
            {
                if (m != null)
                    item.Measurements.Remove(m);
            }

            item.Changed = true;

            this.RefreshCollectionViewSource("AllMeasurementsViewSource");

        }

        /// <summary>
        /// Save is enabled only while at least one analysis reports Changed; with no analyses at
        /// all it stays disabled.
        /// </summary>
        private void SaveCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            foreach (object ob in this.cmbCustomAnalysis.Items)
            {
                AnalysisStruct s = (AnalysisStruct)ob;
                if (s.Changed)
                {
                    e.CanExecute = true;
                    return;
                }
            }
            e.CanExecute = false;
        }

        private void SaveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Writes one file per changed analysis and skips unchanged ones. The file name is the
        /// analysis name plus .xml, so saving under an existing name overwrites that file. Elements
        /// follow the shape the constructor reads back: Name under Analysis, Structure elements
        /// under Structures, and one Measurement element per measurement.
        /// </summary>
        private void Save()
        {
            bool rewriteAnalysis = false;

            foreach (AnalysisStruct analysis in this.cmbCustomAnalysis.Items)
            {
                if (analysis.Changed)
                {
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                    xmlWriterSettings.Indent = true;

                    // Creates the folder on first save and does nothing if it already exists.
                    Directory.CreateDirectory(App.CustomAnalysisPath);
                    XmlWriter xmlWriter = XmlWriter.Create(Path.Combine(App.CustomAnalysisPath, analysis.Name + ".xml"), xmlWriterSettings);

                    xmlWriter.WriteStartElement("Analysis");

                    xmlWriter.WriteElementString("Name", analysis.Name);

                    // Structures
                    xmlWriter.WriteStartElement("Structures");

                    foreach (string structure in analysis.Structures)
                        xmlWriter.WriteElementString("Structure", structure);

                    xmlWriter.WriteEndElement(); // Structures

                    // Measurements
                    xmlWriter.WriteStartElement("Measurements");

                    foreach (Measurement meas in analysis.Measurements)
                    {
                        xmlWriter.WriteStartElement("Measurement");
                        xmlWriter.WriteElementString("Name", meas.Name);
                        xmlWriter.WriteElementString("Group", meas.Group);
                        xmlWriter.WriteElementString("Abbr", meas.Abbr);
                        xmlWriter.WriteElementString("Type", meas.Type);
                        xmlWriter.WriteElementString("StandardDeviation", meas.SDLookup);
                        xmlWriter.WriteElementString("Mean", meas.MeanLookup);
                        xmlWriter.WriteElementString("Display", meas.Display);
                        xmlWriter.WriteElementString("Calc", meas.Calc);

                        xmlWriter.WriteStartElement("LabelPosition");

                        // Optional attributes are written only when non-blank, so on reload they
                        // appear as absent.
                        if (!string.IsNullOrWhiteSpace(meas.LabelPositionAdjust))
                            xmlWriter.WriteAttributeString("Adjust", meas.LabelPositionAdjust);

                        xmlWriter.WriteString(meas.LabelPosition);
                        xmlWriter.WriteEndElement();

                        // The Planes and Landmarks wrappers are left out entirely when their lists
                        // are empty.
                        if (meas.Planes.Count > 0)
                        {
                            xmlWriter.WriteStartElement("Planes");

                            foreach (Plane plane in meas.Planes)
                            {
                                xmlWriter.WriteStartElement("Plane");

                                if (!string.IsNullOrWhiteSpace(plane.SlopeCalc))
                                    xmlWriter.WriteAttributeString("SlopeCalc", plane.SlopeCalc);

                                // landmark1
                                xmlWriter.WriteStartElement("Landmark");

                                // The two plane landmarks share the element name Landmark and are
                                // written Landmark1 first, then Landmark2, so only their position
                                // tells them apart.
                                if (!string.IsNullOrWhiteSpace(plane.DrawExtend1))
                                    xmlWriter.WriteAttributeString("DrawExtend", plane.DrawExtend1);

                                xmlWriter.WriteString(plane.Landmark1);
                                xmlWriter.WriteEndElement();

                                // landmark2
                                xmlWriter.WriteStartElement("Landmark");

                                if (!string.IsNullOrWhiteSpace(plane.DrawExtend2))
                                    xmlWriter.WriteAttributeString("DrawExtend", plane.DrawExtend2);

                                xmlWriter.WriteString(plane.Landmark2);
                                xmlWriter.WriteEndElement();

                                xmlWriter.WriteEndElement();
                            }

                            xmlWriter.WriteEndElement();
                        }

                        if (meas.Landmarks.Count > 0)
                        {
                            xmlWriter.WriteStartElement("Landmarks");

                            foreach (string land in meas.Landmarks)
                                xmlWriter.WriteElementString("Landmark", land);

                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement(); // Measurement
                    }

                    xmlWriter.WriteEndElement(); // Measurements
                    xmlWriter.WriteEndElement(); // Analysis
                    xmlWriter.Close();

                    // Clears the flags of the analysis and its measurements, which disables Save
                    // until the next edit.
                    analysis.Changed = false;
                    rewriteAnalysis = true;
                }
            }

            // One notice for the whole save, shown only if some file was written.
            if (rewriteAnalysis)
            {
                MessageBox.Show("For changes to take effect, please exit MelsaFen and re-open.", "MelsaFen", MessageBoxButton.OK);
            }
        }

        private void cmdAddStructure_Click(object sender, RoutedEventArgs e)
        {
            AnalysisStruct a = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (a == null)
                return;

            foreach (object item in this.lstAllStructures.SelectedItems)
            {
                string s = item as string;
                if (s == null)
                    return;

                a.Structures.Add(s);
                lstAnalysisStructures.ScrollIntoView(s);
            }

            // Clearing the selection and refreshing the filter removes the added names from the
            // master list.
            lstAllStructures.SelectedIndex = -1;
            a.Changed = true;

            this.RefreshCollectionViewSource("AllStructuresViewSource");
        }

        private void cmdRemoveStructure_Click(object sender, RoutedEventArgs e)
        {
            AnalysisStruct item = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (item == null)
                return;

            // Copied first for the same reason as in measurement removal: removing items changes
            // SelectedItems during the loop.
            string[] structures = new string[this.lstAnalysisStructures.SelectedItems.Count];
            this.lstAnalysisStructures.SelectedItems.CopyTo(structures, 0);

            foreach (string s in structures)
            {
                if (s == null)
                    return;

                item.Structures.Remove(s);
            }

            item.Changed = true;

            this.RefreshCollectionViewSource("AllStructuresViewSource");

        }

        /// <summary>
        /// Moves the selected row up one place. For example, selected index 2 is removed,
        /// reinserted at 1, and row 1 is reselected. The grid's SelectedIndex is used as the
        /// position in item.Measurements, so both must be in the same order; the top row gives -1
        /// and does nothing.
        /// </summary>
        private void cmdMoveMeasurementUp_Click(object sender, RoutedEventArgs e)
        {
            Measurement measurement = this.grdAnalysisMeasurements.SelectedValue as Measurement;
            if (measurement == null)
                return;

            AnalysisStruct item = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (item == null)
                return;

            int index = this.grdAnalysisMeasurements.SelectedIndex -1;
            if (index < 0)
                return;

            item.Measurements.Remove(measurement);
            item.Measurements.Insert(index, measurement);

            item.Changed = true;

            this.grdAnalysisMeasurements.SelectedIndex = index;
        }

        private void cmdMoveMeasurementDown_Click(object sender, RoutedEventArgs e)
        {
            Measurement measurement = this.grdAnalysisMeasurements.SelectedValue as Measurement;
            if (measurement == null)
                return;

            AnalysisStruct item = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            if (item == null)
                return;

            // With three measurements and row 0 selected, index is 1: removing gives [b, c] and
            // inserting at 1 gives [b, a, c]. Row 2 gives 3, which equals Count, so the last row
            // stays put.
            int index = this.grdAnalysisMeasurements.SelectedIndex + 1;
            if (index >= item.Measurements.Count)
                return;

            item.Measurements.Remove(measurement);
            item.Measurements.Insert(index, measurement);

            item.Changed = true;

            this.grdAnalysisMeasurements.SelectedIndex = index;
        }

        /// <summary>
        /// Starts dirty, so Save is enabled at once and writes the analysis under its default name.
        /// Selecting it fires SelectionChanged, which refreshes both filters.
        /// </summary>
        private void btnNewCustomAnalysis_Click(object sender, RoutedEventArgs e)
        {
            AnalysisStruct analysis = new AnalysisStruct();
            analysis.Name = "New Custom Analysis";
            analysis.Changed = true;
            _analyses.Add(analysis);
            this.cmbCustomAnalysis.SelectedItem = analysis;
        }

        /// <summary>
        /// Both filters depend on the selected analysis, so both views are recomputed when the
        /// selection changes.
        /// </summary>
        private void cmbCustomAnalysis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshCollectionViewSource("AllStructuresViewSource");
            this.RefreshCollectionViewSource("AllMeasurementsViewSource");
        }

        /// <summary>
        /// Hides structures already in the selected analysis; with nothing selected, every
        /// structure is shown. A null item is tested by an Object's text, which no analysis holds,
        /// so it is accepted.
        /// </summary>
        private void AllStructuresSource_Filter(object sender, FilterEventArgs e)
        {
            string s = (e.Item ?? new Object()).ToString();
            AnalysisStruct a = this.cmbCustomAnalysis.SelectedItem as AnalysisStruct;
            e.Accepted = (a == null || !a.Structures.Contains(s));
        }

        /// <summary>
        /// Compares by Name rather than by reference, so a measurement loaded from a file hides the
        /// master entry of the same name. With no selection, a blank AnalysisStruct has no
        /// measurements, so every item is accepted.
        /// </summary>
        private void MeasurementViewSource_Filter(object sender, FilterEventArgs e)
        {
            Measurement m = (e.Item ?? new Measurement()) as Measurement;
            AnalysisStruct a = (AnalysisStruct)this.cmbCustomAnalysis.SelectedItem;
            if (a == null)
                a = new AnalysisStruct();

            bool accept = true;
            foreach (Measurement me in a.Measurements)
            {
                if (me.Name == m.Name)
                    accept = false;
            }
            e.Accepted = accept;
        }
    }
}
