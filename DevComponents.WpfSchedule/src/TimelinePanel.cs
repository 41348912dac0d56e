/*
 * Lays out appointment elements along a horizontal time axis that starts at ViewStartDate, where
 * each period of PeriodDurationMinutes is PeriodWidth pixels wide. MeasureOverride drops children
 * lying wholly outside the visible window into _OutOfView, sorts the rest, and builds the slot
 * list with TimelineHelpers. It stores that list in _Slots, and ArrangeOverride reads it back, so
 * arrange depends on a prior measure. OnRender paints per-period backgrounds and ruler lines and
 * records each period's rectangle, and GetTimeAt hit-tests against those rectangles.
 * ActualViewEndDate is a read-only value that is coerced again whenever the start date, period
 * duration, period width or render size changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    [DesignTimeVisible(false)]
    public class TimelinePanel : Panel
    {
        #region Static Constructor

        static TimelinePanel()
        {
            // Defaults SnapsToDevicePixels to true so ruler lines and appointment edges land on
            // whole device pixels.
            SnapsToDevicePixelsProperty.OverrideMetadata(typeof(TimelinePanel), new FrameworkPropertyMetadata(true));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelinePanel), new FrameworkPropertyMetadata(typeof(TimelinePanel)));
        }

        #endregion

        #region Internal Fields

        /// <summary>
        /// Width that MeasureOverride assumes when the available width is infinite, NaN or zero, as
        /// happens when the panel sits in a horizontally scrolling host.
        /// </summary>
        internal static int DefaultTimelinePanelWidth = 800;

        #endregion

        #region Private Fields

        /// <summary>
        /// Children whose time range misses the measured window; rebuilt on every measure and
        /// arranged off-screen in ArrangeOverride.
        /// </summary>
        private List<UIElement> _OutOfView = new List<UIElement>();
        /// <summary>
        /// One rectangle per grid period from the last OnRender, in time order; GetTimeAt maps
        /// index i to ViewStartDate plus i periods. It stays empty when RenderGrid is false or
        /// RulerBrush is null.
        /// </summary>
        private List<Rect> _SlotRectangles = new List<Rect>();

        /// <summary>
        /// Slot layout produced by the last MeasureOverride and consumed by ArrangeOverride; it is
        /// null until the first measure.
        /// </summary>
        private List<AppointmentSlot> _Slots;
        /// <summary>
        /// Created on first use by GetStartTimeComparer and reused by every later measure.
        /// </summary>
        private StartTimeComparer _StartTimeComparer;

        /// <summary>
        /// Working hours per day of week, read by GetSlotBrush; it is exposed mutable through
        /// WorkDays, and nothing in this class invalidates rendering when it is edited.
        /// </summary>
        private Dictionary<DayOfWeek, WorkDay> _WorkDays = new Dictionary<DayOfWeek, WorkDay>(7);

        #endregion

        #region Dependency Properties


        public Brush SelectionBackground
        {
            get { return (Brush)GetValue(SelectionBackgroundProperty); }
            set { SetValue(SelectionBackgroundProperty, value); }
        }

        public static readonly DependencyProperty SelectionBackgroundProperty = DependencyProperty.Register(
                "SelectionBackground", typeof(Brush), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        public static readonly DependencyProperty DateSelectionStartProperty = DependencyProperty.Register(
                "DateSelectionStart", typeof(DateTime?), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));



        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        public static readonly DependencyProperty DateSelectionEndProperty = DependencyProperty.Register(
                "DateSelectionEnd", typeof(DateTime?), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            set { SetValue(DisplaySelectionProperty, value); }
        }

        public static readonly DependencyProperty DisplaySelectionProperty = DependencyProperty.Register(
                "DisplaySelection", typeof(bool), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));


        public Brush WorkHoursBackground
        {
            get { return (Brush)GetValue(WorkHoursBackgroundProperty); }
            set { SetValue(WorkHoursBackgroundProperty, value); }
        }

        public static readonly DependencyProperty WorkHoursBackgroundProperty = DependencyProperty.Register(
                "WorkHoursBackground", typeof(Brush), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));



        public Brush RulerBrush
        {
            get { return (Brush)GetValue(RulerBrushProperty); }
            set { SetValue(RulerBrushProperty, value); }
        }

        public static readonly DependencyProperty RulerBrushProperty = DependencyProperty.Register(
                "RulerBrush", typeof(Brush), typeof(TimelinePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));



        public bool RenderGrid
        {
            get { return (bool)GetValue(RenderGridProperty); }
            set { SetValue(RenderGridProperty, value); }
        }

        public static readonly DependencyProperty RenderGridProperty =
                        DependencyProperty.Register("RenderGrid", typeof(bool), typeof(TimelinePanel),
                        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));


        /// <summary>
        /// Its value always comes from coercion, which ignores the incoming value, so anything
        /// passed to the internal setter is replaced by the computed end date.
        /// </summary>
        public DateTime ActualViewEndDate
        {
            get { return (DateTime)GetValue(ActualViewEndDateProperty); }
            internal set { this.SetValue(ActualViewEndDatePropertyKey, value); }
        }

        private static readonly DependencyPropertyKey ActualViewEndDatePropertyKey = DependencyProperty.RegisterReadOnly("ActualViewEndDate", typeof(DateTime), typeof(TimelinePanel),
                        new UIPropertyMetadata(DateTime.MinValue, null, OnCoerceActualViewEndDate));

        public static readonly DependencyProperty ActualViewEndDateProperty = ActualViewEndDatePropertyKey.DependencyProperty;

        private static object OnCoerceActualViewEndDate(DependencyObject o, object value)
        {
            TimelinePanel item = o as TimelinePanel;
            if (item != null)
                return item.OnCoerceActualViewEndDate((DateTime)value);
            else
                return value;
        }

        protected virtual DateTime OnCoerceActualViewEndDate(DateTime value)
        {
            // P = w / a   * t
            DateTime viewStart = this.ViewStartDate;
            // Minutes shown = width / PeriodWidth * PeriodDurationMinutes; for example 960 px at
            // 48 px and 30 minutes gives 20 periods, or 600 minutes, so the end is the start plus
            // 10 hours. Before the first layout RenderSize.Width is 0 and the end equals the
            // start.
            return viewStart.AddMinutes(this.RenderSize.Width / this.PeriodWidth * this.PeriodDurationMinutes);
        }

        public DateTime ViewStartDate
        {
            get { return (DateTime)GetValue(ViewStartDateProperty); }
            set { SetValue(ViewStartDateProperty, value); }
        }

        public static readonly DependencyProperty ViewStartDateProperty =
                                DependencyProperty.Register("ViewStartDate", typeof(DateTime), typeof(TimelinePanel),
                                new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, OnViewStartDateChanged));

        private static void OnViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelinePanel panel = o as TimelinePanel;
            if (panel != null)
            {
                panel.OnViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        protected virtual void OnViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Recomputes the end date from the new start.
            this.CoerceValue(TimelinePanel.ActualViewEndDateProperty);
        }

        public int PeriodDurationMinutes
        {
            get { return (int)GetValue(PeriodDurationMinutesProperty); }
            set { SetValue(PeriodDurationMinutesProperty, value); }
        }

        public static readonly DependencyProperty PeriodDurationMinutesProperty =
        DependencyProperty.Register("PeriodDurationMinutes", typeof(int), typeof(TimelinePanel),
        new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
            OnPeriodDurationMinutesChanged, OnCoercePeriodDurationMinutes));

        private static object OnCoercePeriodDurationMinutes(DependencyObject o, object value)
        {
            TimelinePanel item = o as TimelinePanel;
            if (item != null)
                return item.OnCoercePeriodDurationMinutes((int)value);
            else
                return value;
        }

        private static void OnPeriodDurationMinutesChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelinePanel panel = o as TimelinePanel;
            if (panel != null)
            {
                panel.OnPeriodDurationMinutesChanged((int)e.OldValue, (int)e.NewValue);
            }
        }

        protected virtual int OnCoercePeriodDurationMinutes(int value)
        {
            // Non-positive durations fall back to 30 minutes so the divisions by the duration in
            // measure and arrange never divide by zero.
            if (value <= 0)
                value = 30;

            return value;
        }

        protected virtual void OnPeriodDurationMinutesChanged(int oldValue, int newValue)
        {
            this.CoerceValue(TimelinePanel.ActualViewEndDateProperty);
        }


        public double PeriodWidth
        {
            get { return (double)GetValue(PeriodWidthProperty); }
            set { SetValue(PeriodWidthProperty, value); }
        }

        public static readonly DependencyProperty PeriodWidthProperty = DependencyProperty.Register(
                                "PeriodWidth", typeof(double), typeof(TimelinePanel),
                                new FrameworkPropertyMetadata(48.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                                    OnPeriodWidthChanged, OnCoercePeriodWidth));

        private static object OnCoercePeriodWidth(DependencyObject o, object value)
        {
            TimelinePanel item = o as TimelinePanel;
            if (item != null)
                return item.OnCoercePeriodWidth((double)value);
            else
                return value;
        }

        private static void OnPeriodWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelinePanel panel = o as TimelinePanel;
            if (panel != null)
            {
                panel.OnPeriodWidthChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        protected virtual double OnCoercePeriodWidth(double value)
        {
            // Non-positive widths fall back to 36 (not the registered default of 48), which keeps
            // the width / PeriodWidth slot counts finite.
            if (value <= 0)
                value = 36;

            return value;
        }

        protected virtual void OnPeriodWidthChanged(double oldValue, double newValue)
        {
            this.CoerceValue(TimelinePanel.ActualViewEndDateProperty);
        }

        #endregion

        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            // Supplies a collection that also registers AppointmentView children as logical
            // children of this panel.
            return new TimelinePanelUIElementCollection(this, logicalParent);
        }

        #region Measure and Arrange

        protected override Size MeasureOverride(Size availableSize)
        {
            int periodDurationMin = this.PeriodDurationMinutes;
            double periodWidth = this.PeriodWidth;

            // Uses 800 when the width is unbounded, NaN or zero, otherwise the rounded width. The
            // height passes through unchanged, so the panel asks for the whole available width.
            Size constraint = new Size(Math.Max(0, ((double.IsInfinity(availableSize.Width) || double.IsNaN(availableSize.Width) || availableSize.Width == 0) ? DefaultTimelinePanelWidth : Math.Round(availableSize.Width))), availableSize.Height);
            // Rounds up so a partly visible last period is included; 1000 / 48 = 20.83 gives 21
            // periods, a 630-minute window at 30 minutes, which reaches past the right edge.
            int slotCount = (int)Math.Ceiling(constraint.Width / periodWidth);

            _OutOfView.Clear();
            
            // Displayed period
            DateTime periodStart = this.ViewStartDate;
            DateTime periodEnd = periodStart.AddMinutes(slotCount * periodDurationMin);

            List<UIElement> sortedAppointments = new List<UIElement>(this.InternalChildren.Count);
            foreach (UIElement element in this.InternalChildren)
            {
                AppointmentTime time = new AppointmentTime(element);
                AppointmentView view = element as AppointmentView;

                // The comparisons are strict, so an element that ends exactly at the window start
                // or begins exactly at its end still counts as visible.
                if (time.EndTime < periodStart || time.StartTime > periodEnd)
                {
                    // Interval is not in visible area
                    _OutOfView.Add(element);
                    continue;
                }

                if (view != null)
                {
                    // Tells the view whether its start and end lie inside the window or are
                    // clipped by it.
                    view.StartTimeInView = time.StartTime >= periodStart;
                    view.EndTimeInView = time.EndTime <= periodEnd;
                }

                sortedAppointments.Add(element);
            }

            // Sorts the visible elements with the cached comparer before slotting, so slot
            // assignment sees them in that order.
            sortedAppointments.Sort(GetStartTimeComparer());
            
            List<AppointmentSlot> slots = new List<AppointmentSlot>(sortedAppointments.Count);
            List<AppointmentSlot> spanningSlots = new List<AppointmentSlot>(sortedAppointments.Count);

            foreach (UIElement element in sortedAppointments)
            {
                AppointmentTime time=new AppointmentTime(element);
                AppointmentSlot slot = new AppointmentSlot(element);
                // Elements that TimeOveralaps reports as colliding with slots already placed are
                // set aside in spanningSlots; the rest become first-level slots.
                if (TimelineHelpers.TimeOveralaps(slots, time))
                {
                    spanningSlots.Add(slot);
                }
                else
                {
                    slots.Add(slot);
                }
            }

            // Probably not most efficient method if large number of slots are involved
            for (int i = spanningSlots.Count - 1; i >= 0; i--)
            {
                // Places each colliding slot into the list, working from the last collected to the
                // first; the resulting order is what ArrangeOverride iterates.
                TimelineHelpers.SlotAppointmentIn(slots, spanningSlots[i]);
            }
        
            double maxHeight = 0;

            foreach (AppointmentSlot slot in slots)
            {
                DateTime start = slot.Time.StartTime;
                DateTime end = slot.Time.EndTime;

                if (start < periodStart)
                {
                    start = periodStart;
                }
                if (end > periodEnd)
                {
                    end = periodEnd;
                }
                
                double duration = end.Subtract(start).TotalMinutes;

                // The width covers only the part inside the window; 09:00 to 10:30 with 30-minute
                // periods at 48 px measures as 3 * 48 = 144 px.
                double width = (((double)duration / (double)periodDurationMin) * periodWidth);
                
                UIElement appointment = slot.Appointment;

                appointment.Measure(new Size(width, constraint.Height));

                // Estimates the total height as the tallest appointment height multiplied by its
                // slot's ColumnCount.
                if (appointment.DesiredSize.Height * slot.ColumnCount > maxHeight)
                {
                    maxHeight = appointment.DesiredSize.Height * slot.ColumnCount;
                }
                
            }

            // The appointments set the desired height only when the height is unconstrained;
            // otherwise the panel takes the full available height.
            if (double.IsInfinity(constraint.Height) || double.IsNaN(constraint.Height) || constraint.Height == 0)
            {
                constraint.Height = maxHeight;
            }
           
            // Keeps the slots for ArrangeOverride.
            _Slots = slots;
            return constraint;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double height = Math.Max(0, finalSize.Height);

            double columnHeight = 0;
            int periodDurationMin = this.PeriodDurationMinutes;
            double periodWidth = this.PeriodWidth;

            DateTime periodStart = this.ViewStartDate;
            // Recomputes the window from finalSize.Width without the rounding and 800 fallback
            // used in measure, so the two windows can differ slightly.
            int slotCount = (int)Math.Ceiling(finalSize.Width / periodWidth);
            DateTime periodEnd = periodStart.AddMinutes(slotCount * periodDurationMin);

            for (int i = 0; i < _Slots.Count; i++)
            {
                AppointmentSlot slot = _Slots[i];
                DateTime start = slot.Time.StartTime;
                DateTime end = slot.Time.EndTime;

                if (start < periodStart)
                {
                    start = periodStart;
                }

                if (end > periodEnd)
                {
                    end = periodEnd;
                }

                TimeSpan duration = end.Subtract(start);
                double minutes=duration.TotalMinutes;

                // Starts from the measured size at X = 0, Y = 0; X, Width and Y are overwritten
                // below.
                Rect rect = new Rect(slot.Appointment.DesiredSize);

                // Offset = minutes from the window start / duration * PeriodWidth, rounded; 10:15
                // with a 09:00 start, 30 minutes and 48 px gives 75 / 30 * 48 = 120.
                rect.X = Math.Round(start.Subtract(periodStart).TotalMinutes / periodDurationMin * periodWidth);
                // Keeps at least 1 px so a zero-length or fully clipped appointment stays
                // arrangeable.
                rect.Width = Math.Max(1, (minutes / periodDurationMin) * periodWidth);

                // A slot in a later column (Column above 1) that shares its time with others is
                // pushed down by the rendered height of every earlier slot overlapping its time or
                // any of that slot's SharedTimes.
                if ((i > 0) && slot.Column > 1 && slot.ColumnCount > 1)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        AppointmentSlot prevSlot = _Slots[j];
                        if (prevSlot.Time.Overlaps(slot.Time) || (prevSlot.SharedTimes.Count > 0 && slot.Time.Overlaps(prevSlot.SharedTimes)))
                        {
                            rect.Y += prevSlot.Appointment.RenderSize.Height;
                        }
                    }
                }
                else
                {
                    // Stacks by column index using the slot's own measured height; columnHeight is
                    // never changed, so this is (Column - 1) * ceil(height).
                    rect.Y = columnHeight + (slot.Column - 1) * Math.Ceiling(rect.Height);
                }

                if (rect.Right > finalSize.Width)
                {
                    // Trims the overhang past the right edge but never below 4 px; a 200 px rect
                    // ending at 1010 in a 960 px panel becomes 150 px.
                    rect.Width = Math.Max(4, rect.Width - (rect.Right - finalSize.Width));
                }

                slot.Appointment.Arrange(rect);
            }

            // Children outside the window still get an arrange pass, but at a position far
            // off-screen.
            Rect outOfView = new Rect(-1000, -1000, 24, 12);
            foreach (UIElement appointment in _OutOfView)
            {
                appointment.Arrange(outOfView);
            }

            // The base implementation returns finalSize unchanged.
            return base.ArrangeOverride(finalSize);
        }

        #endregion

        #region Overrides

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Cleared on every render, so GetTimeAt sees no periods after a render that skips the
            // grid.
            _SlotRectangles.Clear();
            if (this.RenderGrid && this.RulerBrush != null)
            {
                Size renderSize = this.RenderSize;
                Brush brush = this.RulerBrush;
                int periodDurationMin = this.PeriodDurationMinutes;
                double periodWidth = this.PeriodWidth;

                int slotCount = (int)Math.Ceiling(renderSize.Width / periodWidth);
                Pen pen = new Pen(brush, 1);
                double x = 0, y = 0;
                // right holds the render height, so each period rectangle and ruler line spans the
                // full height.
                double left = x, right = renderSize.Height;

                GuidelineSet set = new GuidelineSet();
                for (int i = 0; i < (slotCount); i++)
                {
                    // Guidelines half a pixel in snap each 1 px ruler line onto one device pixel
                    // column instead of blurring across two.
                    set.GuidelinesX.Add(i * periodWidth + 0.5);
                }
                dc.PushGuidelineSet(set);
                

                DateTime renderTime = this.ViewStartDate;
                for (int i = 0; i < slotCount; i++)
                {
                    Brush brush1 = GetSlotBrush(renderTime);
                    Rect rect = new Rect(x, y, periodWidth, right);
                    _SlotRectangles.Add(rect);
                    if (brush1 != null)
                    {
                        dc.DrawRectangle(brush1, null, rect);
                    }

                    // Skips the line at x = 0 so no ruler is drawn on the left edge.
                    if (i > 0)
                    {
                        dc.DrawLine(pen, new Point(x, y), new Point(x, right));
                    }

                    x += periodWidth;
                    renderTime = renderTime.AddMinutes(periodDurationMin);
                }
                // Pops the guideline set pushed above.
                dc.Pop();
            }
        }

        /// <summary>
        /// Picks a period's fill: the selection brush first, then the work-hours brush, otherwise
        /// null, meaning no fill.
        /// </summary>
        private Brush GetSlotBrush(DateTime currentDate)
        {
            int periodDurationMinutes = this.PeriodDurationMinutes;
            DateTime endDate = currentDate.AddMinutes(periodDurationMinutes);
            // The period must lie wholly inside the selection; a null DateSelectionEnd makes the
            // lifted comparison false, so nothing is selected.
            if (this.DisplaySelection && DateSelectionStart != null && currentDate >= DateSelectionStart && endDate <= DateSelectionEnd)
            {
                return this.SelectionBackground;
            }

            // Work hours are shaded only for periods shorter than a day (1440 minutes).
            if (periodDurationMinutes < 1440)
            {
                WorkDay workDay = null;
                DayOfWeek day = currentDate.DayOfWeek;
                if (_WorkDays.TryGetValue(day, out workDay))
                {
                    // Builds that date's work start and end to the minute; a period qualifies only
                    // if it fits inside them, so with 08:00 to 17:00 the 16:30 to 17:00 period is
                    // shaded but one ending at 17:15 is not.
                    DateTime wsd = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, workDay.WorkStartTime.Hour, workDay.WorkStartTime.Minute, 0);
                    DateTime wed = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, workDay.WorkEndTime.Hour, workDay.WorkEndTime.Minute, 0);
                    if (currentDate >= wsd && endDate <= wed)
                    {
                        return this.WorkHoursBackground;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Public Methods

        public DateTime? GetTimeAt(Point p)
        {
            return GetTimeAt(p.X, p.Y);
        }

        /// <summary>
        /// Returns the start of the rendered period containing the point; with 48 px and 30
        /// minutes, x = 100 hits index 2 and gives start + 60 minutes. Rect.Contains includes
        /// edges, so a shared boundary resolves to the earlier period; null when nothing matches or
        /// no grid was drawn.
        /// </summary>
        public DateTime? GetTimeAt(double x, double y)
        {
            DateTime current = this.ViewStartDate;

            int periodDurationMin = this.PeriodDurationMinutes;

            for (int i = 0; i < _SlotRectangles.Count; i++)
            {
                if (_SlotRectangles[i].Contains(x, y))
                {
                    return current.AddMinutes(i * periodDurationMin);
                }
            }

            return null;
        }

        #region Event Overrides

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Recomputes the end date for the new width before the base handler runs.
            this.CoerceValue(TimelinePanel.ActualViewEndDateProperty);
            base.OnRenderSizeChanged(sizeInfo);
        }

        #endregion

        private IComparer<UIElement> GetStartTimeComparer()
        {
            if (_StartTimeComparer == null)
            {
                _StartTimeComparer = new StartTimeComparer();
            }

            return _StartTimeComparer;
        }

        #endregion
        
        public Dictionary<DayOfWeek, WorkDay> WorkDays{
            get { return _WorkDays; }
        }

        #region Logical Children
        
        /// <summary>
        /// Called by TimelinePanelUIElementCollection when an AppointmentView is added, to keep the
        /// logical tree in step.
        /// </summary>
        internal void SetLogicalParent(UIElement element)
        {
            this.AddLogicalChild(element);
        }

        internal void ClearLogicalParent(UIElement element)
        {
            this.RemoveLogicalChild(element);
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                // Reports only AppointmentView children as logical children and filters out any
                // other logical child from the base enumeration.
                ArrayList vc = new ArrayList();
                IEnumerator baseEnum = base.LogicalChildren;
                baseEnum.Reset();
                while (baseEnum.MoveNext())
                {
                    if (baseEnum.Current is AppointmentView)
                    {
                        vc.Add(baseEnum.Current);
                    }
                }

                return vc.GetEnumerator();
            }
        }

        #endregion

    }
}
