// Stand-in for the vendor's timeline view (absent from this commit), written from the calls in
// DevComponents.WpfSchedule: a TimelineRuler above a TimelinePanel that shows the periods from
// ViewStartDate on. Its TimelineViewConnector fills the panel from the model; dragging over the
// panel selects periods.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevComponents.WpfSchedule
{
    public class TimelineCalendarView : ConnectedCalendarView
    {
        public static readonly DependencyProperty ViewStartDateProperty =
            TimelinePanel.ViewStartDateProperty.AddOwner(typeof(TimelineCalendarView), new FrameworkPropertyMetadata(DateTime.MinValue, OnRangeChanged));
        public static readonly DependencyProperty PeriodDurationMinutesProperty =
            TimelinePanel.PeriodDurationMinutesProperty.AddOwner(typeof(TimelineCalendarView), new FrameworkPropertyMetadata(30, OnRangeChanged));
        public static readonly DependencyProperty PeriodWidthProperty =
            TimelinePanel.PeriodWidthProperty.AddOwner(typeof(TimelineCalendarView), new FrameworkPropertyMetadata(48d, OnRangeChanged));
        public static readonly DependencyProperty CondensedViewStartDateProperty =
            DependencyProperty.Register("CondensedViewStartDate", typeof(DateTime), typeof(TimelineCalendarView), new FrameworkPropertyMetadata(DateTime.MinValue));
        public static readonly DependencyProperty CondensedViewEndDateProperty =
            DependencyProperty.Register("CondensedViewEndDate", typeof(DateTime), typeof(TimelineCalendarView), new FrameworkPropertyMetadata(DateTime.MinValue));
        public static readonly DependencyProperty CondensedTimelineHeightProperty =
            DependencyProperty.Register("CondensedTimelineHeight", typeof(double), typeof(TimelineCalendarView), new FrameworkPropertyMetadata(double.NaN));
        public static readonly DependencyProperty RulerVisibilityProperty =
            DependencyProperty.Register("RulerVisibility", typeof(Visibility), typeof(TimelineCalendarView), new FrameworkPropertyMetadata(Visibility.Visible));

        private TimelinePanel _TimelinePanel;
        private TimelineRuler _Ruler;
        private DateTime? _SelectionAnchor;

        static TimelineCalendarView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineCalendarView), new FrameworkPropertyMetadata(typeof(TimelineCalendarView)));
        }

        public DateTime ViewStartDate
        {
            get { return (DateTime)GetValue(ViewStartDateProperty); }
            set { SetValue(ViewStartDateProperty, value); }
        }

        public int PeriodDurationMinutes
        {
            get { return (int)GetValue(PeriodDurationMinutesProperty); }
            set { SetValue(PeriodDurationMinutesProperty, value); }
        }

        public double PeriodWidth
        {
            get { return (double)GetValue(PeriodWidthProperty); }
            set { SetValue(PeriodWidthProperty, value); }
        }

        /// <summary>Start of the range that the condensed timeline covers.</summary>
        public DateTime CondensedViewStartDate
        {
            get { return (DateTime)GetValue(CondensedViewStartDateProperty); }
            set { SetValue(CondensedViewStartDateProperty, value); }
        }

        public DateTime CondensedViewEndDate
        {
            get { return (DateTime)GetValue(CondensedViewEndDateProperty); }
            set { SetValue(CondensedViewEndDateProperty, value); }
        }

        public double CondensedTimelineHeight
        {
            get { return (double)GetValue(CondensedTimelineHeightProperty); }
            set { SetValue(CondensedTimelineHeightProperty, value); }
        }

        public Visibility RulerVisibility
        {
            get { return (Visibility)GetValue(RulerVisibilityProperty); }
            set { SetValue(RulerVisibilityProperty, value); }
        }

        public TimelinePanel TimelinePanel
        {
            get { return _TimelinePanel; }
        }

        /// <summary>The end of the periods that fit the view's width.</summary>
        public DateTime ViewEndDate
        {
            get
            {
                double width = _TimelinePanel != null && _TimelinePanel.ActualWidth > 0 ? _TimelinePanel.ActualWidth : TimelinePanel.DefaultTimelinePanelWidth;
                return ViewStartDate.AddMinutes(Math.Ceiling(width / PeriodWidth) * PeriodDurationMinutes);
            }
        }

        public override void OnApplyTemplate()
        {
            if (_TimelinePanel != null)
                _TimelinePanel.SizeChanged -= PanelSizeChanged;
            base.OnApplyTemplate();
            _TimelinePanel = GetTemplateChild("PART_TimelinePanel") as TimelinePanel;
            _Ruler = GetTemplateChild("PART_TimelineRuler") as TimelineRuler;
            if (_TimelinePanel != null)
                _TimelinePanel.SizeChanged += PanelSizeChanged;
            UpdateView();
        }

        private static void OnRangeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((TimelineCalendarView)o).UpdateView();
        }

        private void PanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                UpdateView();
        }

        protected override ModelViewConnector CreateConnector()
        {
            if (_TimelinePanel == null || ViewStartDate == DateTime.MinValue)
                return null;
            return new TimelineViewConnector(CalendarModel, this);
        }

        protected override IEnumerable<Panel> GetAppointmentPanels()
        {
            return _TimelinePanel != null ? new Panel[] { _TimelinePanel } : new Panel[0];
        }

        internal void UpdateCurrentTimeMarker()
        {
            if (_Ruler != null)
                _Ruler.CurrentTime = ParentView != null ? ParentView.GetCurrentTime() : DateTime.Now;
        }

        public CalendarHitTestResult HitTest(Point clientPoint)
        {
            if (_Ruler != null && _Ruler.IsVisible)
            {
                Point p = TranslatePoint(clientPoint, _Ruler);
                if (new Rect(_Ruler.RenderSize).Contains(p))
                    return new CalendarHitTestResult(eCalendarView.Timeline, DisplayedOwnerKey, eCalendarPart.TimelineHeader, _Ruler.GetDateAt(p), null);
            }
            if (_TimelinePanel != null)
            {
                Point p = TranslatePoint(clientPoint, _TimelinePanel);
                if (new Rect(_TimelinePanel.RenderSize).Contains(p))
                    return new CalendarHitTestResult(eCalendarView.Timeline, DisplayedOwnerKey, eCalendarPart.AppointmentsPanel, _TimelinePanel.GetTimeAt(p) ?? ViewStartDate, PanelHelpers.GetElementAt(_TimelinePanel, p));
            }
            return CalendarHitTestResult.None;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            TimelinePanel panel = e.OriginalSource as TimelinePanel;
            _SelectionAnchor = panel != null ? panel.GetTimeAt(e.GetPosition(panel)) : null;
            if (_SelectionAnchor != null)
                SelectTimeRange(_SelectionAnchor.Value, _SelectionAnchor.Value, PeriodDurationMinutes);
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            TimelinePanel panel = e.OriginalSource as TimelinePanel;
            if (e.LeftButton == MouseButtonState.Pressed && _SelectionAnchor != null && panel != null)
            {
                DateTime? time = panel.GetTimeAt(e.GetPosition(panel));
                if (time != null)
                    SelectTimeRange(_SelectionAnchor.Value, time.Value, PeriodDurationMinutes);
            }
            base.OnMouseMove(e);
        }
    }
}
