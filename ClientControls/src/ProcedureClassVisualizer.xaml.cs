/*
 * Builds a grid inside a user control with one row per time interval and one column per chair, and
 * fills caption text beside it. NumberOfChairs, Minutes and TimeInterval are integer dependency
 * properties whose values can be inherited from ancestor elements. A change to any of them calls
 * UpdateDisplay, which rebuilds the grid and then refreshes the captions. Both steps read the
 * current property values rather than the changed value passed to the callback. The colour and
 * name properties are only stored here.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using DevComponents.WpfDock;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for ProcedureClassVisualizer.xaml
    /// </summary>
    public partial class ProcedureClassVisualizer : UserControl
    {
        public ProcedureClassVisualizer() {
            InitializeComponent();
        }

        public static readonly DependencyProperty ClassNameProperty = DependencyProperty.Register("ClassName", typeof(string), typeof(ProcedureClassVisualizer), new UIPropertyMetadata(string.Empty));
        public string ClassName {
            get { return (string)GetValue(ClassNameProperty); }
            set { SetValue(ClassNameProperty, value); }
        }

        public static readonly DependencyProperty ClassForegroundProperty = DependencyProperty.Register("ClassForeground", typeof(SolidColorBrush), typeof(ProcedureClassVisualizer), new UIPropertyMetadata(null));
        public SolidColorBrush ClassForeground {
            get { return (SolidColorBrush)GetValue(ClassForegroundProperty); }
            set { SetValue(ClassForegroundProperty, value); }
        }

        public static readonly DependencyProperty ClassBackgroundProperty = DependencyProperty.Register("ClassBackground", typeof(SolidColorBrush), typeof(ProcedureClassVisualizer), new UIPropertyMetadata(null));
        public SolidColorBrush ClassBackground {
            get { return (SolidColorBrush)GetValue(ClassBackgroundProperty); }
            set { SetValue(ClassBackgroundProperty, value); }
        }


        /// <summary>
        /// The Inherits option lets an ancestor supply this value, and the change callback also
        /// runs when an inherited value changes.
        /// </summary>
        public static readonly DependencyProperty NumberOfChairsProperty = DependencyProperty.Register("NumberOfChairs", typeof(int), typeof(ProcedureClassVisualizer),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Inherits, OnNumberOfChairsPropertyChanged));
        public int NumberOfChairs
        {
            get { return (int)GetValue(NumberOfChairsProperty); }
            set { SetValue(NumberOfChairsProperty, value); }
        }
        /// <summary>
        /// The same callback pattern serves all three layout properties: a change to any of them
        /// rebuilds the whole display.
        /// </summary>
        private static void OnNumberOfChairsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            var visualizer = obj as ProcedureClassVisualizer;
            if (visualizer == null) {
                return;
            }
            visualizer.UpdateDisplay();
        }


        public static readonly DependencyProperty MinutesProperty = DependencyProperty.Register("Minutes", typeof(int), typeof(ProcedureClassVisualizer),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Inherits, OnMinutesPropertyChanged));
        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        private static void OnMinutesPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            var visualizer = obj as ProcedureClassVisualizer;
            if (visualizer == null) {
                return;
            }
            visualizer.UpdateDisplay();
        }



        /// <summary>
        /// Defaults to 10 and is the divisor SetupGrid uses to turn Minutes into a row count.
        /// </summary>
        public static readonly DependencyProperty TimeIntervalProperty = DependencyProperty.Register("TimeInterval", typeof(int), typeof(ProcedureClassVisualizer),
            new FrameworkPropertyMetadata(10, FrameworkPropertyMetadataOptions.Inherits, OnTimeIntervalPropertyChanged));
        public int TimeInterval
        {
            get { return (int)GetValue(TimeIntervalProperty); }
            set { SetValue(TimeIntervalProperty, value); }
        }
        private static void OnTimeIntervalPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            var visualizer = obj as ProcedureClassVisualizer;
            if (visualizer == null) {
                return;
            }
            visualizer.UpdateDisplay();
        }

        /// <summary>
        /// Minimum height for rows and minimum width for columns, applied only to definitions added
        /// in SetupGrid. Definitions kept from an earlier rebuild keep their own minimums.
        /// </summary>
        private double _minCellSize = 40;
        private void UpdateDisplay() {
            SetupGrid();
            SetupCaptions();
        }

        private void SetupCaptions() {
            // Zero or negative minutes show no number and the Auto label instead.
            if (Minutes > 0) {
                txtNumberOfMinutes.Text = Minutes.ToString();
                txtMinutesDescription.Text = Dorvolor.DataTypes.Messages.MinutesAbbreviation;
            }
            else {
                txtNumberOfMinutes.Text = string.Empty;
                txtMinutesDescription.Text = Dorvolor.DataTypes.Messages.Auto;
            }
            // A chair count of one or less shows the Auto label, matching SetupGrid, which draws a
            // single column in that case.
            if (NumberOfChairs > 1) {
                txtNumberOfChairs.Text = NumberOfChairs.ToString();
                txtChairsDescription.Text = NumberOfChairs == 1 ? Dorvolor.DataTypes.Messages.Chair :
                    Dorvolor.DataTypes.Messages.ChairPlural;
            }
            else {
                txtNumberOfChairs.Text = string.Empty;
                txtChairsDescription.Text = Dorvolor.DataTypes.Messages.Auto;
            }
        }

        private void SetupGrid() {
            // Start from one row and one column so the grid is never empty when Minutes or
            // NumberOfChairs are zero or negative.
            int numberOfTimeIntervals = 1;
            int numberOfChairs = 1;
            if (NumberOfChairs > 1) {
                numberOfChairs = NumberOfChairs;
            }
            // Clearing children removes the old separator lines only. Row and column definitions
            // stay and are trimmed or grown to the new counts below.
            classGrid.Children.Clear();

            // Ceiling division: Minutes 25 with TimeInterval 10 gives 25 / 10 = 2, and the
            // remainder 5 adds one row, so 3. Minutes 20 gives exactly 2 rows, and any Minutes up
            // to TimeInterval keeps 1 row.
            if (Minutes > TimeInterval) {
                numberOfTimeIntervals = Minutes % TimeInterval == 0 ? Minutes / TimeInterval : (Minutes / TimeInterval) + 1;
            }

            // Surplus definitions are removed from the front. The two growth loops below then add
            // definitions until the counts match exactly.
            while (classGrid.RowDefinitions.Count > numberOfTimeIntervals) {
                classGrid.RowDefinitions.RemoveAt(0);
            }
            while (classGrid.ColumnDefinitions.Count > numberOfChairs) {
                classGrid.ColumnDefinitions.RemoveAt(0);
            }
            while (classGrid.RowDefinitions.Count < numberOfTimeIntervals) {
                var rowDef = new RowDefinition();
                rowDef.MinHeight = _minCellSize;
                classGrid.RowDefinitions.Add(rowDef);
            }
            while (classGrid.ColumnDefinitions.Count < numberOfChairs) {
                var colDef = new ColumnDefinition();
                colDef.MinWidth = _minCellSize;
                classGrid.ColumnDefinitions.Add(colDef);
            }

            // One separator is drawn per gap between columns. With 3 columns, i runs 1 and 2, so
            // lines sit right-aligned in columns 0 and 1 and span every row. The last column gets
            // no line on its right edge.
            for (int i = 1; i < classGrid.ColumnDefinitions.Count; i++) {
                var line = new Thumb();
                line.Width = 1;
                line.Background = Brushes.Black;
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.SetValue(Grid.RowSpanProperty, numberOfTimeIntervals);
                line.SetValue(Grid.ColumnProperty, i - 1);
                line.Opacity = 0.7;

                classGrid.Children.Add(line);
            }
        }
    }
}
