/*
 * Lays out and paints one day of a schedule as a column of fixed-height time slots covering 24
 * hours, with child appointment elements placed side by side where their times overlap. OnRender
 * paints each slot's background and separator lines, choosing the look by priority in
 * GetSliceAppearance, and records every slot rectangle in _HalfHourRectangles so GetTimeAt can
 * turn a point back into a time. MeasureOverride sorts children by start time, packs them into
 * columns that hold no overlapping times, and stores the result in _Columns, which ArrangeOverride
 * then reads to position each child. HourViewPanelUIElementCollection and the LogicalChildren
 * override keep the logical children limited to AppointmentView elements, and WorkHour is the
 * hour-and-minute value used for the work and busy bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;
using System.ComponentModel;
using System.Windows.Markup;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Defines a custom panel that arranges a group of appointments.
    /// </summary>
    [DesignTimeVisible(false)]
    public class HourViewPanel : Panel
    {
        #region Private variables

        /// <summary>
        /// One rectangle per time slot in time order, refilled by each OnRender, so item index
        /// times TimeSlotDuration gives minutes after midnight; with 30 minute slots there are 48
        /// items. Empty until the first render, so GetTimeAt returns null before then.
        /// </summary>
        private List<Rect> _HalfHourRectangles = new List<Rect>(48);

        /// <summary>
        /// Horizontal gap in device-independent units left between neighbouring appointment columns
        /// in both measure and arrange.
        /// </summary>
        private const double InterAppointmentSpacing = 2.0;
        /// <summary>
        /// Lower bound on a column width, so many overlapping appointments still get a visible
        /// sliver instead of collapsing to zero or a negative width.
        /// </summary>
        private const int MinAppointmentWidth = 6;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// When false, GetSliceAppearance skips the selection range and slots fall through to
        /// customizations, busy and work time.
        /// </summary>
        public static readonly DependencyProperty DisplaySelectionProperty = DependencyProperty.Register("DisplaySelection", typeof(bool), typeof(HourViewPanel), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            set { SetValue(DisplaySelectionProperty, value); }
        }

        public static readonly DependencyProperty HourBorderBrushProperty = DependencyProperty.Register("HourBorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush HourBorderBrush
        {
            get { return (Brush)GetValue(HourBorderBrushProperty); }
            set { SetValue(HourBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty HalfHourBorderBrushProperty = DependencyProperty.Register("HalfHourBorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush HalfHourBorderBrush
        {
            get { return (Brush)GetValue(HalfHourBorderBrushProperty); }
            set { SetValue(HalfHourBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty SelectionBackgroundProperty = DependencyProperty.Register("SelectionBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush SelectionBackground
        {
            get { return (Brush)GetValue(SelectionBackgroundProperty); }
            set { SetValue(SelectionBackgroundProperty, value); }
        }

        public static readonly DependencyProperty WorkHoursBackgroundProperty = DependencyProperty.Register("WorkHoursBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush WorkHoursBackground
        {
            get { return (Brush)GetValue(WorkHoursBackgroundProperty); }
            set { SetValue(WorkHoursBackgroundProperty, value); }
        }

        public static readonly DependencyProperty BusyTimeBackgroundProperty = DependencyProperty.Register("BusyTimeBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush BusyTimeBackground
        {
            get { return (Brush)GetValue(BusyTimeBackgroundProperty); }
            set { SetValue(BusyTimeBackgroundProperty, value); }
        }

        public static readonly DependencyProperty HalfHourSliceHeightProperty = DependencyProperty.Register("HalfHourSliceHeight", typeof(Double), typeof(HourViewPanel), new FrameworkPropertyMetadata(23d, OnHalfHourSliceHeightChanged, OnCoerceHalfHourSliceHeight));
        private static object OnCoerceHalfHourSliceHeight(DependencyObject o, object value)
        {
            HourViewPanel hourViewPanel = o as HourViewPanel;
            if (hourViewPanel != null)
                return hourViewPanel.OnCoerceHalfHourSliceHeight((double)value);
            return value;
        }
        private static void OnHalfHourSliceHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            HourViewPanel hourViewPanel = o as HourViewPanel;
            if (hourViewPanel != null)
                hourViewPanel.OnHalfHourSliceHeightChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Any requested value is replaced by ScheduleSettings.TimeSlotSliceHeight, so the slice
        /// height always follows that shared setting; MeasureOverride re-runs this coercion so a
        /// changed setting is picked up on the next layout.
        /// </summary>
        protected virtual double OnCoerceHalfHourSliceHeight(double value)
        {
            if (value != ScheduleSettings.TimeSlotSliceHeight)
                value = ScheduleSettings.TimeSlotSliceHeight;

            return value;
        }
        protected virtual void OnHalfHourSliceHeightChanged(double oldValue, double newValue)
        { }
        [Browsable(false)]
        public double HalfHourSliceHeight
        {
            get { return (double)GetValue(HalfHourSliceHeightProperty); }
            set { SetValue(HalfHourSliceHeightProperty, value); }
        }

        /// <summary>
        /// Registered without AffectsRender, so changing the brush alone does not request a
        /// repaint.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null));
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(HourViewPanel), new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public static readonly DependencyProperty WorkTimeStartProperty = DependencyProperty.Register("WorkTimeStart", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(8, 0), FrameworkPropertyMetadataOptions.AffectsRender));
        public WorkHour WorkTimeStart
        {
            get { return (WorkHour)GetValue(WorkTimeStartProperty); }
            set { SetValue(WorkTimeStartProperty, value); }
        }

        public static readonly DependencyProperty WorkTimeEndProperty = DependencyProperty.Register("WorkTimeEnd", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(17, 0), FrameworkPropertyMetadataOptions.AffectsRender));
        public WorkHour WorkTimeEnd
        {
            get { return (WorkHour)GetValue(WorkTimeEndProperty); }
            set { SetValue(WorkTimeEndProperty, value); }
        }

        /// <summary>
        /// Defaults to 00:00, which WorkHour.IsEmpty treats as unset; with both busy bounds left at
        /// 00:00 no busy shading is drawn.
        /// </summary>
        public static readonly DependencyProperty BusyTimeStartProperty = DependencyProperty.Register("BusyTimeStart", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(), FrameworkPropertyMetadataOptions.AffectsRender));
        public WorkHour BusyTimeStart
        {
            get { return (WorkHour)GetValue(BusyTimeStartProperty); }
            set { SetValue(BusyTimeStartProperty, value); }
        }

        public static readonly DependencyProperty BusyTimeEndProperty = DependencyProperty.Register("BusyTimeEnd", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(), FrameworkPropertyMetadataOptions.AffectsRender));
        public WorkHour BusyTimeEnd
        {
            get { return (WorkHour)GetValue(BusyTimeEndProperty); }
            set { SetValue(BusyTimeEndProperty, value); }
        }

        /// <summary>
        /// Read-only to outside callers: the key is private and the setter internal. GetTimeAt and
        /// GetSliceAppearance use only its date part.
        /// </summary>
        private static readonly DependencyPropertyKey DisplayedDatePropertyKey = DependencyProperty.RegisterReadOnly("DisplayedDate", typeof(DateTime), typeof(HourViewPanel), new FrameworkPropertyMetadata(DateTime.MinValue));
        public static readonly DependencyProperty DisplayedDateProperty = DisplayedDatePropertyKey.DependencyProperty;
        public DateTime DisplayedDate
        {
            get { return (DateTime)GetValue(DisplayedDateProperty); }
            internal set { SetValue(DisplayedDatePropertyKey, value); }
        }

        public static readonly DependencyProperty DateSelectionStartProperty = DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        public static readonly DependencyProperty DateSelectionEndProperty = DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        #region TimeSlotDuration Property

        /// <summary>
        /// Added as an owner of the CalendarView property with Inherits, so the value flows down
        /// from an ancestor that sets it; changes also remeasure the parent because the slot count
        /// changes the panel height.
        /// </summary>
        public static readonly DependencyProperty TimeSlotDurationProperty = CalendarView.TimeSlotDurationProperty.AddOwner(typeof(HourViewPanel), new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnTimeSlotDurationChanged, OnCoerceTimeSlotDuration));

        /// <summary>
        /// Gets or sets the time-slot interval.
        /// </summary>
        /// <value>The time-slot interval in minutes.</value>
        /// <remarks><para>Time-slot duration determines the amount of time each single scheduler time-slot represents.</para>
        /// <para>
        /// Time-slot duration must be a multiple of <strong>5</strong> and a divisor of <strong>60</strong>.
        /// Possible values are: <strong>5</strong>, <strong>10</strong>, <strong>15</strong>, <strong>20</strong>, <strong>30</strong>, <strong>60</strong>.
        /// </para>
        /// <para>This setting can be controlled via <see cref="CalendarView.TimeSlotDuration"/> attached property. The default value for this property
        /// is <b>30</b>.</para>
        /// </remarks>
        public int TimeSlotDuration
        {
            get { return (int)GetValue(TimeSlotDurationProperty); }
            set { SetValue(TimeSlotDurationProperty, value); }
        }

        private static void OnTimeSlotDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((HourViewPanel)o).OnTimeSlotDurationChanged((int)e.OldValue, (int)e.NewValue);
        }

        /// <summary>
        /// Replaces the rectangle list with one sized for the new slot count, e.g. 15 minutes gives
        /// 60 / 15 * 24 = 96 entries; OnRender clears and refills it anyway.
        /// </summary>
        private void OnTimeSlotDurationChanged(int oldValue, int newValue)
        {
            int hourSlices = 60 / newValue;
            _HalfHourRectangles = new List<Rect>(hourSlices * 24);
        }

        private static object OnCoerceTimeSlotDuration(DependencyObject o, object value)
        {
            HourViewPanel instance = o as HourViewPanel;
            if (instance != null)
                return instance.OnCoerceTimeSlotDuration((int)value);

            return value;
        }

        protected virtual int OnCoerceTimeSlotDuration(int value)
        {
            return CalendarView.VerifyTimeSlotDuration(value);
        }

        #endregion

        /// <summary>
        /// Brush and pen pair for one slot; either part may be null, meaning no fill or the panel's
        /// default separator pen.
        /// </summary>
        private struct SliceDrawing
        {
            public Brush Brush;
            public Pen Pen;
            public SliceDrawing(Brush brush, Pen pen)
            {
                Brush = brush;
                Pen = pen;
            }
            /// <summary>
            /// Compares both fields by value against Empty, so a drawing is empty only when both
            /// the brush and the pen are null.
            /// </summary>
            public bool IsEmpty { get { return this.Equals(Empty); } }
            public static readonly SliceDrawing Empty = new SliceDrawing(null, null);
        }

        #endregion

        static HourViewPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HourViewPanel), new FrameworkPropertyMetadata(typeof(HourViewPanel)));
            SnapsToDevicePixelsProperty.OverrideMetadata(typeof(HourViewPanel), new FrameworkPropertyMetadata(true));
        }

        /// <summary>
        /// Swaps in a collection that registers AppointmentView children as logical children of
        /// this panel.
        /// </summary>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            return new HourViewPanelUIElementCollection(this, logicalParent);
        }

        /// <summary>
        /// Pattern of 1 unit dash then 3 units gap, scaled by the pen thickness, used for slot
        /// separators in the Office2013 style.
        /// </summary>
        private static DashStyle DotDotDashStyle = new DashStyle(new double[] { 1d, 3d }, 0d);

        #region Rendering

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);

            // Rebuilt from scratch every render so the rectangles always match the current size
            // and slot duration.
            _HalfHourRectangles.Clear();

            Rect drawtRect = new Rect(RenderSize);

            // Draw borders.
            if (BorderBrush != null)
            {
                Pen borderPen = new Pen(BorderBrush, 1d);
                Rect rb = drawtRect;
                // Half-pixel shift places the one unit border line on whole device pixels instead
                // of blurring across two.
                rb.Offset(0.5, 0);
                dc.DrawRectangle(null, borderPen, rb);
                // Shrinks the drawing area by the border width so slot rectangles sit inside the
                // border.
                drawtRect.Inflate(-1, -1);
            }

            // Returning here leaves _HalfHourRectangles empty, so GetTimeAt returns null until a
            // render with a non-empty area.
            if (drawtRect.IsEmpty)
                return;

            // Half-unit vertical offset keeps the one unit separator lines crisp.
            double y = drawtRect.Y + 0.5;
            double x = drawtRect.X;
            double h = HalfHourSliceHeight;

            Pen hourPen = null;
            if (HourBorderBrush != null)
            {
                hourPen = new Pen(HourBorderBrush, 1d);
                // Frozen pens cost less to render; the half-hour pen below gets its dash style
                // before freezing because a frozen pen can no longer change.
                if (hourPen.CanFreeze)
                    hourPen.Freeze();
            }

            Pen halfHourPen = null;
            if (HalfHourBorderBrush != null)
            {
                halfHourPen = new Pen(HalfHourBorderBrush, 1d);
                if (ScheduleColors.EffectiveStyle == eEffectiveScheduleStyle.Office2013)
                    halfHourPen.DashStyle = DotDotDashStyle;
                if (halfHourPen.CanFreeze)
                    halfHourPen.Freeze();
            }

            int timeSlotMinutes = TimeSlotDuration;
            // With 30 minute slots this is 1 extra slot after each hour row; with 60 it is 0, so
            // only hour rows are drawn.
            int timeSlots = 60 / timeSlotMinutes - 1; // Minus one since the first slot is always drawn.
            DaySlotAppearances viewCustomizations = GetViewDaySlotAppearances();

            for (int i = 0; i < 24; i++)
            {
                Rect hourRect = new Rect(x, y, drawtRect.Width, h);
                // Minute 0 asks for the appearance of the slot that starts on the hour.
                SliceDrawing appearance = GetSliceAppearance(i, 0, viewCustomizations);
                if (!appearance.IsEmpty && appearance.Brush != null)
                    dc.DrawRectangle(appearance.Brush, null, hourRect);
                // The first hour has no separator above it, which keeps the top edge to the border
                // alone.
                if (i > 0)
                {
                    if (hourPen != null || (!appearance.IsEmpty && appearance.Pen != null))
                    {
                        // A customization pen overrides the panel-wide hour pen for this one line.
                        dc.DrawLine(appearance.Pen ?? hourPen, hourRect.TopLeft, hourRect.TopRight);
                    }
                }
                _HalfHourRectangles.Add(hourRect);

                for (int j = 0; j < timeSlots; j++)
                {
                    y += h;
                    hourRect.Y = y;
                    // Minute of this slot, e.g. j = 1 with 15 minute slots gives 30.
                    appearance = GetSliceAppearance(i, (j + 1) * timeSlotMinutes, viewCustomizations);
                    if (!appearance.IsEmpty && appearance.Brush != null)
                        dc.DrawRectangle(appearance.Brush, null, hourRect);
                    if (halfHourPen != null || (!appearance.IsEmpty && appearance.Pen != null))
                    {
                        dc.DrawLine(appearance.Pen ?? halfHourPen, hourRect.TopLeft, hourRect.TopRight);
                    }
                    _HalfHourRectangles.Add(hourRect);
                }
                // Steps past the last slot of the hour so the next hour starts directly below it.
                y += h;
            }

            #region Check key

            // When DateHelper.KeyValidated is false, a fixed message is drawn centred over the
            // painted slots.
            if (!DateHelper.KeyValidated)
            {
                FormattedText formattedText = new FormattedText("License not found. See Customer Only web site for activation details.", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 9, Brushes.Maroon);
                dc.DrawText(formattedText, new Point((this.RenderSize.Width - formattedText.Width) / 2, (this.RenderSize.Height - formattedText.Height) / 2));
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Gets the date time at the specified point.
        /// </summary>
        /// <param name="p">The point.</param>
        /// <returns><see cref="DateTime"/> that has value if point client coordinates are inside this view.</returns>
        public DateTime? GetTimeAt(Point p)
        {
            return GetTimeAt(p.X, p.Y);
        }

        /// <summary>
        /// Gets the date time at the specified point.
        /// </summary>
        /// <param name="x">X client coordinate.</param>
        /// <param name="y">Y client coordinate.</param>
        /// <returns><see cref="DateTime"/> that has value if point client coordinates are inside this view.</returns>
        public DateTime? GetTimeAt(double x, double y)
        {
            // Walks the rectangles in order and adds one slot duration per miss; with 15 minute
            // slots a hit on the sixth rectangle (index 5) returns 01:15 of the displayed day.
            DateTime date = Model.DateTimeHelper.BeginningOfDay(DisplayedDate);
            int minutes = TimeSlotDuration;
            foreach (Rect r in _HalfHourRectangles)
            {
                if (r.Contains(x, y))
                    return date;
                date = date.AddMinutes(minutes);
            }
            // Null when the point falls outside every recorded slot, including before the first
            // render.
            return null;
        }

        /// <summary>
        /// Gets <see cref="AppointmentView"/> at the specified point of the view.
        /// </summary>
        /// <param name="clientPoint"></param>
        /// <returns>Returns <see cref="AppointmentView"/> instance or null if appointment bubble is not at the given point.</returns>
        public AppointmentView GetAppointmentViewAt(Point clientPoint)
        {
            return PanelHelpers.GetAppointmentViewAt(this, clientPoint);
        }

        /// <summary>
        /// Gets element at specified client point or null if there is no element.
        /// </summary>
        /// <param name="clientPoint"></param>
        /// <returns></returns>
        public UIElement GetElementAt(Point clientPoint)
        {
            return PanelHelpers.GetElementAt(this, clientPoint);
        }

        /// <summary>
        /// Returns background for the time slot based on work hours and selection.
        /// </summary>
        /// <param name="hour">Hour</param>
        /// <param name="minute">Minute</param>
        /// <param name="viewCustomizations">Calendar view customizations or null</param>
        /// <returns></returns>
        private SliceDrawing GetSliceAppearance(int hour, int minute, DaySlotAppearances viewCustomizations)
        {
            // Selection takes priority over every other appearance; the range includes its start
            // and excludes its end.
            if (DisplaySelection && DateSelectionStart != null && DateSelectionEnd != null)
            {
                // Builds the slot's full date and time from the displayed date so it can be
                // compared with the selection bounds.
                DateTime date = new DateTime(DisplayedDate.Year, DisplayedDate.Month, DisplayedDate.Day, hour, minute, 0);
                if (date >= DateSelectionStart && date < DateSelectionEnd)
                    return new SliceDrawing(SelectionBackground, null);
            }

            if (viewCustomizations != null)
            {
                // First lookup is by the exact date, the second pass below by day of week, so
                // date-specific settings win.
                ReadOnlyCollection<DaySlotAppearance> daySlotAppearances = viewCustomizations[DisplayedDate.Date];
                // Runs twice so a slot with no date-specific match falls back to the day-of-week
                // list before busy and work time are tried.
                for (int iData = 0; iData < 2; iData++) // Two iterations in case we need to fallback to day of week
                {
                    if (daySlotAppearances != null)
                    {
                        // Fixed date used only so times of day can be compared; the same date is
                        // used for the start and end bounds.
                        DateTime time = new DateTime(2010, 1, 1, hour, minute, 0);
                        foreach (DaySlotAppearance customization in daySlotAppearances)
                        {
                            DateTime startTime = new DateTime(2010, 1, 1, customization.StartTime.Hour, customization.StartTime.Minute, 0);
                            DateTime endTime = new DateTime(2010, 1, 1, customization.EndTime.Hour, customization.EndTime.Minute, 0);
                            // Start is included and end excluded, so 09:00 to 10:00 covers the
                            // 09:00 and 09:30 slots but not 10:00.
                            if (time >= startTime && time < endTime)
                                return new SliceDrawing(customization.Background, customization.Pen);
                        }
                    }
                    daySlotAppearances = viewCustomizations[DisplayedDate.DayOfWeek];
                }
            }

            // Busy shading applies only when at least one bound is not 00:00.
            if (!BusyTimeStart.IsEmpty || !BusyTimeEnd.IsEmpty)
            {
                // For busy time 12:00 to 13:00: 12:30 passes because 12 < 13; 13:00 fails since
                // both 0 < 0 and 13 < 13 are false.
                if (hour >= BusyTimeStart.Hour && hour <= BusyTimeEnd.Hour && minute >= BusyTimeStart.Minute && (minute < BusyTimeEnd.Minute || hour < BusyTimeEnd.Hour))
                    return new SliceDrawing(BusyTimeBackground, null);
            }

            // Hours as decimals make the comparison simple: 16:30 becomes 16.5.
            double hourDecimal = hour + minute / 60.0;
            double start = WorkTimeStart.Hour + WorkTimeStart.Minute / 60.0;
            double end = WorkTimeEnd.Hour + WorkTimeEnd.Minute / 60.0;

            // With the default 8:00 to 17:00, the 16:30 slot gets the work brush and the 17:00
            // slot does not.
            if (hourDecimal >= start && hourDecimal < end)
                return new SliceDrawing(WorkHoursBackground, null);

            return SliceDrawing.Empty;
        }

        /// <summary>
        /// Asks the parent week view for its slot customizations, or returns null when no parent
        /// view is set, in which case GetSliceAppearance skips customizations.
        /// </summary>
        private DaySlotAppearances GetViewDaySlotAppearances()
        {
            DaySlotAppearances appearances = new DaySlotAppearances();
            if (_ParentView != null)
                return _ParentView.GetViewDaySlotAppearances();

            return null;
        }

        #region Panel Controlling

        /// <summary>
        /// Columns from the last measure pass; ArrangeOverride reads them, so arrange follows the
        /// layout measure produced.
        /// </summary>
        private List<List<AppointmentSlot>> _Columns = new List<List<AppointmentSlot>>();

        protected override Size MeasureOverride(Size availableSize)
        {
            // Re-applies coercion so HalfHourSliceHeight follows the current ScheduleSettings
            // value before it is used for the height.
            CoerceValue(HalfHourSliceHeightProperty);

            int timeSlotMinutes = TimeSlotDuration;
            // Total slot count for the day, e.g. 30 minute slots give 24 * 2 = 48.
            int slots = 24 * (60 / timeSlotMinutes);
            // Unbounded, NaN or zero widths fall back to 200; otherwise 8 units plus horizontal
            // padding are reserved. The height is slot count times slice height, e.g. 48 * 23 =
            // 1104.
            Size slotSize = new Size(Math.Max(0, double.IsInfinity(availableSize.Width) || double.IsNaN(availableSize.Width) || availableSize.Width == 0 ? 200 : Math.Round(availableSize.Width - (8 + Padding.Left + Padding.Right))), HalfHourSliceHeight * slots);

            List<UIElement> list = new List<UIElement>(this.InternalChildren.Count);
            // First we need to sort all children elements so we can lay them out so they
            // do not overlap one another.
            foreach (UIElement element in this.InternalChildren)
                list.Add(element);
            // Sort list of children
            list.Sort(GetStartTimeComparer());

            // Now we will measure children.
            List<List<AppointmentSlot>> columns = new List<List<AppointmentSlot>>();
            // First-fit packing: each child goes into the leftmost column with no time overlap,
            // else a new column. Sorting by start time first keeps the number of columns low.
            for (int i = 0; i < list.Count; i++)
            {
                UIElement element = list[i];
                AppointmentSlot slot = new AppointmentSlot(element);
                AppointmentTime time2 = slot.Time;
                bool createNewColumn = true;
                foreach (List<AppointmentSlot> column in columns)
                {
                    if (TimelineHelpers.TimeOveralaps(column, time2) == false)
                    {
                        column.Add(slot);
                        createNewColumn = false;
                        break;
                    }
                }
                if (createNewColumn)
                {
                    List<AppointmentSlot> column = new List<AppointmentSlot>();
                    column.Add(slot);
                    columns.Add(column);
                }
            }

            // Measure comonents using design size for each column (each column will have the same size)
            int cols = columns.Count;

            for (int columnIndex = 0; columnIndex < cols; columnIndex++)
            {
                List<AppointmentSlot> column = columns[columnIndex];
                foreach (AppointmentSlot slot in column)
                {
                    // Counts the free columns to the right so the item can widen into space nobody
                    // else uses at that time.
                    slot.FreeColumnsCountAfter = FreeColumnsAfter(columns, slot, columnIndex + 1);
                    // Shared column width: with 300 available and 3 columns, (300 - 2 * 2) / 3 =
                    // 98.67, never below MinAppointmentWidth.
                    Size size = new Size(Math.Max(MinAppointmentWidth, (slotSize.Width - (cols - 1) * InterAppointmentSpacing) / cols), slotSize.Height);
                    if (slot.FreeColumnsCountAfter > 0)
                        size.Width += size.Width * slot.FreeColumnsCountAfter + InterAppointmentSpacing * slot.FreeColumnsCountAfter;
                    slot.Appointment.Measure(size);
                }
            }
            _Columns = columns;
            return slotSize;
        }
        
        /// <summary>
        /// Counts consecutive columns from columnIndex onward whose items do not overlap the slot's
        /// time, stopping at the first overlap; the result is capped at one less than the column
        /// count.
        /// </summary>
        private int FreeColumnsAfter(List<List<AppointmentSlot>> columns, AppointmentSlot slot, int columnIndex)
        {
            if (columnIndex >= columns.Count)
                return 0;
            int col = 0;
            for (int i = columnIndex; i < columns.Count; i++)
            {
                List<AppointmentSlot> column = columns[i];
                if (TimelineHelpers.TimeOveralaps(column, slot.Time))
                    break;
                col++;
            }
            return Math.Min(col, columns.Count - 1);
        }

        private StartTimeComparer _StartTimeComparer;

        /// <summary>
        /// Creates the comparer lazily and reuses it across measure passes.
        /// </summary>
        private IComparer<UIElement> GetStartTimeComparer()
        {
            if (_StartTimeComparer == null)
                _StartTimeComparer = new StartTimeComparer();

            return _StartTimeComparer;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Unlike measure, no fixed 8 units are subtracted here, only the padding.
            double availableWidth = Math.Max(0, finalSize.Width - (0 + Padding.Left + Padding.Right));
            // One unit past the left padding so appointments start inside the border.
            double x = Padding.Left + 1.0;

            int timeSlotMinutes = TimeSlotDuration;

            int columns = _Columns.Count;
            for (int columnIndex = 0; columnIndex < columns; columnIndex++)
            {
                List<AppointmentSlot> column = _Columns[columnIndex];
                for (int slotIndex = 0; slotIndex < column.Count; slotIndex++)
                {
                    AppointmentSlot slot = column[slotIndex];
                    AppointmentTime time = slot.Time;

                    Rect arranged = new Rect();
                    // Top edge from minutes after midnight: 09:30 with 30 minute slots and height
                    // 23 gives 570 / 30 * 23 = 437.
                    arranged.Y = Math.Round(time.StartTime.Subtract(time.StartTime.Date).TotalMinutes / timeSlotMinutes * HalfHourSliceHeight);
                    if (!(slot.Appointment is AppointmentView))
                    {
                        // All other appointments sizes are adjusted to the time period
                        double slotHeight = ScheduleSettings.TimeSlotSliceHeight;
                        TimeSpan duration = time.EndTime.Subtract(time.StartTime);
                        // Height from duration, at least one slot: 45 minutes with 30 minute slots
                        // and height 23 gives Math.Round(34.5) = 34, since Math.Round rounds
                        // halves to even.
                        double slotHeightInView = Math.Max(slotHeight, Math.Round(duration.TotalMinutes/timeSlotMinutes * slotHeight));
                        arranged.Height = slotHeightInView;
                    }
                    else
                        arranged.Height = slot.Appointment.DesiredSize.Height;
                    // Column width floored to whole units; free columns to the right widen it the
                    // same way as in measure.
                    arranged.Width = Math.Max(MinAppointmentWidth, Math.Floor((availableWidth - (columns - 1) * InterAppointmentSpacing) / columns));
                    if (slot.FreeColumnsCountAfter > 0)
                        arranged.Width += slot.FreeColumnsCountAfter * arranged.Width + slot.FreeColumnsCountAfter * InterAppointmentSpacing;
                    // Left edge is the column index times the floored column share plus one gap
                    // per preceding column.
                    arranged.X = x + columnIndex * (Math.Floor(availableWidth - (columns - 1)*InterAppointmentSpacing) / columns) + Math.Max(0, columnIndex) * InterAppointmentSpacing;
                    slot.Appointment.Arrange(arranged);
                }
            }

            // The base Panel implementation returns finalSize.
            return base.ArrangeOverride(finalSize);
        }

        #endregion

        #region Change Event Notifications

        private WeekCalendarView _ParentView;

        [Browsable(false)]
        public WeekCalendarView ParentView
        {
            get { return _ParentView; }
            internal set { _ParentView = value; }
        }

        #region Logical Tree Implementation
        /// <summary>
        /// Called by HourViewPanelUIElementCollection, because the base collection was created
        /// without a logical parent and does not add logical children itself.
        /// </summary>
        internal void SetLogicalParent(UIElement element)
        {
            AddLogicalChild(element);
        }
        internal void ClearLogicalParent(UIElement element)
        {
            RemoveLogicalChild(element);
        }

        /// <summary>
        /// Gets an enumerator for logical child elements of this element.
        /// </summary>
        protected override System.Collections.IEnumerator LogicalChildren
        {
            get
            {
                // Returns only AppointmentView children, matching what the collection registered
                // through SetLogicalParent.
                ArrayList list = new ArrayList();
                IEnumerator en = base.LogicalChildren;
                en.Reset();
                while (en.MoveNext())
                {
                    if (en.Current is AppointmentView)
                    {
                        list.Add(en.Current);
                    }
                }
                return list.GetEnumerator();
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Hour and minute pair; 00:00 counts as empty, so midnight cannot be used as a busy-time bound
    /// on its own.
    /// </summary>
    public struct WorkHour
    {
        public int Hour;
        public int Minute;
        public WorkHour(int hour, int minute)
        {
            Hour = hour;
            Minute = minute;
        }
        public bool IsEmpty { get { return Hour == 0 && Minute == 0; } }
        public static bool operator !=(WorkHour workHour1, WorkHour workHour2)
        {
            return (workHour1.Hour != workHour2.Hour || workHour1.Minute != workHour2.Minute);
        }
        public static bool operator ==(WorkHour workHour1, WorkHour workHour2)
        {
            return (workHour1.Hour == workHour2.Hour && workHour1.Minute == workHour2.Minute);
        }
        public override bool Equals(object obj)
        {
            if (obj is WorkHour && ((WorkHour)obj).Hour == this.Hour && ((WorkHour)obj).Minute == this.Minute)
                return true;
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // XOR of both fields, e.g. 8:00 hashes to 8; equal values always hash alike.
            return this.Hour ^ this.Minute;
        }
    }

    public class HourViewPanelUIElementCollection : UIElementCollection
    {
        #region Private variables

        private HourViewPanel _LogicalParent;
        #endregion

        /// <summary>
        /// Passing null as the logical parent keeps the base from adding logical children; this
        /// class does that itself, only for AppointmentView.
        /// </summary>
        public HourViewPanelUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            : base(visualParent, null)
        {
            _LogicalParent = logicalParent as HourViewPanel;
        }

        /// <summary>
        /// Registers the logical child before it is added to the visual collection.
        /// </summary>
        public override int Add(UIElement element)
        {
            if (_LogicalParent != null)
            {
                if (element is AppointmentView)
                    _LogicalParent.SetLogicalParent(element);
            }
            return base.Add(element);
        }

        /// <summary>
        /// Removes the visual child first, then drops the logical link for an AppointmentView.
        /// </summary>
        public override void Remove(UIElement element)
        {
            base.Remove(element);
            if (_LogicalParent != null)
            {
                if (element is AppointmentView)
                    _LogicalParent.ClearLogicalParent(element);
            }
        }
    }
}
