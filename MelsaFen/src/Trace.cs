/*
 * Loads one patient's trace for a single timepoint, together with the demographics XML and the
 * lateral ceph and facial images, and keeps them as the state that the display and analysis code
 * work on. The constructor upgrades older trace content in a fixed order: a spelling fix,
 * connector renames, a rewrite of the file, a version check and, for version 0, rescaling to image
 * pixels. After that it reads each setting, using a default when one is absent, and builds the
 * structures. A caller then attaches a canvas through SetCanvas, which passes it to every
 * Structure and sizes the zoom slider, and LoadBolton, LoadAnalysis and DisplayLateralFacial draw
 * on that canvas. Save writes the state back as XML, calls App.SaveDataToEdge when
 * App.PipeAddressEdge is set, and exports rendered JPEG files through SaveImages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.XPath;
using Dorvolor.Client;
using MelsaFen.Bolton;

namespace MelsaFen
{
    /// <summary>
    /// Holds a trace's demographics, images, overlay placement and display flags, plus the traced
    /// structures keyed by structure type. Every drawing method here assumes TheCanvas has been set
    /// and that its first child is an Image.
    /// </summary>
    public class Trace
    {
        /// <summary>
        /// Version that Save always writes. The constructor stops and shuts the application down
        /// for a file with a higher FileVersion. A file with no FileVersion element is read as
        /// version 0 and has its coordinates rescaled.
        /// </summary>
        public static int CurrentFileVersion = 1;
        
        public string FilenamePatientData { get; set; }
        public string FilenameTrace { get; set; }
        public int FileVersion { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        /// <summary>
        /// Set by the constructor to FilenameTrace with its last ten characters removed.
        /// </summary>
        public string PathLateralCeph { get; set; }
        /// <summary>
        /// Set by the constructor to FilenameTrace up to and including its last '-', followed by
        /// App.ImageIdFacialLateral and ".jpg".
        /// </summary>
        public string PathLateralFrontal { get; set; }
        public string Timepoint { get; set; }
        public string TimepointDate { get; set; }

        /// <summary>
        /// Folder that Save combines with App.PrimaryCode and Timepoint to build the export file
        /// prefix. It is also passed to the Analysis constructor.
        /// </summary>
        public string DataPath { get; set; }

        private SolidColorBrush _timepointColor;
        /// <summary>
        /// The setter sets _dirty only when a brush was already assigned. The constructor's first
        /// assignment therefore leaves the trace clean, while any later assignment marks it dirty,
        /// even one that sets the same brush again.
        /// </summary>
        public SolidColorBrush TimepointColor
        {
            get { return _timepointColor; }
            set
            {
                if (_timepointColor != null) _dirty = true;
                _timepointColor = value;
            }
        }

        /// <summary>
        /// Null when loading failed. The constructor then skips the version 0 rescaling, and
        /// DisplayLateralFacial, ResizeToWindow and DisplayCeph read its pixel sizes.
        /// </summary>
        public BitmapImage ImageLateralCeph { get; set; }
        /// <summary>
        /// Null when loading failed, and DisplayLateralFacial then returns without changing the
        /// canvas.
        /// </summary>
        public BitmapImage ImageLateralFacial { get; set; }
        /// <summary>
        /// Set by SetCanvas. SaveImages, DisplayLateralFacial, DisplayCeph and DisplayNoImage cast
        /// Children[0] of this canvas to an Image and swap its source.
        /// </summary>
        public System.Windows.Controls.Canvas TheCanvas { get; set; }
        /// <summary>
        /// Stays 1 when the file has no Calibration element. LoadBolton treats any value within
        /// 0.01 of 1 as not calibrated and hides the Bolton grid.
        /// </summary>
        public double Calibration { get; set; } = 1;
        public string AnalysisName { get; set; }
        /// <summary>
        /// True when the trace file had no Analysis element. LoadAnalysis then skips the
        /// missing-landmark warning.
        /// </summary>
        public bool NewTrace { get; set; }

        /// <summary>
        /// Pronasale and LateralFacialLabialSulcus are positions in the facial photo. When both
        /// equal App.ZeroPoint, DisplayLateralFacial uses a plain scale instead of aligning the
        /// photo to the landmarks.
        /// </summary>
        public Point LateralFacialPronasale { get; set; }
        public Point LateralFacialLabialSulcus { get; set; }
        /// <summary>
        /// Whole years, read from the file or computed from DateOfBirth and TimepointDate.
        /// LoadBolton passes it as (Age)(BoltonAge - 1).
        /// </summary>
        public int BoltonAge { get; set; }
        public Point BoltonOffset { get; set; }
        public double BoltonRotate { get; set; }
        public double BoltonScale { get; set; }
        public string BoltonGender { get; set; }
        public string BoltonRace { get; set; }
        /// <summary>
        /// Offset, rotation and scale that are applied after the computed alignment in
        /// DisplayLateralFacial's transform group. The first-open branch there resets them to
        /// identity.
        /// </summary>
        public Point LateralUserOffset { get; set; }
        public double LateralUserRotate { get; set; }
        public double LateralUserScale { get; set; }

        private bool _showAbbreviations = false;
        /// <summary>
        /// Tracks only changes made at this level. The Dirty property also reports true when any
        /// structure is dirty.
        /// </summary>
        private bool _dirty = false;
        private bool _showTrace = true;
        private bool _showBolton = false;
        private bool _showAnalysis = false;
        /// <summary>
        /// Brush that ChangeColor passes to every structure and to the analysis. Structures are
        /// first built with the constructor's brush argument.
        /// </summary>
        private Brush _currentColor = Brushes.Red;

        /// <summary>
        /// Replaced on every LoadBolton call, after the previous instance is told to Remove itself.
        /// </summary>
        public cephstd BoltonStandard;
        /// <summary>
        /// Replaced by the canvas's first child each time DisplayLateralFacial runs.
        /// </summary>
        public System.Windows.Controls.Image LateralFacial = new System.Windows.Controls.Image();
        /// <summary>
        /// Alignment from the photo to the ceph, computed by DisplayLateralFacial and applied
        /// before the user transforms.
        /// </summary>
        private double _lateralComputedScale = 1;
        private double _lateralComputedRotate;
        private Point _lateralComputedOffset;
        /// <summary>
        /// Null whenever no analysis is shown. Each place that removes it first clears
        /// AnalysisData, then calls RemoveCanvas, then sets it to null.
        /// </summary>
        public Analysis Analysis;

        /// <summary>
        /// Filled by the constructor and keyed by each Structure's StructureType. SetCanvas, Save,
        /// Dirty and the display toggles all iterate over it.
        /// </summary>
        public StructureList Structures { get; set; }

        /// <summary>
        /// The order of the steps matters: images, then demographics, then the trace file, then
        /// spelling and connector fixes, a rewrite, the version check, version 0 rescaling, the
        /// scalar settings, and finally the structures. Structures need Calibration, which has
        /// already been read by then. An early return leaves Structures empty and later properties
        /// at their defaults.
        /// </summary>
        public Trace(string thepath,string filenamePatientData ,string filenameTrace,System.Windows.Media.Brush theBrush)
        {
            _currentColor = theBrush;
            DataPath = thepath;
            FilenamePatientData = filenamePatientData;
            FilenameTrace = filenameTrace;
            // For example, a FilenameTrace of "a-b-0123456789" gives PathLateralCeph "a-b-", and
            // PathLateralFrontal becomes "a-b-" followed by the facial image id and ".jpg".
            PathLateralCeph = FilenameTrace.Substring(0,FilenameTrace.Length - 10);
            int tmpstrpos =FilenameTrace.LastIndexOf("-");
            PathLateralFrontal = FilenameTrace.Substring(0, tmpstrpos + 1) + App.ImageIdFacialLateral + ".jpg";

            try
            {
                // A failed load shows a message and leaves the image null, and construction
                // continues without it.
                ImageLateralCeph = App.GetBitmapImage(PathLateralCeph);
            }
            catch (Exception exc)
            {
                ImageLateralCeph = null;
                MessageBox.Show("Unable to load Lateral Ceph.","MelsaFen");
            }
     
            try
            {
                ImageLateralFacial = App.GetBitmapImage(PathLateralFrontal);
            }
            catch (Exception exc)
            {
                ImageLateralFacial = null;
                MessageBox.Show("Unable to load Lateral Facial Photo.", "MelsaFen");
            }

            Structures = new StructureList();
            
            XmlDocument tmpDoc = new XmlDocument();
            // With no resolver, loading the XML fetches no external DTDs or entities.
            tmpDoc.XmlResolver = null;
            try
            {
                // Only FileNotFoundException is caught. If App.CriticalFileMissing returns, the
                // document stays empty, so the four name lookups below find nothing and those
                // fields stay null.
                tmpDoc.Load(FilenamePatientData);  // demographics file
            }
            catch (System.IO.FileNotFoundException ex)
            {
                App.CriticalFileMissing(ex);
            }

            XmlNode tmpNode;
            tmpNode = tmpDoc.SelectSingleNode("Patient/FirstName");
            if (tmpNode != null)
            {
                // InnerXml keeps markup escaping, so a stored "A&B" is read as "A&amp;B".
                FirstName = tmpNode.InnerXml;
            }
            tmpNode = tmpDoc.SelectSingleNode("Patient/LastName");
            if (tmpNode != null)
            {
                LastName = tmpNode.InnerXml;
            }
            tmpNode = tmpDoc.SelectSingleNode("Patient/Gender");
            if (tmpNode != null)
            {
                Gender = tmpNode.InnerXml;
            }
            tmpNode = tmpDoc.SelectSingleNode("Patient/DateOfBirth");
            if (tmpNode != null)
            {
                DateOfBirth = tmpNode.InnerXml;
            }
            
            try
            {
                // Loads into the same XmlDocument, which replaces the demographics content.
                tmpDoc.Load(FilenameTrace);  // this is the actual trace file now
            }
            catch (FileNotFoundException exc)
            {
                MessageBox.Show("Could not load the file '" + FilenameTrace + "'.  Make sure this patient has a Trace saved for this Timepoint.","MelsaFen");
                // Returning here leaves Structures empty and every later setting at its default.
                return;
            }
           
            // Get rid of legacy spelling of Systmphysis
            if (tmpDoc.OuterXml.IndexOf("ymphisis",StringComparison.Ordinal) > 0)
            {
                // Replaces every occurrence in element names, attribute values and text alike,
                // then parses the corrected text again.
                StringBuilder tmpStringBuilder = new StringBuilder(tmpDoc.OuterXml);
                tmpStringBuilder.Replace("ymphisis", "ymphysis");
                tmpDoc.LoadXml(tmpStringBuilder.ToString());
            }

            // Runs after the spelling fix, so an old "Connector:Mandible Symphisis:6" also
            // matches. The match ignores case. The two renames swap numbers, and neither result
            // matches either pattern, so running this again changes nothing.
            XmlNodeList tmpnodelist = tmpDoc.SelectNodes("//Name");
            bool tmpsaved = true;
            if (tmpnodelist != null)
            {
                foreach (XmlElement tmpElement in tmpnodelist)
                {
                    if (tmpElement.InnerText.ToUpper() == "CONNECTOR:MANDIBLE SYMPHYSIS:6")
                    {
                        tmpElement.InnerText = "Connector:Symphysis:1";
                    }
                    else if (tmpElement.InnerText.ToUpper() == "CONNECTOR:MANDIBLE:1")
                    {
                        tmpElement.InnerText = "Connector:Mandible:6";
                    }
                }

                // The trace file is rewritten, when writable, on every open that gets this far, and
                // the rewrite carries the spelling fix above. This happens before the version check.
                // A file that cannot be written keeps the fixes in memory only.
                try
                {
                    // Exceptions other than access and IO errors are not caught here and leave the
                    // constructor.
                    tmpDoc.Save(FilenameTrace);
                }
                catch (Exception exc) when (exc is UnauthorizedAccessException || exc is IOException)
                {
                    tmpsaved = false;
                }
            }

            try
            {
                // All reads below use this reloaded copy of what was just saved, or the document in
                // memory when the save failed.
                if (tmpsaved) tmpDoc.Load(FilenameTrace);  // this is the actual trace file now
            }
            catch (FileNotFoundException exc)
            {
                MessageBox.Show("Could not load the file '" + FilenameTrace + "'.  Make sure this patient has a Trace saved for this Timepoint.", "MelsaFen");
                return;
            }

            #region determine version
            // A missing element means version 0. Text that is not a number makes Convert.ToInt32
            // throw.
            tmpNode = tmpDoc.SelectSingleNode("Trace/FileVersion");
            if (tmpNode != null)
            {
                FileVersion = Convert.ToInt32(tmpNode.InnerXml);
            }
            else
            {
                FileVersion = 0;
            }
            
            // A newer file shows a message and shuts down before any structure is loaded.
            if (FileVersion > CurrentFileVersion)
            {
                MessageBox.Show("The trace file version is newer than this version of MelsaFen supports. Please update your MelsaFen" + Environment.NewLine +
                                  "This version supports File Version: " + CurrentFileVersion.ToString(CultureInfo.InvariantCulture),"Old MelsaFen");
                App.TheApp.Shutdown();
                return;
            }
            #endregion

            #region convert v1 traces
           
            // The rescaling changes only the document in memory. Save later writes FileVersion as
            // CurrentFileVersion, so the next open does not rescale again.
            if (FileVersion == 0 && ImageLateralCeph != null)
            {
                // need to convert trace nodes from using displayed pixels to full size image of 4000x4130(and probably others) 
                // we are just going to multiply everything by (Actual Rendered Ceph Image Pixels / Portion of Ceph Image displayed).
                double ceppixelwidth = (double)ImageLateralCeph.PixelWidth / (double)ImageLateralCeph.Width;
                double cepppixelheight = (double)ImageLateralCeph.PixelHeight / (double)ImageLateralCeph.Height;
                // These stay 0 without a facial photo, but they are only used when the photo
                // exists.
                double facephotopixelwidth = 0;
                double facephotopixelheight = 0;
                if (ImageLateralFacial != null)
                {
                    facephotopixelwidth = (double)ImageLateralFacial.PixelWidth / (double)ImageLateralFacial.Width;
                    facephotopixelheight = (double)ImageLateralFacial.PixelHeight / (double)ImageLateralFacial.Height;
                }
                
                // Matches Point elements at any depth, including those inside structures. A point
                // at X 150 with a ratio of 2 becomes 300.
                XmlNodeList tmppointlist = tmpDoc.SelectNodes("//Point");
                if (tmppointlist != null)
                {
                    foreach (XmlElement tmpElement in tmppointlist)
                    {
                        tmpNode = tmpElement.SelectSingleNode("X");
                        if (tmpNode != null)
                        {
                            tmpNode.InnerText = (Convert.ToDouble(tmpNode.InnerText, CultureInfo.InvariantCulture) * ceppixelwidth).ToString(CultureInfo.InvariantCulture);
                        }

                        tmpNode = tmpElement.SelectSingleNode("Y");
                        if (tmpNode != null)
                        {
                            tmpNode.InnerText = (Convert.ToDouble(tmpNode.InnerText, CultureInfo.InvariantCulture) * cepppixelheight).ToString(CultureInfo.InvariantCulture);
                        }
                    }
                }

                tmpNode = tmpDoc.SelectSingleNode("Trace/Calibration");
                if (tmpNode != null)
                {
                    // Divided by the width ratio, where points are multiplied by it. For example,
                    // 0.2 with a ratio of 2 becomes 0.1.
                    tmpNode.InnerText = (Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture) / ceppixelwidth ).ToString(CultureInfo.InvariantCulture);
                }

                if (ImageLateralFacial != null)
                {
                    tmpNode = tmpDoc.SelectSingleNode("Trace/LateralFacialPronasale");
                    if (tmpNode != null)
                    {
                        // Save writes points through Point.ToString with the invariant culture as
                        // "x,y", and ';' is also accepted as the separator.
                        string[] tmparray = tmpNode.InnerXml.Split(new[]{',',';'});
                        tmpNode.InnerText = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture) * facephotopixelwidth, Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture) * facephotopixelheight).ToString(CultureInfo.InvariantCulture);
                    }

                    tmpNode = tmpDoc.SelectSingleNode("Trace/LateralFacialLabialSulcus");
                    if (tmpNode != null)
                    {
                        string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                        tmpNode.InnerText = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture) * facephotopixelwidth, Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture) * facephotopixelheight).ToString(CultureInfo.InvariantCulture);
                    }
                }

                tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonOffset");
                if (tmpNode != null) // should not be a bolton point
                {
                    string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                    // Scaled with the ceph ratios, not the photo ratios.
                    tmpNode.InnerText = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture) * ceppixelwidth, Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture) * cepppixelheight).ToString(CultureInfo.InvariantCulture);
                }
            }
             #endregion 

            tmpNode = tmpDoc.SelectSingleNode("Trace/Calibration");
            if (tmpNode != null)
            {
                // Read after the rescaling, so it reflects converted values. When the element is
                // absent, Calibration keeps its default of 1.
                Calibration = Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture);
            }
            tmpNode = tmpDoc.SelectSingleNode("Trace/LateralFacialPronasale");
            if (tmpNode != null)
            {
                string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                LateralFacialPronasale = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture), Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture));
            }
            else  // if doesn't exist set it to zero
            {
                // A zero point here and for the labial sulcus selects DisplayLateralFacial's
                // plain-scale branch.
                LateralFacialPronasale = new Point(0,0);
            }
            tmpNode = tmpDoc.SelectSingleNode("Trace/LateralFacialLabialSulcus");
            if (tmpNode != null)
            {
                string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                LateralFacialLabialSulcus = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture), Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture));
            }
            else // if doesn't exist set it to zero
            {
                LateralFacialLabialSulcus = new Point(0, 0);
            }
            tmpNode = tmpDoc.SelectSingleNode("Trace/Timepoint");
            if (tmpNode != null)
            {
                Timepoint = tmpNode.InnerXml;
            }
            tmpNode = tmpDoc.SelectSingleNode("Trace/TimepointDate");
            if (tmpNode != null)
            {
                TimepointDate = tmpNode.InnerXml;
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/TimepointColor");
            if (tmpNode != null)
            {
                // Parses the color text that Save writes through SolidColorBrush.ToString. This
                // first assignment does not mark the trace dirty.
                TimepointColor = (SolidColorBrush)new BrushConverter().ConvertFromString(tmpNode.InnerXml);
            }
            else
            {
                TimepointColor = App.TheBrushes[0];
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/Analysis");
            if (tmpNode != null)
            {
                // An Analysis element means the trace was saved before, and its named analysis is
                // kept.
                NewTrace = false;
                AnalysisName = tmpNode.InnerXml;
            }
            else
            {
                NewTrace = true;
                // A trace with no analysis yet takes the globally selected analysis.
                AnalysisName = App.SelectedAnalysis;
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonAge");
            if (tmpNode != null)
            {
                BoltonAge = Convert.ToInt32(tmpNode.InnerXml);
            }
            else
            {

                int years = 0, months = 0, days = 0;
                // App.Age fills in whole years, months and days between the two dates, and only
                // the years are kept.
                App.Age(DateOfBirth, TimepointDate, ref years, ref months, ref days);
                BoltonAge = years;
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonOffset");
            if (tmpNode != null)
            {
                string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                BoltonOffset = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture), Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture));
            }
            else
            {
                // Placement default, used only when the element is absent. Save then writes it
                // back so later opens read the stored value.
                BoltonOffset = new Point(1004, 553);
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonRotate");
            if (tmpNode != null)
            {
                BoltonRotate = Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture);
            }
            else
            {
                BoltonRotate = -10.73;
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonScale");
            if (tmpNode != null)
            {
                BoltonScale = Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture);
            }
            else
            {
                BoltonScale = 1;
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonGender");
            if (tmpNode != null)
            {
                // A stored value wins. Otherwise patient gender "M" or "F", in any case, maps to
                // Male or Female, and anything else, including null, maps to Combined.
                BoltonGender = tmpNode.InnerXml;
            }
            else if (Gender?.ToUpper() == "M")
            {
                BoltonGender = "Male";
            }
            else if (Gender?.ToUpper() == "F")
            {
                BoltonGender = "Female";
            }
            else
            {
                BoltonGender = "Combined";
            }
            
            tmpNode = tmpDoc.SelectSingleNode("Trace/BoltonRace");
            if (tmpNode != null)
            {
                BoltonRace = tmpNode.InnerXml;
            }
            else
            {
                BoltonRace = "Caucasian";
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/ShowTrace");
            if (tmpNode != null)
            {
                // Structures is still empty here, so the setter reaches no structure. SetCanvas
                // applies ShowTrace to each structure later.
                ShowTrace = Convert.ToBoolean(tmpNode.InnerXml);
            }
            else
            {
                ShowTrace = true;
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/ShowBolton");
            if (tmpNode != null)
            {
                // BoltonStandard is still null here, so only the flag is stored, and LoadBolton
                // applies it later.
                ShowBolton = Convert.ToBoolean(tmpNode.InnerXml);
            }
            else
            {
                ShowBolton = false;
            }

            #region get lateral face offset,angle,rotation

            tmpNode = tmpDoc.SelectSingleNode("Trace/LateralUserOffset");
            if (tmpNode != null)
            {
                string[] tmparray = tmpNode.InnerXml.Split(new[] { ',', ';' });
                LateralUserOffset = new Point(Convert.ToDouble(tmparray[0], CultureInfo.InvariantCulture),Convert.ToDouble(tmparray[1], CultureInfo.InvariantCulture));
            }
            else
            {
                LateralUserOffset = new Point(0, 0);
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/LateralUserRotate");
            if (tmpNode != null)
            {
                LateralUserRotate = Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture);
            }
            else
            {
                LateralUserRotate = 0;
            }

            tmpNode = tmpDoc.SelectSingleNode("Trace/LateralUserScale");
            if (tmpNode != null)
            {
                LateralUserScale = Convert.ToDouble(tmpNode.InnerXml, CultureInfo.InvariantCulture);
            }
            else
            {
                LateralUserScale = 1;
            }
            #endregion

            XPathNavigator tmpNav;
          
                // new navigator otherwise we get nullerrirs in the reads
            tmpNav = tmpDoc.CreateNavigator();
            // find all the root level structures and load them
            try
            {
                // descendant:: matches Structure elements at any depth. Calibration must already
                // be read, because each structure receives it. A structure that throws is skipped
                // silently, and the other structures still load.
                var tmpStructureIterator = tmpNav.Select("descendant::Structure");
                // The loop also ends if Current is null.
                while (tmpStructureIterator.MoveNext() && tmpStructureIterator.Current != null)
                {
                    try
                    {
                        // Each structure is built from its own XML fragment with the constructor's
                        // brush and the calibration already read.
                        Structure tmpStruct = new Structure(tmpStructureIterator.Current.OuterXml, theBrush, Calibration, false);
                        Structures.Add(tmpStruct.StructureType, tmpStruct);

                        // Only the structure named "Mid Forehead" gets its markers shown on load.
                        if (tmpStruct.Name == "Mid Forehead")
                        {
                            tmpStruct.ShowMarkers = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        public Brush GetColor()
        {
            return _currentColor;
        }

        /// <summary>
        /// Updates the stored brush, every structure, and the analysis when one is loaded. The
        /// Bolton overlay keeps its own colors.
        /// </summary>
        public void ChangeColor(Brush theBrush)
        {
            _currentColor = theBrush;
            foreach (var tmpstructure in Structures)
            {
                tmpstructure.Value.ChangeColor(theBrush);
            }
            if (Analysis != null)
            {
                Analysis.ChangeColor(theBrush);
            }

        }

        /// <summary>
        /// Rebuilds the Bolton overlay from the current gender, race, age and placement, and draws
        /// it on TheCanvas, so a canvas must be attached first.
        /// </summary>
        public void LoadBolton()
        {
            if (BoltonStandard != null)
            {
                BoltonStandard.Remove();
            }
            Sex tmpgender;
            // Compared without case. Any value other than Female or Male, including "Combined",
            // selects Sex.Average.
            if (BoltonGender.ToUpper() == "FEMALE")
            {
                tmpgender = Sex.Female;
            }
            else if (BoltonGender.ToUpper() == "MALE")
            {
                tmpgender = Sex.Male;
            }
            else
            {
                tmpgender = Sex.Average;
            }

            Race tmprace;
            // Any race other than African, in any case, selects Race.Caucasian.
            if (BoltonRace.ToUpper() == "AFRICAN")
            {
                tmprace = Race.African;
            }
            else
            {
                tmprace = Race.Caucasian;
            }

            // The enum value is one less than the age, so BoltonAge 6 becomes (Age)5.
            BoltonStandard = new cephstd(tmprace, tmpgender, pView.Lateral, (Age)(BoltonAge - 1));
            BoltonStandard.Draw(TheCanvas, Calibration, BoltonOffset, BoltonRotate, BoltonScale);
            
            // The overlay is drawn first and then hidden. Setting ShowBolton to false also stores
            // false in the flag that Save writes. For example, a calibration of 0.995 counts as
            // not set, while 1.02 does not.
            if (Math.Abs(Calibration - 1) < 0.01)  // don't show bolton if calibration is not set.
            {
                ShowBolton = false;
            }

            if (ShowBolton)
            {
                BoltonStandard.BoltonGrid.Visibility = Visibility.Visible;
            }
            else
            {
                BoltonStandard.BoltonGrid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Writes every setting and each completed structure to FilenameTrace, replacing the file.
        /// Dirty is cleared only when the write succeeds. The push to Edge and the image export run
        /// even when the write failed.
        /// </summary>
        public void Save()
        {
            try
            {
                var tmpXmlWriter = XmlWriter.Create(FilenameTrace, App.xmlwritersettings);
                tmpXmlWriter.WriteStartElement("Trace");
                // Always stamps the current version, so a version 0 file rescaled at load is not
                // rescaled again on the next open.
                tmpXmlWriter.WriteElementString("FileVersion", CurrentFileVersion.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("Timepoint", Timepoint);
                tmpXmlWriter.WriteElementString("TimepointDate", TimepointDate);
                // Writes a color string that BrushConverter reads back in the constructor.
                tmpXmlWriter.WriteElementString("TimepointColor", TimepointColor.ToString());
                tmpXmlWriter.WriteElementString("Analysis", AnalysisName);
                tmpXmlWriter.WriteElementString("Calibration", Calibration.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("LateralFacialPronasale", LateralFacialPronasale.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("LateralFacialLabialSulcus", LateralFacialLabialSulcus.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("LateralUserOffset", LateralUserOffset.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("LateralUserRotate", LateralUserRotate.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("LateralUserScale", LateralUserScale.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("BoltonAge", BoltonAge.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("BoltonOffset", BoltonOffset.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("BoltonRotate", BoltonRotate.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("BoltonScale", BoltonScale.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("BoltonGender", BoltonGender);
                tmpXmlWriter.WriteElementString("BoltonRace", BoltonRace);
                
                // Writes the backing fields as "True" or "False", which Convert.ToBoolean reads
                // back on load.
                tmpXmlWriter.WriteElementString("ShowTrace", _showTrace.ToString(CultureInfo.InvariantCulture));
                tmpXmlWriter.WriteElementString("ShowBolton", _showBolton.ToString(CultureInfo.InvariantCulture));

                tmpXmlWriter.WriteStartElement("Structures");
                foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
                {
                    // Structures with TraceNotCompleted set are left out, so they are absent the
                    // next time the file is opened.
                    if (!tmpkvp.Value.TraceNotCompleted)
                    {
                        tmpkvp.Value.WriteXml(tmpXmlWriter);
                    }
                }
                tmpXmlWriter.WriteEndElement();
                tmpXmlWriter.Flush();
                tmpXmlWriter.Close();

                // Clears only the trace's own flag. The Dirty getter still reports any structure
                // that remains dirty.
                Dirty = false;
            }
            catch (Exception)
            {
                MessageBox.Show("The file '" + FilenameTrace + "' could not be saved.  Please check the permission and make sure the file is not marked as read only.","MelsaFen");
            }

            if (App.PipeAddressEdge != null)
            {
                App.SaveDataToEdge(FilenameTrace);
            }
            
            string tmpfilename  = string.Empty;
            if (App.AnalysisTempFilenames.Count > 0)
            {
                // Takes the last entry of App.AnalysisTempFilenames as the report source. With no
                // entries the name stays empty, and SaveImages skips the report copy.
                tmpfilename = App.AnalysisTempFilenames[App.AnalysisTempFilenames.Count - 1];  //Probably not necessary but: (this must be the last item in the list).
            }
            // The prefix is DataPath joined with "PrimaryCode-Timepoint". For example, "dir" with
            // codes P and T gives dir\P-T.
            SaveImages(Path.Combine(DataPath, App.PrimaryCode + "-" + Timepoint),false,this, tmpfilename);

        }

        /// <summary>
        /// True when this trace's own flag is set or when any structure is dirty. Setting it writes
        /// only the trace's own flag, so assigning false does not clean the structures.
        /// </summary>
        public bool Dirty
        {
            get
            {
                if (_dirty)
                {
                    return true;
                }

                return Structures.Any(kvp => kvp.Value.Dirty);
            }
            set
            {
                _dirty = value;
            }
        }

        /// <summary>
        /// Renders up to three canvas exports, depending on which App image ids are set: the facial
        /// photo with the tracing, the tracing alone on white, and the ceph with the tracing. It
        /// can also copy a report page. Each set is written as .jps and .jpg, and when
        /// App.IsEdgeFamily is true and temporary is false, also as a .jpe thumbnail, with all
        /// three pushed through App.SaveImageToEdge. Background and opacities are restored
        /// afterwards, but the image source is not, so the canvas ends up showing whichever image
        /// was exported last.
        /// </summary>
        public void SaveImages(string filenamePrefix,bool temporary, Trace trace, string analysisFilename)
        {
            // export in full frame with no brush

            #region Save Main Images
            var tmporiginalbrush = TheCanvas.Background;
            TheCanvas.Background = System.Windows.Media.Brushes.White;// set to white because we can't set the background at the image level
            // Opacities are forced to 1 so the exports are not faded. The old values are put back
            // at the end.
            double tmpoldcanvasopactiy = TheCanvas.Opacity;
            double tmpoldimageOpactiy = TheCanvas.Children[0].Opacity;
            TheCanvas.Opacity = 1;
            TheCanvas.Children[0].Opacity = 1;
            // Lays out the canvas again so the changes above appear in the export.
            TheCanvas.UpdateLayout();
           
            // Captures the white background set just above, so the restore after the outline
            // export leaves the background white.
            var tmpoldbrush = TheCanvas.Background;

            System.Windows.Controls.Image tmpimage = (System.Windows.Controls.Image)TheCanvas.Children[0];
            // For example, a canvas 1320 units wide gives a thumbnail factor of 0.1.
            var mainimagesizemulti = 132.0 / TheCanvas.Width; // thumbnail is 132 pixels wide
     
            if (!string.IsNullOrWhiteSpace(App.ImageIdTracedLateralPhoto))
            {
                // Puts the facial photo, aligned to the landmarks, into the canvas's first child
                // before the export.
                DisplayLateralFacial();

                // save the lateral face image this is the one with the traces on top of it
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jps"), TheCanvas, false);
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jpg"), TheCanvas, false);

                if (App.IsEdgeFamily && !temporary)
                {
                    // create the thumbnail
                    App.CreateThumbnail(filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jps", filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jpe", mainimagesizemulti);

                    // save to edge ftp server now
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jps");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jpg");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralPhoto + ".jpe");

                }
            }

            if (!string.IsNullOrWhiteSpace(App.ImageIdTracedLateral))
            {
                TheCanvas.Background = System.Windows.Media.Brushes.White;
                // With the photo hidden and the background white, the export holds only the traced
                // structures.
                tmpimage.Visibility = Visibility.Hidden;  // hide the facial photo

                // save the facial outline
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateral + ".jps"), TheCanvas, false);
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateral + ".jpg"), TheCanvas, false);

                if (App.IsEdgeFamily && !temporary)
                {
                    // create the thumbnail
                    App.CreateThumbnail(filenamePrefix + "-" + App.ImageIdTracedLateral + ".jps", filenamePrefix + "-" + App.ImageIdTracedLateral + ".jpe", mainimagesizemulti);

                    // save to edge ftp server now
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateral + ".jps");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateral + ".jpg");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateral + ".jpe");

                }
            }

            // Shows the photo again and puts back the white background captured earlier.
            tmpimage.Visibility = Visibility.Visible;  // show the facial photo
            TheCanvas.Background = tmpoldbrush;


            if (!string.IsNullOrWhiteSpace(App.ImageIdTracedLateralCeph))
            {
                // Clears the photo transform and shows the ceph at its full pixel size.
                DisplayCeph();
                // save the ceph image
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jps"), TheCanvas, false);
                App.ExportToJpg(new Uri(filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jpg"), TheCanvas, false);

                if (App.IsEdgeFamily && !temporary )
                {
                    // create the thumbnail
                    App.CreateThumbnail(filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jps", filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jpe", mainimagesizemulti);

                    // save to edge ftp server now
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jps");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jpg");
                    App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdTracedLateralCeph + ".jpe");

                }
            }

            // Restores the background and both opacities recorded at the start.
            TheCanvas.Background = tmporiginalbrush;
            TheCanvas.Opacity = tmpoldcanvasopactiy;
            TheCanvas.Children[0].Opacity = tmpoldimageOpactiy;

            #endregion

            #region save the report image for eCharting to consume
            // Needs both an image id and a source name. The source file is analysisFilename plus
            // ".Page0.jpg", and it is copied with overwrite. If the file is absent, nothing is
            // written.
            if (!string.IsNullOrWhiteSpace(App.ImageIdAnalysisReport) && !string.IsNullOrWhiteSpace(analysisFilename))
            {
                string reportfilename = analysisFilename + ".Page0.jpg";
                if (File.Exists(reportfilename))
                {
                    File.Copy(reportfilename, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jps", true);
                    File.Copy(reportfilename, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jpg", true);

                    if (App.IsEdgeFamily && !temporary)
                    {
                        // This thumbnail is made from the source report page, not from a copy.
                        App.CreateThumbnail(reportfilename, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jpe", mainimagesizemulti);

                        // save to edge ftp server now
                        App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jps");
                        App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jpg");
                        App.SaveImageToEdge(Timepoint, filenamePrefix + "-" + App.ImageIdAnalysisReport + ".jpe");
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Detaches every structure from the dock window's canvas and resets its abbreviation flag
        /// from the global setting. TheCanvas itself is left unchanged.
        /// </summary>
        public void RemoveCanvas(DockWindowTrace ourDockWindow)
        {
            foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
            {
                tmpkvp.Value.RemoveCanvas(ourDockWindow.TheCanvas);
                tmpkvp.Value.ShowAbbbreviations = SettingsWrapper.Default.MelsaFenSettings.DisplayAbbreviations;
            }
        }

        /// <summary>
        /// The setter pushes the value to every structure currently in Structures. Structures
        /// attached later get it from SetCanvas.
        /// </summary>
        public bool ShowTrace
        {
            get
            {
                return _showTrace;
            }
            set
            {
                _showTrace = value;
                if (_showTrace)
                {
                    foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
                    {
                        tmpkvp.Value.ShowStructure = true;
                    }

                }
                else
                {
                    foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
                    {
                        tmpkvp.Value.ShowStructure = false;
                    }

                }
            }
        }

        /// <summary>
        /// Only a flag: it neither loads nor removes the analysis. DisplayAnalysis sets it to true.
        /// </summary>
        public bool ShowAnalysis
        {
            get
            {
                return _showAnalysis;
            }
            set
            {
                _showAnalysis = value;
            }
        }

        /// <summary>
        /// The setter changes grid visibility only when a Bolton overlay exists, and LoadBolton
        /// applies the flag after it builds one.
        /// </summary>
        public bool ShowBolton
        {
            get
            {
               return _showBolton;
            }
            set
            {
                _showBolton = value;
                if (BoltonStandard != null)
                {
                    if (_showBolton)
                    {
                        BoltonStandard.BoltonGrid.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BoltonStandard.BoltonGrid.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the dock window's canvas. When that canvas is null, TheCanvas becomes null and
        /// nothing else happens. Otherwise each structure is attached and gets the global
        /// abbreviation setting and the ShowTrace flag, and the slider is fitted. This overload
        /// does not load the Bolton overlay.
        /// </summary>
        public void SetCanvas(double parentWidth, double parentHeight,DockWindowTrace ourDockWindow)
        {
            TheCanvas = ourDockWindow.TheCanvas;
            if (TheCanvas == null)
            {
                return;
            }

            foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
            {
                tmpkvp.Value.SetCanvas(ourDockWindow.TheCanvas);
                tmpkvp.Value.ShowAbbbreviations = SettingsWrapper.Default.MelsaFenSettings.DisplayAbbreviations;
                tmpkvp.Value.ShowStructure = ShowTrace;
            }
           
            // resize the image to the window, set the maximum to a 4 time scaled image
            ResizeToWindow(parentWidth, parentHeight, ourDockWindow.slider);
        }

    
        /// <summary>
        /// Same as the dock-trace overload, but with an explicit canvas and an optional slider fit.
        /// It always finishes with LoadBolton, so it redraws the Bolton overlay on that canvas.
        /// </summary>
        public void SetCanvas(double parentWidth, double parentHeight, DockWindowSuperImposition ourDockWindow, System.Windows.Controls.Canvas theCanvas,bool setslider)
        {
            TheCanvas = theCanvas;
            if (TheCanvas == null)
            {
                return;
            }

            foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
            {
                tmpkvp.Value.SetCanvas(theCanvas);
                tmpkvp.Value.ShowAbbbreviations = SettingsWrapper.Default.MelsaFenSettings.DisplayAbbreviations;
                tmpkvp.Value.ShowStructure = ShowTrace;
            }

            if (setslider)
            {
                ResizeToWindow(parentWidth, parentHeight, ourDockWindow.slider);
            }
            LoadBolton();
        }

        /// <summary>
        /// Tries the exact key first. When that key is absent, it looks for the first structure
        /// that Structure.ByStructureType returns for the name and whose Name is a key, and uses
        /// that Name. Returns null when neither is found.
        /// </summary>
        public Structure GetStructure(string structure)
        {
            Structure tmpstruct2 = Structure.ByStructureType(structure).Where(s => Structures.ContainsKey(s.Name)).FirstOrDefault();  // Note, if we have a legacy file, the structure names might not match, so check for that
            if (!Structures.ContainsKey(structure) && tmpstruct2 != null)
            {
                structure = tmpstruct2.Name;
            }

            if (!Structures.ContainsKey(structure))
            {
                return null;
            }

            return Structures[structure];
        }

        /// <summary>
        /// Picks the smaller of the height and width fit, so the whole ceph fits, and allows
        /// zooming up to four times that. For example, a parent of 1060 by 1091 gives a 1000 by
        /// 1000 frame. A 4000 by 2000 pixel image then gives 0.25 from the width and 0.5 from the
        /// height, so Minimum and Value are 0.25 and Maximum is 1.0.
        /// </summary>
        public void ResizeToWindow(double parentWidth, double parentHeight,System.Windows.Controls.Slider tmpSlider)
        {
            var tmpFrameHeight = parentHeight - 91;
            var tmpFrameWidth = parentWidth - 60;

            var tmpScaleHeight = tmpFrameHeight / (double)ImageLateralCeph.PixelHeight;
            var tmpScaleWidth = tmpFrameWidth / (double)ImageLateralCeph.PixelWidth;

            if (tmpScaleHeight < tmpScaleWidth)
            {
                    tmpSlider.Minimum = tmpScaleHeight;
                    tmpSlider.Maximum = tmpScaleHeight * 4;
                    tmpSlider.Value = tmpScaleHeight;
            }
            else
            {
                    tmpSlider.Minimum = tmpScaleWidth;
                    tmpSlider.Maximum = tmpScaleWidth * 4;
                    tmpSlider.Value = tmpScaleWidth;
            }
            
        }

        /// <summary>
        /// The setter pushes the value to every loaded structure. SetCanvas and RemoveCanvas
        /// overwrite each structure's flag with the global setting instead.
        /// </summary>
        public bool ShowAbbbreviations
        {
            get { return _showAbbreviations; }
            set
            {
                foreach (KeyValuePair<string, Structure> tmpkvp in Structures)
                {
                    tmpkvp.Value.ShowAbbbreviations = value;
                }
                _showAbbreviations = value;
            }
        }

        public string AgeString // can't use App.AgeString because we can't pass by ref
        {
            get
            {
                DateTime dob, tmpt;
                 // Either date failing to parse with the current culture gives an empty string.
                 if (!DateTime.TryParse(DateOfBirth, out dob) )
                 {
                     return "";
                 }

                 if (!DateTime.TryParse(TimepointDate,out tmpt))
                 {
                     return "";
                 }

                return Dorvolor.DataTypes.Helpers.DateHelper.GetAgeString(dob,tmpt);
            }
        }

        /// <summary>
        /// Resolves a landmark name to a point. Names with a prefix followed by ':' are computed
        /// from colon-separated operands, which are themselves looked up again. Each operand is a
        /// single segment between colons. Prefixes are matched without case, and an unknown name
        /// resolves to (0,0).
        /// </summary>
        public Point GetLandmarkPosition(string landmarkname, double horizontalSlope)
        {
            if (landmarkname.Length >= 7 && landmarkname.Substring(0, 7).ToUpper() == "BISECT:") // this is a bisect method need to call ourselves twice
            {
                var tmpstring = landmarkname.Split(new[] {':'});
                Point tmppoint1 = GetLandmarkPosition(tmpstring[1], 0);
                Point tmppoint2 = GetLandmarkPosition(tmpstring[2], 0);

                // The midpoint of the two landmarks, each looked up with slope 0. For example,
                // (10,20) and (30,60) give (20,40).
                return new Point(tmppoint1.X - ((tmppoint1.X - tmppoint2.X) / 2.0), tmppoint1.Y - ((tmppoint1.Y - tmppoint2.Y) / 2.0));
            }

            if (landmarkname.Length >= 11 && landmarkname.Substring(0, 11).ToUpper() == "XINTERCEPT:") // This is an x intercept. Basically we find a horiztonal line in the x,y plane that interacts with Anterior Cranial Baase and return that intercept.
            {
                var tmpstring = landmarkname.Split(new[] { ':' });
                // Returns where the line through the landmark perpendicular to the given slope
                // crosses y = 0. For example, slope 0.5 at (100,40) gives a perpendicular slope of
                // -2 and x = 40/2 + 100 = 120. A slope within 0.011 of zero gives a vertical
                // perpendicular, so X is unchanged.
                Point tmppoint1 = GetLandmarkPosition(tmpstring[1],horizontalSlope);

                double tmpX;
                if (Math.Abs(horizontalSlope - 0) > 0.011)
                {
                    double tmpPrimeOrthogonal = (-1 / horizontalSlope);
                    if (double.IsNaN(tmpPrimeOrthogonal))
                    {
                        tmpPrimeOrthogonal = 1e11;
                    }

                    tmpX = ((0 - tmppoint1.Y) / tmpPrimeOrthogonal) + tmppoint1.X;
                }
                else
                {
                    tmpX = tmppoint1.X;
                }
                
                return new Point(tmpX, 0);
            }

            if (landmarkname.Length >= 11 && landmarkname.Substring(0, 11).ToUpper() == "YINTERCEPT:") // Same as for x interccept but we are trying to the intercet on the y axis
            {
                var tmpstring = landmarkname.Split(new[] { ':' });
                Point tmppoint1 = GetLandmarkPosition(tmpstring[1],horizontalSlope);
                
                double tmpY; 
                if (Math.Abs(horizontalSlope - 0) > 0.01)
                {
                    // Follows the given slope to x = 0. For example, slope 0.5 at (100,40) gives y
                    // = -50 + 40 = -10. Slopes within 0.01 of zero keep the landmark's Y.
                    tmpY = horizontalSlope * (0 - tmppoint1.X) + tmppoint1.Y;
                }
                else
                {
                    tmpY = tmppoint1.Y;
                }

                return new Point(0, tmpY);
            }

            if (landmarkname.Length >= 18 && landmarkname.Substring(0, 18).ToUpper() == "PLANEINTERSECTION:") // New hack to do the intersection as long as we are bisecting nasion
            {
                var tmpstring = landmarkname.Split(new[] { ':' });
                
                // Operands 1 and 2 define one line and operands 3 and 4 the other, and
                // Analysis.LineIntersection returns where they cross.
                Point Line1Point1 = GetLandmarkPosition(tmpstring[1], horizontalSlope);
                Point Line1Point2 = GetLandmarkPosition(tmpstring[2], horizontalSlope);
                Point Line2Point1 = GetLandmarkPosition(tmpstring[3], horizontalSlope);
                Point Line2Point2 = GetLandmarkPosition(tmpstring[4], horizontalSlope);

                return MelsaFen.Analysis.LineIntersection(Line1Point1, Line1Point2, Line2Point1, Line2Point2);
            }

            if (landmarkname.Length >= 26 && landmarkname.Substring(0, 26).ToUpper() == "POINTPERPINDICULARONPLANE:") // New hack to do the intersection as long as we are bisecting nasion
            {
                var tmpstring = landmarkname.Split(new[] { ':' });
                
                // Returns the foot of the perpendicular from operand 3 onto the line through
                // operands 1 and 2. A second point is built so that the segment from operand 3 is
                // perpendicular to that line.
                Point Line1Point1 = GetLandmarkPosition(tmpstring[1], horizontalSlope);
                Point Line1Point2 = GetLandmarkPosition(tmpstring[2], horizontalSlope);
                Point FromPoint1 = GetLandmarkPosition(tmpstring[3], horizontalSlope);
                Point FromPoint2;
                FromPoint2 = new Point();
                // if the line is horizontal then return a vertical 
                if (Line1Point1.Y - Line1Point2.Y == 0)
                {
                    // For a horizontal line, the perpendicular is vertical, so the second point
                    // sits straight above or below at y = 0.
                    FromPoint2.Y = 0;
                    FromPoint2.X = FromPoint1.X;
                }
                else
                { 
                  // (x1-x2)/(y1-y2)
                  var line1horizontalslope = (Line1Point1.X - Line1Point2.X)/(Line1Point1.Y - Line1Point2.Y);
                  FromPoint2.Y = FromPoint1.Y + (line1horizontalslope*FromPoint1.X);
                  FromPoint2.X = 0;
                    
                }

                return MelsaFen.Analysis.LineIntersection(Line1Point1, Line1Point2, FromPoint1, FromPoint2);
               
            }
            
            // Plain names are searched across structures in enumeration order, without case, in
            // plotted landmark names and in non-plotted keys. The first match delegates to that
            // structure with the name as given.
            foreach (var tmpStruct in from kvp in Structures select kvp.Value)
            {
                if (tmpStruct.Landmarks.Select(kvp2 => kvp2.Value).Any(tmpLand => tmpLand.Name.ToUpper() == landmarkname.ToUpper()))
                {
                    return tmpStruct.GetLandmarkPosition(landmarkname);
                }
                if (tmpStruct.LandmarksNonPlotted.Any(kvp2 => kvp2.Key.ToUpper() == landmarkname.ToUpper()))
                {
                    return tmpStruct.GetLandmarkPosition(landmarkname);
                }
            }
            
            // default if we cant find it
            return new Point(0,0);
        }

        // Here we want to build an analysis from the schema files + the structures traced for this patient. We will line up
        // the structures and landmarks supported by the analysis downloaded from the server with the ones that
        // we have traced already.

        public void DisplayAnalysis(bool show, bool displayWarning)
        {
            // ShowAnalysis becomes true whether or not LoadAnalysis kept an Analysis. The hide
            // branch leaves ShowAnalysis as it was.
            if (show)
            {
                LoadAnalysis(displayWarning);
                ShowAnalysis = true;
            }
            else
            {
                if (Analysis != null)
                {
                    Analysis.AnalysisData.Clear();  // must call or the references will not get unlinked
                    Analysis.RemoveCanvas(TheCanvas);
                    Analysis = null;
                }
            }
        }

        /// <summary>
        /// Removes a shown analysis. Otherwise it loads one when an AnalysisName is set.
        /// </summary>
        public void ToggleAnalysis(bool displayWarning)  // called from menu
        {
           if (Analysis != null)
            {
                Analysis.AnalysisData.Clear();  // must call or the references will not get unlinked
                Analysis.RemoveCanvas(TheCanvas);
                Analysis = null;
            }
            else if (AnalysisName != null)
           {
                LoadAnalysis(displayWarning);
           }
        }

        /// <summary>
        /// A true value always reloads, because LoadAnalysis first removes any current analysis. A
        /// false value only removes it.
        /// </summary>
        public void SetAnalysisDisplay(bool display,bool displayWarning)
        {
            if (display == false)
            {
                if (Analysis != null)
                {
                    Analysis.AnalysisData.Clear();  // must call or the references will not get unlinked
                    Analysis.RemoveCanvas(TheCanvas);
                    Analysis = null;
                }
            }
            else if (AnalysisName != null)
            {
                LoadAnalysis(displayWarning);
            }
            
        }

        /// <summary>
        /// Replaces any current analysis with one built from AnalysisName. It keeps the new one
        /// only when every landmark the analysis needs is among the traced structures, and
        /// otherwise removes it again.
        /// </summary>
        public void LoadAnalysis(bool displayWarning)
        {
            if (Analysis != null)
            {
                Analysis.AnalysisData.Clear();  // must call or the references will not get unlinked
                Analysis.RemoveCanvas(TheCanvas);
                Analysis = null;
            }

            // try to preload the analysis names 
            if (FrmAnalysisOptions.AnalysisNames == null || FrmAnalysisOptions.AnalysisNames.Count == 0)
            {
                new FrmAnalysisOptions(); // load the names		
            }

            // Make sure the name is the same case (can change when we go from patient window i.e. analysis names) .
            AnalysisName = FrmAnalysisOptions.AnalysisNames.Keys.FirstOrDefault(k => k.ToLower() == AnalysisName.ToLower()) ?? AnalysisName;
            if (!FrmAnalysisOptions.AnalysisNames.ContainsKey(AnalysisName))
            {
                MessageBox.Show($"The analysis {AnalysisName} is missing from your machine and cannot be opened.  Please contact support.");
                return;
            }

            // Built with the lookup data, this trace and the patient details. It is not attached
            // to the canvas until the sufficiency check passes.
            Analysis = new Analysis(FrmAnalysisOptions.AnalysisNames[AnalysisName], App.XmlDocLookups, this,DataPath,FirstName,LastName,Gender,Timepoint,TimepointDate,DateOfBirth);

            // verify the loaded document is sufficient
            var missingLandmark = "";
            var Sufficient = true;
            // Each structure the analysis names must be in the static list. Every one of its
            // landmarks must be a plotted landmark of some traced structure, matched by exact key.
            // The check stops at the first missing landmark of each structure, so missingLandmark
            // names the last one found.
            foreach (string tmpString in Analysis.Structures)
            {
                // An unknown structure shows a message and ends the whole check, leaving
                // missingLandmark empty.
                if (Structure.ByName(tmpString) == null)
                {
                    MessageBox.Show("Could not find the Structure '" + tmpString + "' in the static list of structures data file, structures.xml","MelsaFen");
                    Sufficient = false;
                    break;
                }

                   // for each landmark in the structure if we have one in our list then we are good, 
                    foreach (var landmark in Structure.ByName(tmpString).Landmarks)
                    {
                        var landmarkfound = false;
                        foreach (KeyValuePair<string, Structure> tmpStruct in Structures)
                        {
                            if (tmpStruct.Value.Landmarks.ContainsKey(landmark.Value.Name))
                            {
                                landmarkfound = true;
                                break;
                            }
                        }
                        if (!landmarkfound)
                        {
                            missingLandmark = landmark.Value.Name;
                            Sufficient = false;
                            break;
                        }
                    }
                }

            // On success the analysis is attached to TheCanvas. Otherwise an optional warning is
            // shown and the analysis is removed, so Analysis ends up null.
            if (Sufficient)
            {
                Analysis.SetCanvas(TheCanvas);
            }
            else
            {
                if (displayWarning && !NewTrace)  // dont' display warning if this is a new trace, not displaying all aanlysis points for new traces should be normal
                {
                    MessageBox.Show("All the necessary landmarks have not been traced for the Analysis '" + AnalysisName + "'.  Missing landmark '" + missingLandmark + "'.","MelsaFen");
                }
                Analysis.AnalysisData.Clear(); // must call or the references will not get unlinked
                Analysis.RemoveCanvas(TheCanvas);
                Analysis = null;
            }

        }

        /// <summary>
        /// Puts the facial photo into the canvas's first child and sets its transform. With no
        /// photo points stored, it scales the photo to the ceph's height. Otherwise it aligns the
        /// photo's Pronasale to Labial Sulcus vector onto the same landmarks on the ceph, and then
        /// applies the user adjustments.
        /// </summary>
        public void DisplayLateralFacial()
        {
            // if we couldn't load the image the don't attempt to display it
            if (ImageLateralFacial == null)
            {
                return;    
            }

            if (LateralFacialLabialSulcus == App.ZeroPoint && LateralFacialPronasale == App.ZeroPoint)
            {
                // if we are opening a trace for the first time then the image should always display at a 1 to 1 scale with the ceph
                _lateralComputedScale = (double) ImageLateralCeph.PixelHeight/ImageLateralFacial.PixelHeight;
                _lateralComputedRotate = 0;
                _lateralComputedOffset = new Point(0, 0);
                LateralUserScale = 1;
                LateralUserRotate = 0;
                LateralUserOffset = new Point(0, 0);
            }
            else
            {
                // should work except when looking from the left, might need to reverse
                Point tmpAtoB1 = GetLandmarkPosition("Pronasale", 0);
                Point tmpAtoB2 = GetLandmarkPosition("Labial Sulcus", 0);
                Vector tmpVector1 = tmpAtoB2 - tmpAtoB1;

                Vector tmpVector2 = LateralFacialLabialSulcus - LateralFacialPronasale;
                Vector tmpVector3 = tmpAtoB1 - LateralFacialPronasale;

                // The ratio of the two landmark distances. For example, 100 on the ceph and 200 on
                // the photo gives 0.5.
                double tmpScale = ((tmpAtoB2 - tmpAtoB1).Length / (LateralFacialLabialSulcus - LateralFacialPronasale).Length);
                // Acos of X over length gives an angle from 0 to 180 degrees with no sign. For
                // example, a ceph vector (100,0) at 0 degrees and a photo vector (0,200) at 90
                // degrees give a rotation of -90.
                double tmpRadians1 = Math.Acos(tmpVector1.X / tmpVector1.Length);
                double tmpRadians2 = Math.Acos(tmpVector2.X / tmpVector2.Length);
                var tmpAngle1 = (tmpRadians1 * 180) / Math.PI;
                var tmpAngle2 = (tmpRadians2 * 180) / Math.PI;
                var tmpRotationAngle = tmpAngle1 - tmpAngle2;

                // set to be used when we load up and create the rendertransform group
                _lateralComputedScale = tmpScale;
                _lateralComputedRotate = tmpRotationAngle;
                // The translation that carries the photo's Pronasale onto the ceph's Pronasale.
                _lateralComputedOffset = new Point(tmpVector3.X, tmpVector3.Y);

            }

            LateralFacial = (System.Windows.Controls.Image)TheCanvas.Children[0];
            LateralFacial.Source = ImageLateralFacial;
            LateralFacial.Width = ImageLateralFacial.PixelWidth;
            LateralFacial.Height = ImageLateralFacial.PixelHeight;
            // The group applies its children in order. It scales and rotates about the photo's
            // Pronasale, shifts that point onto the ceph's, and then applies the user scale and
            // rotation about the origin and the user shift.
            LateralFacial.RenderTransform = new TransformGroup
            {
                Children = new TransformCollection(6)
                    {
                    new ScaleTransform(_lateralComputedScale,_lateralComputedScale,LateralFacialPronasale.X,LateralFacialPronasale.Y),
                    new RotateTransform(_lateralComputedRotate,LateralFacialPronasale.X,LateralFacialPronasale.Y),
                    new TranslateTransform(_lateralComputedOffset.X,_lateralComputedOffset.Y),

                    new ScaleTransform(LateralUserScale,LateralUserScale,0,0),
                    new RotateTransform(LateralUserRotate,0,0),
                    new TranslateTransform(LateralUserOffset.X,LateralUserOffset.Y)
                 }
            };
            
        }

        public void DisplayCeph()
        {
            System.Windows.Controls.Image tmpimage = (System.Windows.Controls.Image)TheCanvas.Children[0];
            // Clears any photo alignment so the ceph is shown at its native pixel size.
            tmpimage.RenderTransform = null;
            tmpimage.Source = ImageLateralCeph;
            tmpimage.Width = ImageLateralCeph.PixelWidth;
            tmpimage.Height = ImageLateralCeph.PixelHeight;
        }

        public void DisplayNoImage()
        {
            // Clears both the transform and the source, so the first child shows nothing.
            System.Windows.Controls.Image tmpimage = (System.Windows.Controls.Image)TheCanvas.Children[0];
            tmpimage.RenderTransform = null;
            tmpimage.Source = null;
        }

        public void SetStructureVisible(string thestructure, bool visible)
        {
            // The key must match exactly, and an unknown key is ignored.
            if (Structures.ContainsKey(thestructure))
            {
                Structures[thestructure].Visible = visible;
            }
        }

        public void SetStructureVisibleAll(bool visible)
        {
            // Sets Visible on every loaded structure, leaving the ShowTrace flag unchanged.
            foreach (var tmpstruct in Structures)
            {
                tmpstruct.Value.Visible = visible;
            }
        }
    }
}
