using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents a vertical time ruler.
    /// </summary>
    [DesignTimeVisible(false)]
    public class TimeRuler : Control
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="CurrentTimeMarkerVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentTimeMarkerVisibilityProperty =
            DependencyProperty.Register("CurrentTimeMarkerVisibility", typeof(Visibility), typeof(TimeRuler),
                new FrameworkPropertyMetadata(Visibility.Collapsed, OnCurrentTimeMarkerVisibilityChanged));

        /// <summary>
        /// Identifies the <see cref="TimeSlotDuration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimeSlotDurationProperty =
            CalendarView.TimeSlotDurationProperty.AddOwner(typeof(TimeRuler), new FrameworkPropertyMetadata(30,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange |
                FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnTimeSlotDurationChanged,
                OnCoerceTimeSlotDuration));

        /// <summary>
        /// Identifies the <see cref="CornerRadius"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TimeRuler),
                new FrameworkPropertyMetadata(new CornerRadius()));

        /// <summary>
        /// Identifies the <see cref="HourHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HourHeightProperty =
            DependencyProperty.Register("HourHeight", typeof(double), typeof(TimeRuler),
                new FrameworkPropertyMetadata(46.0));

        /// <summary>
        /// Identifies the <see cref="RulerItems"/> dependency property key.
        /// </summary>
        private static readonly DependencyPropertyKey RulerItemsPropertyKey =
            DependencyProperty.RegisterReadOnly("RulerItems", typeof(ObservableCollection<TimeRulerHour>), typeof(TimeRuler),
                new FrameworkPropertyMetadata(new ObservableCollection<TimeRulerHour>()));

        /// <summary>
        /// Identifies the <see cref="RulerItems"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RulerItemsProperty = RulerItemsPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="Is24HourFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty Is24HourFormatProperty =
            CalendarView.Is24HourFormatProperty.AddOwner(typeof(TimeRuler),
                new FrameworkPropertyMetadata(true,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange |
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnIs24HourFormatChanged));
        #endregion

        #region Constructor

        static TimeRuler()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRuler), new FrameworkPropertyMetadata(typeof(TimeRuler)));
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="TimeRuler"/> class.
        /// </summary>
        public TimeRuler()
        {
            // Sets HourHeight from the default slot duration before the hour items bind to it.
            UpdateHourHeight();

            ObservableCollection<TimeRulerHour> rulerItems = new ObservableCollection<TimeRulerHour>();
            // One item per hour of the day; each item's Height follows HourHeight through a
            // one-way binding.
            for (int i = 0; i < 24; i++)
            {
                TimeRulerHour item = new TimeRulerHour { AbsoluteHour = i, IsFirstHour = i == 0 };
                Binding binding = new Binding("HourHeight") { Source = this, Mode = BindingMode.OneWay };
                item.SetBinding(HeightProperty, binding);
                rulerItems.Add(item);

                // Items are added as logical children so they inherit properties and resources
                // from the ruler, matching the LogicalChildren override.
                AddLogicalChild(item);
            }

            RulerItems = rulerItems;
        }
        #endregion

        #region Logical children

        /// <summary>
        /// Gets an enumerator for logicals children.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            // The logical children are exactly the hour items in RulerItems.
            get { return RulerItems.GetEnumerator(); }
        }
        #endregion

        #region Dependency Property Callbacks

        private static void OnCurrentTimeMarkerVisibilityChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeRuler timeRuler = o as TimeRuler;
            if (timeRuler != null)
                timeRuler.OnCurrentTimeMarkerVisibilityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
        }

        /// <summary>
        /// Called when the <see cref="CurrentTimeMarkerVisibility"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCurrentTimeMarkerVisibilityChanged(Visibility oldValue, Visibility newValue)
        {
            // The marker is moved only when it becomes visible; while it is collapsed its position
            // is left unchanged.
            if (newValue == Visibility.Visible)
                UpdateCurrentTimeMarker();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current time marker is visible. This is a dependency property.
        /// </summary>
        public Visibility CurrentTimeMarkerVisibility
        {
            get { return (Visibility)GetValue(CurrentTimeMarkerVisibilityProperty); }
            set { SetValue(CurrentTimeMarkerVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of minutes that each time slot represents. This is a dependency property.
        /// </summary>
        public int TimeSlotDuration
        {
            get { return (int)GetValue(TimeSlotDurationProperty); }
            set { SetValue(TimeSlotDurationProperty, value); }
        }

        private static void OnTimeSlotDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((TimeRuler)o).OnTimeSlotDurationChanged((int)e.OldValue, (int)e.NewValue);
        }

        private void OnTimeSlotDurationChanged(int oldValue, int newValue)
        {
            UpdateHourHeight();
        }

        /// <summary>
        /// Updates the height of the hour.
        /// </summary>
        public void UpdateHourHeight()
        {
            // Integer division: a 30-minute slot gives 2 slots per hour, so HourHeight is twice
            // TimeSlotSliceHeight. A duration that does not divide 60 evenly rounds the slot count
            // down, and one over 60 gives zero. This relies on the coerced value never being zero.
            int slotsPerHour = 60 / TimeSlotDuration;
            HourHeight = slotsPerHour * ScheduleSettings.TimeSlotSliceHeight;
        }

        private static object OnCoerceTimeSlotDuration(DependencyObject o, object value)
        {
            TimeRuler timeRuler = o as TimeRuler;
            if (timeRuler != null)
                return timeRuler.OnCoerceTimeSlotDuration((int)value);

            return value;
        }

        /// <summary>
        /// Operates like a value coersion function on the <see cref="TimeSlotDuration"/> dependency property on this <see cref="TimeRuler"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected virtual int OnCoerceTimeSlotDuration(int value)
        {
            // Coercion runs before the change callback, so UpdateHourHeight only ever sees a value
            // that VerifyTimeSlotDuration has accepted.
            return CalendarView.VerifyTimeSlotDuration(value);
        }

        /// <summary>
        /// Gets or sets the corners of the <see cref="TimeRuler"/> when drawing the background. This is a dependency property.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the hour height. This is a dependency property.
        /// </summary>
        public double HourHeight
        {
            get { return (double)GetValue(HourHeightProperty); }
            set { SetValue(HourHeightProperty, value); }
        }

        /// <summary>
        /// Gets the ruler items. This is a dependency property.
        /// </summary>
        public ObservableCollection<TimeRulerHour> RulerItems
        {
            get { return (ObservableCollection<TimeRulerHour>)GetValue(RulerItemsProperty); }
            internal set { SetValue(RulerItemsPropertyKey, value); }
        }

        private static void OnIs24HourFormatChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeRuler timeRuler = o as TimeRuler;
            if (timeRuler != null)
                timeRuler.OnIs24HourFormatChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when the <see cref="Is24HourFormat"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnIs24HourFormatChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether time rulers are showed in 24 hour format. This is a dependency property.
        /// </summary>
        public bool Is24HourFormat
        {
            get { return (bool)GetValue(Is24HourFormatProperty); }
            set { SetValue(Is24HourFormatProperty, value); }
        }
        #endregion

        private FrameworkElement _CurrentTimeMarker;

        #region Base class overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            _CurrentTimeMarker = GetTemplateChild("PART_CurrentTime") as FrameworkElement;
            // The template part may be missing; UpdateCurrentTimeMarker returns early when it is.
            UpdateCurrentTimeMarker();

            base.OnApplyTemplate();
        }

        internal void UpdateCurrentTimeMarker()
        {
            FrameworkElement marker = _CurrentTimeMarker;
            if (marker == null)
                return;

            DateTime now = GetCurrentTime();
            foreach (TimeRulerHour item in RulerItems)
            {
                if (item.AbsoluteHour == now.Hour)
                {
                    Rect itemBounds = LayoutInformation.GetLayoutSlot(item);
                    // The offset is the item's layout top plus the elapsed fraction of the hour;
                    // with a 46-pixel hour, 15 minutes past adds 11.5. The negative side margins
                    // let the marker reach past the ruler's edges.
                    marker.Margin = new Thickness(-4, itemBounds.Y + now.Minute / 60.0 * itemBounds.Height, -4, 0);
                    break;
                }
            }
        }

        /// <summary>
        /// Override of <see cref="FrameworkElement.OnRenderSizeChanged"/>.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Layout slots change on resize, so the marker is placed again.
            UpdateCurrentTimeMarker();

            base.OnRenderSizeChanged(sizeInfo);
        }

        DateTime GetCurrentTime()
        {
            CalendarView owner = GetCalendarView();
            // Without an enclosing CalendarView, the local system time is used.
            if (owner == null)
                return DateTime.Now;

            return owner.GetCurrentTime();
        }

        // Retrieve the containing CalendarView
        CalendarView GetCalendarView()
        {
            FrameworkElement view = VisualTreeHelper.GetParent(this) as FrameworkElement;
            while (view != null)
            {
                if (view is CalendarView)
                    return (CalendarView)view;

                view = VisualTreeHelper.GetParent(view) as FrameworkElement;
            }

            return null;
        }
        #endregion

        #region Scrolling logic

        double _VerticalScrollOffset;

        /// <summary>
        /// Gets or sets the current vertical scroll position.
        /// </summary>
        public double VerticalScrollOffset
        {
            get { return _VerticalScrollOffset; }
            set
            {
                if (value != _VerticalScrollOffset)
                {
                    double oldValue = _VerticalScrollOffset;
                    _VerticalScrollOffset = value;
                    OnVerticalScrollOffsetChanged(oldValue, value);
                }
            }
        }

        private void OnVerticalScrollOffsetChanged(double oldValue, double newValue)
        {
            // AM/PM designators are shown only in 12-hour format; in 24-hour mode scrolling leaves
            // the items unchanged.
            if (Is24HourFormat)
                return;

            TimeRulerHour oldRulerItem = GetTimeRulerHourFromOffset(oldValue);
            if (oldRulerItem != null)
                oldRulerItem.DisplayDesignator = false;

            TimeRulerHour newRulerItem = GetTimeRulerHourFromOffset(newValue);
            if (newRulerItem != null)
                newRulerItem.DisplayDesignator = true;
        }

        private TimeRulerHour GetTimeRulerHourFromOffset(double offset)
        {
            // The first 12 pixels of offset are ignored, and the result is rounded up to the next
            // hour. For example, with a 46-pixel hour an offset of 60 gives ceil(48/46) = 2.
            offset = Math.Max(0, offset - 12);
            int index = (int)Math.Ceiling(offset / HourHeight);
            if (index < RulerItems.Count)
                return RulerItems[index];

            return null;
        }

        private string GetPMText()
        {
            DateTimeFormatInfo info = ScheduleSettings.GetActiveCulture().DateTimeFormat;
            return info.PMDesignator.ToLower();
        }

        private string GetAMText()
        {
            DateTimeFormatInfo info = ScheduleSettings.GetActiveCulture().DateTimeFormat;
            return info.AMDesignator.ToLower();
        }
        #endregion

        #region Hit testing

        /// <summary>
        /// Gets date time hit at specified point.
        /// </summary>
        /// <param name="clientPoint">Specifies the point to hit test.</param>
        /// <param name="datePart">Provides the date part to use for the resulting value.</param>
        public DateTime GetTimeAt(Point clientPoint, DateTime datePart)
        {
            // Both this control and each hour item convert through the same screen point, because
            // the items are located in their own coordinate spaces.
            Point screenPoint = PointToScreen(clientPoint);
            Rect rect = new Rect(RenderSize);
            // DateTime.MinValue signals a point outside the ruler or one that hits no hour item.
            if (!rect.Contains(clientPoint))
                return DateTime.MinValue;

            foreach (TimeRulerHour item in RulerItems)
            {
                Point p = item.PointFromScreen(screenPoint);
                Rect r = new Rect(item.RenderSize);
                if (r.Contains(p))
                    return new DateTime(datePart.Year, datePart.Month, datePart.Day, item.AbsoluteHour, 0, 0);
            }

            return DateTime.MinValue;
        }
        #endregion
    }
}
