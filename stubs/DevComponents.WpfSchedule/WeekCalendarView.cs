// Stand-in for the vendor's day and week view (absent from this commit), written from the calls in
// DevComponents.WpfSchedule: a time ruler beside one HourViewPanel per displayed date, and a strip
// (a TimelinePanel of one-day periods) for all-day and multi-day appointments above them. Its
// ModelWeekViewConnector fills the panels from the model; dragging over the hour panels selects a
// time range.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace DevComponents.WpfSchedule
{
    public class WeekCalendarView : ConnectedCalendarView
    {
        public static readonly RoutedEvent AllDayScrollChangedEvent =
            EventManager.RegisterRoutedEvent("AllDayScrollChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WeekCalendarView));
        public static readonly RoutedEvent AppointmentScrollChangedEvent =
            EventManager.RegisterRoutedEvent("AppointmentScrollChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WeekCalendarView));

        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime), typeof(WeekCalendarView), new FrameworkPropertyMetadata(DateTime.MinValue, OnDatesChanged));
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(WeekCalendarView), new FrameworkPropertyMetadata(DateTime.MinValue, OnDatesChanged));
        public static readonly DependencyProperty IsDayViewProperty =
            DependencyProperty.Register("IsDayView", typeof(bool), typeof(WeekCalendarView), new FrameworkPropertyMetadata(false, OnDatesChanged));
        private static readonly DependencyPropertyKey DisplayedDatesPropertyKey =
            DependencyProperty.RegisterReadOnly("DisplayedDates", typeof(ReadOnlyCollection<DateTime>), typeof(WeekCalendarView), new FrameworkPropertyMetadata(new ReadOnlyCollection<DateTime>(new DateTime[0])));
        public static readonly DependencyProperty DisplayedDatesProperty = DisplayedDatesPropertyKey.DependencyProperty;
        public static readonly DependencyProperty CurrentTimeMarkerVisibilityProperty =
            TimeRuler.CurrentTimeMarkerVisibilityProperty.AddOwner(typeof(WeekCalendarView));
        public static readonly DependencyProperty AllDayPanelVisibilityProperty =
            DependencyProperty.Register("AllDayPanelVisibility", typeof(Visibility), typeof(WeekCalendarView), new FrameworkPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty TimeRulerVisibilityProperty =
            DependencyProperty.Register("TimeRulerVisibility", typeof(Visibility), typeof(WeekCalendarView), new FrameworkPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            ScrollViewer.VerticalScrollBarVisibilityProperty.AddOwner(typeof(WeekCalendarView), new FrameworkPropertyMetadata(ScrollBarVisibility.Visible));

        private readonly List<HourViewPanel> _HourViewPanels = new List<HourViewPanel>();
        private Panel _DaysPanel;
        private TimelinePanel _MultiDayViewPanel;
        private TimeRuler _TimeRuler;
        private ScrollViewer _AppointmentScrollViewer, _AllDayScrollViewer;
        private DateTime? _SelectionAnchor;

        static WeekCalendarView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WeekCalendarView), new FrameworkPropertyMetadata(typeof(WeekCalendarView)));
        }

        /// <summary>Runs the static registrations of this class.</summary>
        public static new void StaticInit()
        {
        }

        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        /// <summary>A day view shows StartDate only; a week view every date from StartDate to EndDate.</summary>
        public bool IsDayView
        {
            get { return (bool)GetValue(IsDayViewProperty); }
            set { SetValue(IsDayViewProperty, value); }
        }

        public ReadOnlyCollection<DateTime> DisplayedDates
        {
            get { return (ReadOnlyCollection<DateTime>)GetValue(DisplayedDatesProperty); }
        }

        public Visibility CurrentTimeMarkerVisibility
        {
            get { return (Visibility)GetValue(CurrentTimeMarkerVisibilityProperty); }
            set { SetValue(CurrentTimeMarkerVisibilityProperty, value); }
        }

        public Visibility AllDayPanelVisibility
        {
            get { return (Visibility)GetValue(AllDayPanelVisibilityProperty); }
            set { SetValue(AllDayPanelVisibilityProperty, value); }
        }

        public Visibility TimeRulerVisibility
        {
            get { return (Visibility)GetValue(TimeRulerVisibilityProperty); }
            set { SetValue(TimeRulerVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        /// <summary>The panel of the all-day and multi-day appointments.</summary>
        public Panel MultiDayViewPanel
        {
            get { return _MultiDayViewPanel; }
        }

        public ScrollViewer AppointmentScrollViewer
        {
            get { return _AppointmentScrollViewer; }
        }

        public ScrollViewer AllDayScrollViewer
        {
            get { return _AllDayScrollViewer; }
        }

        public HourViewPanel GetHourViewPanelForDate(DateTime date)
        {
            return _HourViewPanels.Find(p => p.DisplayedDate.Date == date.Date);
        }

        public override void OnApplyTemplate()
        {
            if (_AppointmentScrollViewer != null)
                _AppointmentScrollViewer.ScrollChanged -= AppointmentScrollChanged;
            if (_AllDayScrollViewer != null)
                _AllDayScrollViewer.ScrollChanged -= AllDayScrollChanged;
            if (_DaysPanel != null)
            {
                _DaysPanel.Children.Clear();
                _DaysPanel.SizeChanged -= DaysPanelSizeChanged;
            }
            _HourViewPanels.Clear();
            base.OnApplyTemplate();
            _DaysPanel = GetTemplateChild("PART_DaysPanel") as Panel;
            _MultiDayViewPanel = GetTemplateChild("PART_MultiDayPanel") as TimelinePanel;
            _TimeRuler = GetTemplateChild("PART_TimeRuler") as TimeRuler;
            _AppointmentScrollViewer = GetTemplateChild("PART_AppointmentScrollViewer") as ScrollViewer;
            _AllDayScrollViewer = GetTemplateChild("PART_AllDayScrollViewer") as ScrollViewer;
            if (_AppointmentScrollViewer != null)
                _AppointmentScrollViewer.ScrollChanged += AppointmentScrollChanged;
            if (_AllDayScrollViewer != null)
                _AllDayScrollViewer.ScrollChanged += AllDayScrollChanged;
            if (_DaysPanel != null)
                _DaysPanel.SizeChanged += DaysPanelSizeChanged;
            UpdateDates();
        }

        private static void OnDatesChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((WeekCalendarView)o).UpdateDates();
        }

        /// <summary>Lays out one hour panel per displayed date, then reconnects the model.</summary>
        private void UpdateDates()
        {
            List<DateTime> dates = new List<DateTime>();
            if (StartDate != DateTime.MinValue)
            {
                DateTime last = IsDayView || EndDate < StartDate ? StartDate.Date : EndDate.Date;
                for (DateTime date = StartDate.Date; date <= last; date = date.AddDays(1))
                    dates.Add(date);
            }
            SetValue(DisplayedDatesPropertyKey, new ReadOnlyCollection<DateTime>(dates));
            if (_DaysPanel != null)
            {
                while (_HourViewPanels.Count > dates.Count)
                {
                    _DaysPanel.Children.Remove(_HourViewPanels[_HourViewPanels.Count - 1]);
                    _HourViewPanels.RemoveAt(_HourViewPanels.Count - 1);
                }
                while (_HourViewPanels.Count < dates.Count)
                {
                    HourViewPanel panel = new HourViewPanel();
                    panel.ParentView = this;
                    panel.SetBinding(HourViewPanel.DateSelectionStartProperty, new Binding("DateSelectionStart") { Source = this });
                    panel.SetBinding(HourViewPanel.DateSelectionEndProperty, new Binding("DateSelectionEnd") { Source = this });
                    _HourViewPanels.Add(panel);
                    _DaysPanel.Children.Add(panel);
                }
                for (int i = 0; i < dates.Count; i++)
                    _HourViewPanels[i].DisplayedDate = dates[i];
            }
            if (_MultiDayViewPanel != null && dates.Count > 0)
                _MultiDayViewPanel.ViewStartDate = dates[0];
            UpdateView();
        }

        private void DaysPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_MultiDayViewPanel != null && _HourViewPanels.Count > 0)
                _MultiDayViewPanel.PeriodWidth = Math.Max(1, e.NewSize.Width / _HourViewPanels.Count);
        }

        protected override ModelViewConnector CreateConnector()
        {
            if (_DaysPanel == null || DisplayedDates.Count == 0)
                return null;
            return new ModelWeekViewConnector(CalendarModel, this);
        }

        protected override IEnumerable<Panel> GetAppointmentPanels()
        {
            List<Panel> panels = new List<Panel>(_HourViewPanels);
            if (_MultiDayViewPanel != null)
                panels.Add(_MultiDayViewPanel);
            return panels;
        }

        private void AppointmentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_TimeRuler != null)
                _TimeRuler.VerticalScrollOffset = e.VerticalOffset;
            RaiseEvent(new ScrollWrapperEventArgs(AppointmentScrollChangedEvent, e));
        }

        private void AllDayScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            RaiseEvent(new ScrollWrapperEventArgs(AllDayScrollChangedEvent, e));
        }

        internal void UpdateCurrentTimeMarker()
        {
            if (_TimeRuler != null)
                _TimeRuler.UpdateCurrentTimeMarker();
        }

        internal void InvalidateVisualHourViewPanels()
        {
            foreach (HourViewPanel panel in _HourViewPanels)
                panel.InvalidateVisual();
        }

        internal DaySlotAppearances GetViewDaySlotAppearances()
        {
            return ParentView != null ? ParentView.ViewDisplayCustomizations.DaySlotAppearances : null;
        }

        public CalendarHitTestResult HitTest(Point clientPoint)
        {
            eCalendarView view = DisplayedDates.Count > 1 ? eCalendarView.Week : eCalendarView.Day;
            foreach (HourViewPanel panel in _HourViewPanels)
            {
                Point p = TranslatePoint(clientPoint, panel);
                if (new Rect(panel.RenderSize).Contains(p))
                    return new CalendarHitTestResult(view, DisplayedOwnerKey, eCalendarPart.AppointmentsPanel, panel.GetTimeAt(p) ?? panel.DisplayedDate, PanelHelpers.GetElementAt(panel, p));
            }
            if (_MultiDayViewPanel != null && _MultiDayViewPanel.IsVisible)
            {
                Point p = TranslatePoint(clientPoint, _MultiDayViewPanel);
                if (new Rect(_MultiDayViewPanel.RenderSize).Contains(p))
                    return new CalendarHitTestResult(view, DisplayedOwnerKey, eCalendarPart.AllDayPanel, _MultiDayViewPanel.GetTimeAt(p) ?? StartDate, PanelHelpers.GetElementAt(_MultiDayViewPanel, p));
            }
            return CalendarHitTestResult.None;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HourViewPanel panel = e.OriginalSource as HourViewPanel;
            _SelectionAnchor = panel != null ? panel.GetTimeAt(e.GetPosition(panel)) : null;
            if (_SelectionAnchor != null)
                SelectTimeRange(_SelectionAnchor.Value, _SelectionAnchor.Value, panel.TimeSlotDuration);
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HourViewPanel panel = e.OriginalSource as HourViewPanel;
            if (e.LeftButton == MouseButtonState.Pressed && _SelectionAnchor != null && panel != null)
            {
                DateTime? time = panel.GetTimeAt(e.GetPosition(panel));
                if (time != null)
                    SelectTimeRange(_SelectionAnchor.Value, time.Value, panel.TimeSlotDuration);
            }
            base.OnMouseMove(e);
        }
    }
}
