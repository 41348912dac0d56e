/*
 * A ListBox with three bindable column widths (type, date, time) and an IsCompact switch. Changing
 * IsCompact overwrites all three widths at once: fixed pixel widths when compact, and the wide
 * default layout otherwise. A width set directly stays only until IsCompact next changes. The
 * change callback runs only when the value actually changes, so at startup the widths come from
 * the registration defaults, which match the non-compact branch.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for AppointmentListControl.xaml
    /// </summary>
    public partial class AppointmentListControl : ListBox
    {
        public GridLength TypeColumnWidth
        {
            get { return (GridLength)GetValue(TypeColumnWidthProperty); }
            set { SetValue(TypeColumnWidthProperty, value); }
        }

        /// <summary>
        /// The 200-pixel default equals the width the non-compact branch restores, so a control
        /// that never turns compact looks the same as one switched back off.
        /// </summary>
        public static readonly DependencyProperty TypeColumnWidthProperty = DependencyProperty.Register(
            "TypeColumnWidth", typeof (GridLength), typeof (AppointmentListControl),
            new FrameworkPropertyMetadata(new GridLength(200f)));

        public GridLength DateColumnWidth
        {
            get { return (GridLength)GetValue(DateColumnWidthProperty); }
            set { SetValue(DateColumnWidthProperty, value); }
        }

        /// <summary>
        /// Auto lets the column size itself to its content; the time column below uses the same
        /// default.
        /// </summary>
        public static readonly DependencyProperty DateColumnWidthProperty = DependencyProperty.Register(
            "DateColumnWidth", typeof (GridLength), typeof (AppointmentListControl),
            new FrameworkPropertyMetadata(GridLength.Auto));

        public GridLength TimeColumnWidth
        {
            get { return (GridLength)GetValue(TimeColumnWidthProperty); }
            set { SetValue(TimeColumnWidthProperty, value); }
        }

        public static readonly DependencyProperty TimeColumnWidthProperty = DependencyProperty.Register(
           "TimeColumnWidth", typeof(GridLength), typeof(AppointmentListControl),
           new FrameworkPropertyMetadata(GridLength.Auto));

        public bool IsCompact
        {
            get { return (bool)GetValue(IsCompactProperty); }
            set { SetValue(IsCompactProperty, value); }
        }

        public static readonly DependencyProperty IsCompactProperty = DependencyProperty.Register(
            "IsCompact", typeof(bool), typeof(AppointmentListControl),
            new FrameworkPropertyMetadata(false, OnIsCompactChanged));

        /// <summary>
        /// The static callback required by the metadata only forwards to the instance method, so a
        /// subclass can override how the widths react.
        /// </summary>
        private static void OnIsCompactChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AppointmentListControl)d).OnIsCompactChanged(e);
        }
        
        /// <summary>
        /// Reads the new value through IsCompact rather than from e. Setting IsCompact to its
        /// current value does not run this.
        /// </summary>
        protected virtual void OnIsCompactChanged(DependencyPropertyChangedEventArgs e)
        {
            if (IsCompact)
            {
                // Compact widths are fixed pixels: 100 + 75 + 60 = 235 pixels across the three
                // columns.
                TypeColumnWidth = new GridLength(100);
                DateColumnWidth = new GridLength(75);
                TimeColumnWidth = new GridLength(60);
            }
            else
            {
                TypeColumnWidth = new GridLength(200);
                DateColumnWidth = GridLength.Auto;
                TimeColumnWidth = GridLength.Auto;
            }
        }

        public AppointmentListControl()
        {
            InitializeComponent();
        }
    }
}
