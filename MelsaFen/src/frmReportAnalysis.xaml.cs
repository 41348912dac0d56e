/*
 * Builds an analysis report window from an XML analysis document. The XML feeds an
 * XmlDataProvider, and a CollectionViewSource lists its Measurements nodes. A wigglegram page is
 * shown unless the document is flagged as ABO, and a traced lateral image can be loaded from disk.
 * After the content first renders, DoneReport is raised at most once so a caller can capture or
 * print the window. PadBottomConverter turns a length divided by a count into bottom padding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using MelsaFen.Pages;
using System.Globalization;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for frmReportAnalysis.xaml
    /// </summary>
    public partial class frmReportAnalysis
    {
        bool PRINTPDF;
        public bool IsLastPage { get; set; }
        public string AnalysisFilename;
        public event EventHandler DoneReport;
        bool _hasRaisedDone = false;
        public System.Windows.Xps.Packaging.XpsDocument returnDoc { get; set; }
        public System.IO.Packaging.Package returnPack { get; set; }

        public frmReportAnalysis()
        {
            InitializeComponent();
            // Needs InitializeComponent first so the list and its style resource exist.
            SetListViewContainerStyle();

            Loaded += frmReportAnalysis_Loaded;
            Closed += frmReportAnalysis_Closed;
            ContentRendered += frmReportAnalysis_ContentRendered;
            lstMeasurements.SelectionChanged +=lstMeasurements_SelectionChanged;
            // If the icon resource cannot be loaded the window keeps its default icon.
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

        void frmReportAnalysis_Closed(object sender, EventArgs e)
        {
            theImage.Source = null;
        }

        void frmReportAnalysis_ContentRendered(object sender, EventArgs e)
        {
            OnRaiseDoneReport(new EventArgs());
        }

        /// <summary>
        /// Clearing on every change keeps rows unselectable; the clear itself raises this event
        /// again with nothing left to clear.
        /// </summary>
        private void lstMeasurements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (sender as ListView).SelectedItems.Clear();
        }

        private void frmReportAnalysis_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void SetListViewContainerStyle()
        {
            lstMeasurements.ItemContainerStyle = this.FindResource("StandardListViewItemStyle") as Style;
        }

        public frmReportAnalysis(XmlDocument theDoc, string analysisFilename, string ImageFilename, bool addPic)
            : this()
        {
            AnalysisFilename = analysisFilename;
            XmlDataProvider theData = (XmlDataProvider)(this.Resources["theData"]);
            theData.Document = theDoc;
            pageWigglegram wiggleGram = new pageWigglegram(theDoc);

            // ABO documents get no graph: the frame and its caption are hidden and the third
            // measurement column collapses to zero width with no header.
            if (wiggleGram.isABO)
            {
                frameWigglegram.Visibility = Visibility.Hidden;
                txtGraph.Visibility = Visibility.Hidden;
                ((lstMeasurements.View as GridView).Columns[2]).Width = 0;
                ((lstMeasurements.View as GridView).Columns[2]).Header = "";
            }
            else
            {
                if (frameWigglegram.Visibility == Visibility.Hidden)
                {
                    frameWigglegram.Visibility = Visibility.Visible;
                }
                frameWigglegram.Navigate(wiggleGram);
            }
            if (addPic)
            {
                try
                {
                    // The image path is the base name plus "-", the traced-lateral id and ".jpg".
                    // If it is absent, or loading fails, the report simply has no picture.
                    if (File.Exists(ImageFilename + "-" + App.ImageIdTracedLateral + ".jpg"))
                    {
                        BitmapImage bi3 = new BitmapImage();
                        // BitmapImage.UriSource must be in a BeginInit/EndInit block
                        bi3.BeginInit();
                        // OnLoad reads the whole file during EndInit, so the file is not held open
                        // afterwards and can be deleted later.
                        bi3.CacheOption = BitmapCacheOption.OnLoad;
                        bi3.UriSource = new Uri(ImageFilename + "-" + App.ImageIdTracedLateral + ".jpg");
                        bi3.EndInit();
                        theImage.Source = bi3;
                    }
                }
                catch { }
            }
            // Throws if the document has no Measurements element, since the indexer then yields
            // null.
            theDate.Text = DateTime.Today.ToShortDateString() + " " + DateTime.Now.ToString("hh:mm tt");
            ((this.FindResource("cvs") as CollectionViewSource).Source) = theDoc.DocumentElement["Measurements"].ChildNodes;
        }

        private void Save()
        {

        }

        private void PrintMe()
        {
        }

        /// <summary>
        /// The flag is set only when a handler ran, so a call with no subscriber does not use up
        /// the single notification.
        /// </summary>
        protected virtual void OnRaiseDoneReport(EventArgs e)
        {
            // Raise the event by using the () operator.
            if ((DoneReport != null) && (!_hasRaisedDone))
            {
                DoneReport(this, e);
                _hasRaisedDone = true;
            }
        }
    }

    public class PadBottomConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // For example, 120.0 and 4 give a bottom padding of 30. A non-double length, a non-int
            // count or a count of zero or less gives 0.
            return new Thickness(0, 0, 0, (values[0] is double && values[1] is int &&
                                           (int)values[1] > 0)
                                              ? (double)values[0] / (int)values[1] : 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotImplementedException("Not implemented.");
        }
    }
}
