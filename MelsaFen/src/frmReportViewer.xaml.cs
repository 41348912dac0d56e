/*
 * Displays an XPS report in a viewer and deletes temporary files when the window closes. Those
 * files are the XPS file, every path collected in App.xpsDocPaths, and image files derived from
 * the image base name. The title and the suggested save name are built from the first name, last
 * name and timepoint. Saving copies the XPS file to a chosen path. The document is closed on
 * Closing, before the Closed handler deletes files.
 */
using System;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Controls;
using System.IO;

namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for frmReportViewer.xaml
    /// </summary>
    public partial class frmReportViewer
    {
        string XpsFilename;
        string ImageFilename;
        string FirstName;
        string LastName;
        string Timepoint;

        XpsDocument xpsDoc;

        public frmReportViewer()
        {
            InitializeComponent();
            Closed += frmReportViewer_Closed;

            try
            {
                Uri iconUri = new Uri("pack://application:,,,/images/MelsaFenIcon.ico");
                BitmapFrame m_Icon = BitmapFrame.Create(Application.GetResourceStream(iconUri).Stream);
                this.Icon = m_Icon;
            }
            catch (Exception)
            {
            }
        }

        void frmReportViewer_Closed(object sender, EventArgs e)
        {
            try
            {
                // Detaches the document so the viewer no longer refers to the file being deleted.
                theViewer.Document = null;
                
                // All deletions share one try block, so the first exception skips every remaining
                // deletion.
                File.Delete(XpsFilename);

                foreach (String p in App.xpsDocPaths)
                {
                    if (File.Exists(p))
                    {
                        // Clears attributes such as read-only, which would otherwise make
                        // File.Delete fail.
                        File.SetAttributes(p, FileAttributes.Normal);
                        File.Delete(p);
                    }
                }
                // Emptied so later viewers do not try to delete the same paths again.
                App.xpsDocPaths.Clear();

                if (ImageFilename != "")
                {
                    // Deletes the base file plus .jps, .jpg and .jpe variants for each of four
                    // image ids. A file that does not exist is not an error for File.Delete.
                    File.Delete(ImageFilename);
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateral + ".jps");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateral + ".jpg");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateral + ".jpe");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralCeph + ".jps");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralCeph + ".jpg");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralCeph + ".jpe");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralPhoto + ".jps");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralPhoto + ".jpg");
                    File.Delete(ImageFilename + "-" + App.ImageIdTracedLateralPhoto + ".jpe");
                    File.Delete(ImageFilename + "-" + App.ImageIdAnalysisReport + ".jps");
                    File.Delete(ImageFilename + "-" + App.ImageIdAnalysisReport + ".jpg");
                    File.Delete(ImageFilename + "-" + App.ImageIdAnalysisReport + ".jpe");
                }
            }
            catch { }
        }

        public frmReportViewer(string xpsFilename, string imageFilename, string firstName, string lastName, string timepoint)
            : this()
        {
            XpsFilename = xpsFilename;
            ImageFilename = imageFilename;
            FirstName = firstName;
            LastName = lastName;
            Timepoint = timepoint;

            Closing += frmReportViewer_Closing;

            if (XpsFilename != "")
            {
                // Opened read-only; an empty name leaves the viewer without a document.
                xpsDoc = new XpsDocument(XpsFilename, System.IO.FileAccess.Read);
                theViewer.Document = xpsDoc.GetFixedDocumentSequence();
                theViewer.Zoom = 75;
            }
            Title = Title + " - " + LastName + ", " + FirstName + " - " + Timepoint;
        }

        /// <summary>
        /// Closing runs before Closed, so the package is released before its file is deleted.
        /// </summary>
        void frmReportViewer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (xpsDoc != null)
                xpsDoc.Close();
        }

        private void TheContextMenu_Save(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = LastName + ", " + FirstName + " - " + Timepoint + " - Analysis";
            dlg.DefaultExt = ".xps";
            dlg.Filter = "XPS Documents (.xps)|*.xps";

            if (dlg.ShowDialog() == true)
            {
                string filename = dlg.FileName;
                // Overwrites an existing file at the chosen path. The source is the temporary XPS
                // file that is deleted when the window closes.
                File.Copy(XpsFilename, filename, true);
            }
        }
    }
}
