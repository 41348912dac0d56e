/*
 * Builds a wigglegram page from a measurement report. Each Measurement element becomes a row with
 * a baseline scaled to its mean and spread, and lines joining consecutive rows trace the mean, the
 * ±1 SD band and the observed value down the page. The XmlDocument constructor fills an ordered
 * dictionary of rows, inserting a blank spacer row at every group change and at the end, and marks
 * the report as ABO when no row has a nonzero SD. Drawing waits for the Loaded event, because row
 * height and scale come from the canvas's actual size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using System.Windows.Media.Effects;
using System.Globalization;

namespace MelsaFen.Pages
{
    /// <summary>
    /// Interaction logic for pageWigglegram.xaml
    /// </summary>
    public partial class pageWigglegram : Page
    {
        /// <summary>
        /// True when every measurement read had SD 0, including a report with none; the
        /// parameterless constructor leaves it false.
        /// </summary>
        public bool isABO { get; set; }
        /// <summary>
        /// Rows keyed by Name in insertion order; Add throws ArgumentException on a repeated name,
        /// so measurement names must be unique and must not clash with Blank0, Blank1 and so on.
        /// </summary>
        private Dictionary<string, AnalysisDataStruct> AnalysisDataStructs = new Dictionary<string, AnalysisDataStruct>();

        public pageWigglegram()
        {
            InitializeComponent();
            // Layout sizes are needed, so drawing is deferred to Loaded; the XmlDocument
            // constructor subscribes too through this().
            Loaded += new RoutedEventHandler(pageWigglegram_Loaded);
        }

        public pageWigglegram(XmlDocument theDoc):this()
        {
            System.Xml.XPath.XPathNodeIterator iterator;
            AnalysisDataStruct previousstruct = null;
            int blankcount = 0;

            isABO = true;

            // Finds Measurement elements at any depth; each needs Name, Abbr, Value, Unit, SD,
            // Mean, RangeOutput, Group and Color children, or SelectSingleNode returns null and
            // reading .Value throws.
            iterator = theDoc.CreateNavigator().Select("descendant::Measurement");

            while (iterator.MoveNext()) //for each report read in the whole thing to the memory
            {
                // Value, SD and Mean are parsed with the current culture's number format.
                AnalysisDataStruct theStruct = new AnalysisDataStruct(iterator.Current.SelectSingleNode("Name").Value,
                    iterator.Current.SelectSingleNode("Abbr").Value,
                    Convert.ToDouble(iterator.Current.SelectSingleNode("Value").Value),
                    iterator.Current.SelectSingleNode("Unit").Value,
                    Convert.ToDouble(iterator.Current.SelectSingleNode("SD").Value),
                    Convert.ToDouble(iterator.Current.SelectSingleNode("Mean").Value),
                    iterator.Current.SelectSingleNode("RangeOutput").Value,
                    iterator.Current.SelectSingleNode("Group").Value,
                    iterator.Current.SelectSingleNode("Color").Value);
                if (theStruct.SD != 0.0)
                    isABO = false;

                // Group names compare case-insensitively; e.g. groups A, A, B yield Blank0, m1,
                // m2, Blank1, m3.
                if (previousstruct == null || theStruct.Group.ToUpper() != previousstruct.Group.ToUpper())
                {
                    // Spacer rows have abbreviation BLANK, zero mean, SD and value, and take the
                    // group they introduce.
                    AnalysisDataStruct blankstruct = new AnalysisDataStruct("Blank" + blankcount++, "BLANK", 0.0, "", 0.0, 0.0, "", theStruct.Group, "Black");
                    AnalysisDataStructs.Add(blankstruct.Name, blankstruct);
                }
                previousstruct = theStruct;
                AnalysisDataStructs.Add(theStruct.Name, theStruct);
            }
            // A closing spacer follows the last measurement, so even an empty report yields one
            // row.
            AnalysisDataStruct blankstruct1 = new AnalysisDataStruct("Blank" + blankcount++, "BLANK", 0.0, "", 0.0, 0.0, "", "", "Black");
            AnalysisDataStructs.Add(blankstruct1.Name, blankstruct1);
        }
        void pageWigglegram_Loaded(object sender, RoutedEventArgs e)
        {
            // index counts rows from 1 and places each baseline; rows are drawn in the
            // dictionary's enumeration order.
            int index = 1;
            double canvaswidth = canvasWiggleGram.ActualWidth;
            // The extra half row leaves a margin; e.g. 420 px high with 7 rows gives 420 / 7.5 =
            // 56 px per row.
            double rowheight = canvasWiggleGram.ActualHeight / (AnalysisDataStructs.Count + .5);
            AnalysisDataStruct prevstruct = null;

            foreach (var kvp in AnalysisDataStructs)
            {
                AnalysisDataStruct theStruct = kvp.Value;
                double span, startpoint, endpoint;

                //do things that relate to meanline, gridlines and observationline
                if (theStruct.SD == 0.0)
                {
                    // An SD of 0 (ABO values and spacers) gets a fixed 100-unit window centred on
                    // the mean; otherwise the window is mean ± 5 SD, e.g. mean 80, SD 3 spans
                    // 65..95.
                    span = 100;
                    startpoint = theStruct.Mean - 50;
                    endpoint = theStruct.Mean + 50;
                }
                else
                {
                    span = theStruct.SD * 10;
                    startpoint = theStruct.Mean - theStruct.SD * 5;
                    endpoint = theStruct.Mean + theStruct.SD * 5;
                }
                double scalefactor = canvaswidth / span;
                // If width / span overflows to infinity, the row falls back to a -1..1 window of
                // span 2.
                if (double.IsInfinity(scalefactor))
                {
                    span = 2.0;
                    scalefactor = canvaswidth / span;
                    startpoint = -1.0;
                    endpoint = 1.0;
                }

                // Row 1 sits at 0.55 of a row height; e.g. with 56 px rows, index 1 is at 30.8 px
                // and index 2 at 86.8 px.
                double baseline = (index - .45) * rowheight;

                // Spacer rows draw no axis but still take part in the connecting lines below.
                if (theStruct.Abbr.ToUpper() != "BLANK")
                {
                    //draw baseline
                    Line baseline1 = new Line();
                    baseline1.StrokeThickness = 2;
                    baseline1.Stroke = System.Windows.Media.Brushes.Black;
                    baseline1.X1 = 0;
                    baseline1.X2 = canvaswidth;
                    baseline1.Y1 = baseline;
                    baseline1.Y2 = baseline;
                    canvasWiggleGram.Children.Add(baseline1);

                    //draw mean in the middle of the line
                    TextBlock meanmarker = new TextBlock();
                    meanmarker.FontSize = 8;
                    meanmarker.FontWeight = System.Windows.FontWeights.SemiBold;
                    meanmarker.Foreground = System.Windows.Media.Brushes.DarkOrange;
                    meanmarker.Text = theStruct.Mean.ToString();
                    canvasWiggleGram.Children.Add(meanmarker);
                    // The label's top-left is placed on the baseline, so the mean label sits just
                    // under the line at the canvas centre.
                    meanmarker.RenderTransform = new TranslateTransform((canvaswidth / 2 - GetTextWidth(meanmarker) / 2), baseline); //center it

                    //draw grid lines
                    double gapfactor;
                    // Picks the largest step from 100, 80, 60, 40, 20, 10, 5, 2 that fits at least
                    // five times in the span, else 1; e.g. span 30 gives 5 and span 100 gives 20.
                    if (span / 100 >= 5)
                        gapfactor = 100;
                    else if (span / 80 >= 5)
                        gapfactor = 80;
                    else if (span / 60 >= 5)
                        gapfactor = 60;
                    else if (span / 40 >= 5)
                        gapfactor = 40;
                    else if (span / 20 >= 5)
                        gapfactor = 20;
                    else if (span / 10 >= 5)
                        gapfactor = 10;
                    else if (span / 5 >= 5)
                        gapfactor = 5;
                    else if (span / 2 >= 5)
                        gapfactor = 2;
                    else if (span == 0.0)
                        gapfactor = 0;
                    else
                        gapfactor = 1;

                    // Snaps the first tick to a multiple of the step at or after startpoint; e.g.
                    // start 65, step 5 gives ticks 65, 70 … 95.
                    double loopstartpoint = Math.Round(startpoint / gapfactor) * gapfactor;
                    if (loopstartpoint < startpoint) loopstartpoint += gapfactor;
                    for (double interval = loopstartpoint; interval <= endpoint; interval += gapfactor)
                    {
                        TextBlock intervalmarker = new TextBlock();
                        intervalmarker.FontSize = 8;
                        intervalmarker.FontWeight = System.Windows.FontWeights.SemiBold;
                        intervalmarker.Foreground = System.Windows.Media.Brushes.Orange;
                        intervalmarker.Text = interval.ToString();
                        // Drops any tick within half a step of the centre so it won't collide with
                        // the mean label; with span 30 and step 5, the tick at 80 (offset 15) is
                        // skipped.
                        if (interval - startpoint <= span / 2 - gapfactor / 2 ||
                            interval - startpoint >= span / 2 + gapfactor / 2)
                        {
                            canvasWiggleGram.Children.Add(intervalmarker);
                            double intervalposition = (interval - startpoint) * scalefactor - GetTextWidth(intervalmarker) / 2;
                            intervalmarker.RenderTransform = new TranslateTransform(intervalposition, baseline);

                            Line intervalline = new Line();
                            intervalline.StrokeThickness = 1;
                            intervalline.Stroke = System.Windows.Media.Brushes.Gray;
                            intervalline.X1 = (interval - startpoint) * scalefactor;
                            intervalline.X2 = (interval - startpoint) * scalefactor;
                            // Ticks rise an eighth of a row above the baseline.
                            intervalline.Y1 = baseline - rowheight / 8;
                            intervalline.Y2 = baseline;
                            canvasWiggleGram.Children.Add(intervalline);
                        }
                    }
                }
                // From here baseline is the previous row's line, so the connectors below run from
                // the row above down to this one.
                baseline -= rowheight;

                // Connectors need a previous row, so the first row draws none.
                if (prevstruct != null)
                {
                    // Repeats the window calculation for the previous row, so each end of a
                    // connector uses its own row's scale.
                    double prevstartpoint, prevendpoint, prevspan;
                    //Draw direction line
                    if (prevstruct.SD == 0.0)
                    {
                        prevspan = 100;
                        prevstartpoint = prevstruct.Mean - 50;
                        prevendpoint = prevstruct.Mean + 50;
                    }
                    else
                    {
                        prevspan = prevstruct.SD * 10;
                        prevstartpoint = prevstruct.Mean - prevstruct.SD * 5;
                        prevendpoint = prevstruct.Mean + prevstruct.SD * 5;
                    }
                    double prevscalefactor = canvaswidth / prevspan;
                    if (double.IsInfinity(prevscalefactor))
                    {
                        prevspan = 2.0;
                        prevscalefactor = canvaswidth / prevspan;
                        prevstartpoint = -1.0;
                        prevendpoint = 1.0;
                    }
                    Line unitline = new Line();
                    unitline.StrokeThickness = 1;
                    unitline.Stroke = System.Windows.Media.Brushes.Gray;
                    // Grey vertical line at half the canvas width, where each window's centre
                    // lies.
                    unitline.X1 = canvaswidth/2;
                    unitline.X2 = canvaswidth / 2;
                    unitline.Y1 = baseline;
                    unitline.Y2 = baseline + rowheight;
                    canvasWiggleGram.Children.Add(unitline);

                    unitline = new Line();
                    unitline.StrokeThickness = 1;
                    unitline.Stroke = System.Windows.Media.Brushes.Gray;
                    // Grey lines join mean + 1 SD and mean − 1 SD between rows, since the mean
                    // sits at span/2; rows with SD 0 put both ends on the centre line.
                    unitline.X1 = (prevspan / 2 + prevstruct.SD) * prevscalefactor;
                    unitline.X2 = (span / 2 + theStruct.SD) * scalefactor;
                    unitline.Y1 = baseline;
                    unitline.Y2 = baseline + rowheight;
                    canvasWiggleGram.Children.Add(unitline);

                    unitline = new Line();
                    unitline.StrokeThickness = 1;
                    unitline.Stroke = System.Windows.Media.Brushes.Gray;
                    unitline.X1 = (prevspan / 2 - prevstruct.SD) * prevscalefactor;
                    unitline.X2 = (span / 2 - theStruct.SD) * scalefactor;
                    unitline.Y1 = baseline;
                    unitline.Y2 = baseline + rowheight;
                    canvasWiggleGram.Children.Add(unitline);
                                        
                    unitline = new Line();
                    unitline.StrokeThickness = 1;
                    unitline.Stroke = System.Windows.Media.Brushes.Red;
                    // Red line joins the measured values; e.g. value 83 on a 65..95 window lands
                    // at (83 − 65) / 30 = 0.6 of the width.
                    unitline.X1 = (prevstruct.Value - prevstartpoint) * prevscalefactor;
                    unitline.X2 = (theStruct.Value - startpoint) * scalefactor; 
                    unitline.Y1 = baseline;
                    unitline.Y2 = baseline + rowheight;
                    canvasWiggleGram.Children.Add(unitline);
                }

                index++;
                prevstruct = theStruct;
            }
        }
        
        private double GetTextWidth(TextBlock tmpText)
        {
            // Measures with an en-US culture and the block's font family and size.
            FormattedText nText = new FormattedText(tmpText.Text, CultureInfo.GetCultureInfo("en-us"), 
                FlowDirection.LeftToRight,new Typeface(tmpText.FontFamily.ToString()), tmpText.FontSize,Brushes.Black);
            return nText.Width;
        }
    }
}
