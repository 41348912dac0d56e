using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DevComponents.WpfSchedule.Extensions;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// This class represents a week within the MonthView control.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class MonthWeekPart : Panel
    {
        private SingleDayAppearance[] _SingleDayAppearance = new SingleDayAppearance[] { new SingleDayAppearance(),
            new SingleDayAppearance(), new SingleDayAppearance(), new SingleDayAppearance(), new SingleDayAppearance(),
            new SingleDayAppearance(), new SingleDayAppearance()
        };

        /// <summary>
        /// Gets or sets the effective visual style of the month week part.
        /// </summary>
        public eEffectiveScheduleStyle EffectiveStyle 
        {
            get { return (eEffectiveScheduleStyle)GetValue(EffectiveStyleProperty); }
            internal set { SetValue(EffectiveStylePropertyKey, value); }
        }
        private static readonly DependencyPropertyKey EffectiveStylePropertyKey = DependencyProperty.RegisterReadOnly("EffectiveStyle", typeof(eEffectiveScheduleStyle), typeof(MonthWeekPart), new UIPropertyMetadata(eEffectiveScheduleStyle.Office2007, new PropertyChangedCallback(OnEffectiveStyleChanged)));
        /// <summary>
        /// Identifies EffectiveStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectiveStyleProperty = EffectiveStylePropertyKey.DependencyProperty;
        private static void OnEffectiveStyleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthWeekPart am = o as MonthWeekPart;
            if (am != null)
                am.OnEffectiveStyleChanged((eEffectiveScheduleStyle)e.OldValue, (eEffectiveScheduleStyle)e.NewValue);
        }

        /// <summary>
        /// Called when the effective style changes.
        /// </summary>
        /// <param name="oldValue">The effective style that exists prior to the change.</param>
        /// <param name="newValue">A new effective style.</param>
        protected virtual void OnEffectiveStyleChanged(eEffectiveScheduleStyle oldValue, eEffectiveScheduleStyle newValue)
        {
            if (newValue == eEffectiveScheduleStyle.Office2013)
            {
                _SideBar.Visibility = Visibility.Collapsed;
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
            else
            {
                if (_SideBar.Visibility != Visibility.Visible)
                {
                    _SideBar.Visibility = Visibility.Visible;
                    InvalidateMeasure();
                    InvalidateArrange();
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selection is to be displayed within the part.
        /// </summary>
        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            set { SetValue(DisplaySelectionProperty, value); }
        }
        /// <summary>
        /// Identifies DisplaySelection dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplaySelectionProperty = DependencyProperty.Register("DisplaySelection", typeof(bool), typeof(MonthWeekPart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the border brush used by the part.
        /// </summary>
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        /// <summary>
        /// Identifies BorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(MonthWeekPart), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets or sets the date into which the part is displayed.
        /// </summary>
        public DateTime FirstDayOfWeek
        {
            get { return (DateTime)GetValue(FirstDayOfWeekProperty); }
            set { SetValue(FirstDayOfWeekProperty, value); }
        }

        /// <summary>
        /// Identifies FirstDayofWeek dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty = DependencyProperty.Register("FirstDayOfWeek", typeof(DateTime), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnFirstDayOfWeekChanged), new CoerceValueCallback(OnCoerceFirstDayOfWeek)));

        private static object OnCoerceFirstDayOfWeek(DependencyObject o, object value)
        {
            MonthWeekPart part = o as MonthWeekPart;
            if (part != null)
                return part.OnCoerceFirstDayOfWeek((DateTime)value);
            return value;
        }

        private static void OnFirstDayOfWeekChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthWeekPart part = o as MonthWeekPart;
            if (part != null)
                part.OnFirstDayOfWeekChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        /// <summary>
        /// Called when coercing the first day of week value.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value.</returns>
        protected virtual DateTime OnCoerceFirstDayOfWeek(DateTime value)
        {
            value = value.Date;
            return value;
        }

        /// <summary>
        /// Updates day header.
        /// </summary>
        internal void UpdateDayHeader()
        {
            UpdateDayHeader(this.FirstDayOfWeek);
        }

        private DateTime UpdateDayHeader(DateTime newValue)
        {
            CalendarView cw=GetCalendarView();
            MonthCalendarView monthView = GetMonthView();
            string ownerKey = null;
            if (monthView != null)
                ownerKey = monthView.DisplayedOwnerKey;
            DateTime day = newValue.AddDays(-1);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day1ContentProperty, ownerKey, 0);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day2ContentProperty, ownerKey, 1);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day3ContentProperty, ownerKey, 2);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day4ContentProperty, ownerKey, 3);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day5ContentProperty, ownerKey, 4);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day6ContentProperty, ownerKey, 5);
            SetHeaderDayContent(ref day, cw, _Header, MonthWeekPartHeader.Day7ContentProperty, ownerKey, 6);

            return day;
        }

        private void SetHeaderDayContent(ref DateTime date, CalendarView view, MonthWeekPartHeader header,
            DependencyProperty property, string ownerKey, int dayIndex)
        {
            DateTime newDate = date.AddDays(1);
           MonthDayAppearance mda=null;
            if (view != null)
                mda = view.ViewDisplayCustomizations.MonthDayAppearances.GetAppearanceFor(newDate, ownerKey);
            if (mda != null && mda.HeaderTemplate != null)
            {
                if (DependencyExtensions.IsUnsetValue(property, header, true))
                    header.ClearValue(property);
                header.Bind(property, mda, "HeaderTemplate", System.Windows.Data.BindingMode.OneWay);
                date = newDate;
            }
            else
            {
                if (DependencyExtensions.IsUnsetValue(property, header, true))
                    header.ClearValue(property);
                header.SetValue(property, GetHeaderDayContent(ref date));
            }

            SingleDayAppearance sda = _SingleDayAppearance[dayIndex];
            if (mda != null)
            {
                sda.Bind(SingleDayAppearance.BackgroundProperty, mda, "Background", System.Windows.Data.BindingMode.OneWay);
                sda.Bind(SingleDayAppearance.BorderBrushProperty, mda, "BorderBrush", System.Windows.Data.BindingMode.OneWay);
                sda.Bind(SingleDayAppearance.BorderThicknessProperty, mda, "BorderThickness", System.Windows.Data.BindingMode.OneWay);
            }
            else
            {
                if (!DependencyExtensions.IsUnsetValue(SingleDayAppearance.BackgroundProperty, sda, true))
                    sda.ClearValue(SingleDayAppearance.BackgroundProperty);

                if (!DependencyExtensions.IsUnsetValue(SingleDayAppearance.BorderBrushProperty, sda, true))
                    sda.ClearValue(SingleDayAppearance.BorderBrushProperty);

                if (!DependencyExtensions.IsUnsetValue(SingleDayAppearance.BorderThicknessProperty, sda, true))
                    sda.ClearValue(SingleDayAppearance.BorderThicknessProperty);
            }
        }

        /// <summary>
        /// Called when the value of FirstDayOfWeek changes.
        /// </summary>
        /// <param name="oldValue">Old first day of week.</param>
        /// <param name="newValue">New first day of week.</param>
        protected virtual void OnFirstDayOfWeekChanged(DateTime oldValue, DateTime newValue)
        {
            DateTime endDate = UpdateDayHeader(newValue);

            if (endDate.Month == newValue.Month)
                _SideBar.Content = GetThreeLetterMonth(newValue) + " " + newValue.Day.ToString() + " - " + endDate.Day.ToString();
            else
                _SideBar.Content = GetThreeLetterMonth(newValue) + " " + newValue.Day.ToString() + " - " + GetThreeLetterMonth(endDate) + " " + endDate.Day.ToString();

            _IsFirst = true;
        }

        private string GetHeaderDayContent(ref DateTime date)
        {
            string value = "";
            DateTime newDate = date.AddDays(1);
            if (newDate.Month != date.Month)
                value = GetThreeLetterMonth(newDate) + " " + newDate.Day.ToString();
            else
                value = newDate.Day.ToString();
            date = newDate;
            return value;
        }

        private string GetThreeLetterMonth(DateTime date)
        {
            System.Globalization.CultureInfo ci = ScheduleSettings.GetActiveCulture();
            return ci.DateTimeFormat.GetAbbreviatedMonthName(date.Month);
        }

        /// <summary>
        /// Gets or sets the date of starting of date selection.
        /// </summary>
        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }
        /// <summary>
        /// Identifies DateSelectionStart dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionStartProperty = DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the date of end of date selection.
        /// </summary>
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }
        /// <summary>
        /// Identifies DateSelectionEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionEndProperty = DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the brush used to paint the selection background.
        /// </summary>
        public Brush SelectionBackground
        {
            get { return (Brush)GetValue(SelectionBackgroundProperty); }
            set { SetValue(SelectionBackgroundProperty, value); }
        }
        /// <summary>
        /// Identifies SelectionBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBackgroundProperty = DependencyProperty.Register("SelectionBackground", typeof(Brush), typeof(MonthWeekPart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets the brush used to paint into inactive day background.
        /// </summary>
        public Brush InactiveDayBackground
        {
            get { return (Brush)GetValue(InactiveDayBackgroundProperty); }
            set { SetValue(InactiveDayBackgroundProperty, value); }
        }
        /// <summary>
        /// Identifies InactiveDayBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty InactiveDayBackgroundProperty = DependencyProperty.Register("InactiveDayBackground", typeof(Brush), typeof(MonthWeekPart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));




        /// <summary>
        /// Initializes new instance of MonthWeePart class.
        /// </summary>
        public MonthWeekPart()
        {
            SetResourceReference(MonthWeekPart.BorderBrushProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.MonthWeekDayBorder));
            
            _Header = new MonthWeekPartHeader();
            _Header.IsWeekHeader = true;
            AddVisualChild(_Header);
            AddLogicalChild(_Header);

            _SideBar = new MonthWeekPartSideBar();
            AddVisualChild(_SideBar);
            AddLogicalChild(_SideBar);

            for (int i = 0; i < 7; i++)
            {
                Button b = new Button();
                b.SetResourceReference(Button.StyleProperty, new ComponentResourceKey(typeof(CalendarView), "MonthDayMoreAppointmentsButton"));
                b.Visibility = System.Windows.Visibility.Collapsed;
                _MoreAppointmentsButton.Add(b);
                b.Click += new RoutedEventHandler(MoreAppointmentsButtonClick);
                AddVisualChild(b);
                AddLogicalChild(b);
            }

            SnapsToDevicePixels = true;
            ClipToBounds = true;

            ScheduleColors.VisualStyleChanged.AddHandler(new WeakEventHandler<EventArgs>(this.HandleVisualStyleChanged));

            EffectiveStyle = ScheduleColors.EffectiveStyle;
        }

        private void HandleVisualStyleChanged(object sender, EventArgs e)
        {
            EffectiveStyle = ScheduleColors.EffectiveStyle;
        }

        /// <summary>
        /// Creates Panel's child collection.
        /// </summary>
        /// <param name="logicalParent"></param>
        /// <returns></returns>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            return new MonthWeekPartUIElementCollection(this, logicalParent);
        }

        private int ContentPadding
        {
            get { return 0; }
        }

        /// <summary>
        /// Measures child element
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (_SideBar.Visibility != System.Windows.Visibility.Collapsed)
                _SideBar.Measure(availableSize);
            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                Size headerSize = availableSize;
                if (_SideBar.Visibility != System.Windows.Visibility.Collapsed)
                    headerSize.Width -= _SideBar.DesiredSize.Width;
                _Header.Measure(headerSize);
            }
            else
                _Header.Measure(availableSize);
            List<UIElement> children = GetSortedChildrenList();
            Size contentSize = new Size(Math.Max(0, availableSize.Width - (_SideBar.Visibility != System.Windows.Visibility.Collapsed ? Math.Ceiling(_SideBar.DesiredSize.Width) : 0)), Math.Max(0, availableSize.Height - Math.Ceiling(_Header.DesiredSize.Height)));
            if (contentSize.Width < 7 || contentSize.Height < 7)
                return base.MeasureOverride(availableSize);
            double dayWidth = contentSize.Width / 7;
            DateTime startDate = this.FirstDayOfWeek;
            DateTime endDate = DevComponents.WpfSchedule.Model.DateTimeHelper.EndOfDay(startDate.Date.AddDays(6.5));
            int[] appointmentCount = new int[7];
            foreach (UIElement elem in children)
            {
                AppointmentView av = elem as AppointmentView;
                if (av != null)
                {
                    if (av.StartTime != null)
                        av.StartTimeInView = av.StartTime >= this.FirstDayOfWeek;
                    if (av.EndTime != null)
                        av.EndTimeInView = av.EndTime <= endDate;
                    int span = GetDaySpan(av);
                    if (span > 0)
                    {
                        Size cs = new Size(span * dayWidth, contentSize.Height);
                        if (av.StartTime >= startDate)
                            cs.Width = Math.Max(1, cs.Width - ContentPadding);
                        if (av.EndTime <= endDate)
                            cs.Width = Math.Max(1, cs.Width - ContentPadding);
                        av.Measure(cs);

                        DateTime start = av.StartTime.Value;
                        if (start < FirstDayOfWeek) start = startDate;
                        int from = (int)start.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays;
                        for (int i = 0; i < span; i++)
                            appointmentCount[i + from]++;
                    }
                }
                else if (HasDateAssigned(elem))
                {
                    int span = GetDaySpan(elem);
                    if (span == 0)
                    {
                        elem.Measure(contentSize);
                        continue;
                    }
                    Size cs = new Size(span * dayWidth, contentSize.Height);
                    if (CalendarView.GetStartTime(elem).Value >= startDate)
                        cs.Width = Math.Max(1, cs.Width - ContentPadding);
                    if (CalendarView.GetEndTime(elem).Value <= endDate)
                        cs.Width = Math.Max(1, cs.Width - ContentPadding);
                    elem.Measure(cs);

                    DateTime start = CalendarView.GetStartTime(elem).Value;
                    if (start < FirstDayOfWeek) start = startDate;
                    int from = (int)start.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays;
                    for (int i = 0; i < span; i++)
                        appointmentCount[i + from]++;
                }
                else
                    elem.Measure(contentSize);
            }

            int maxLayoutLines = 0;
            for (int i = 0; i < appointmentCount.Length; i++)
                maxLayoutLines = Math.Max(maxLayoutLines, appointmentCount[i]);
            _MaxLayoutLines = maxLayoutLines;

            foreach (Button b in _MoreAppointmentsButton)
                b.Measure(contentSize);
            Size retSize = availableSize;
            if (double.IsPositiveInfinity(retSize.Width))
                retSize.Width = Math.Ceiling((_SideBar.Visibility != System.Windows.Visibility.Collapsed ? _SideBar.DesiredSize.Width : 0) + _Header.DesiredSize.Width);
            if (double.IsPositiveInfinity(retSize.Height))
                retSize.Height = Math.Ceiling((_SideBar.Visibility != System.Windows.Visibility.Collapsed ? _SideBar.DesiredSize.Height : 0) + _Header.DesiredSize.Height);

            return retSize;
        }

        private bool HasDateAssigned(UIElement item)
        {
            return CalendarView.GetStartTime(item) != null && CalendarView.GetEndTime(item) != null;
        }

        private int GetDaySpan(UIElement elem)
        {
            AppointmentView av = elem as AppointmentView;
            DateTime start, end;
            if (av != null)
            {
                if (av.StartTime != null && av.EndTime != null)
                {
                    start = av.StartTime.Value;
                    end = av.EndTime.Value;
                }
                else
                    return 0;
            }
            else
            {
                if (CalendarView.GetStartTime(elem) != null)
                    start = CalendarView.GetStartTime(elem).Value;
                else
                    return 0;

                if (CalendarView.GetEndTime(elem) != null)
                    end = CalendarView.GetEndTime(elem).Value;
                else
                    return 0;
            }
            DateTime max = FirstDayOfWeek.Date.AddDays(7).AddSeconds(-1);
            DateTime startDay = start.Date < this.FirstDayOfWeek.Date ? this.FirstDayOfWeek.Date : start.Date;
            DateTime endDay = end > max ? max : end;
            if (endDay.Hour > 0 || endDay.Minute > 0 || endDay.Second > 0)
                endDay = DevComponents.WpfSchedule.Model.DateTimeHelper.EndOfDay(endDay);
            int count = (int)Math.Ceiling(endDay.Subtract(startDay).TotalDays);

            return count;
        }

        /// <summary>
        /// Arranges child element
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            _LayoutLines = new List<DayLayoutLine[]>(new DayLayoutLine[][] {
                new DayLayoutLine[_MaxLayoutLines], new DayLayoutLine[_MaxLayoutLines], new DayLayoutLine[_MaxLayoutLines], new DayLayoutLine[_MaxLayoutLines],
                new DayLayoutLine[_MaxLayoutLines], new DayLayoutLine[_MaxLayoutLines], new DayLayoutLine[_MaxLayoutLines] });

            Size desired = _Header.DesiredSize;

            Size headerSize = new Size(Math.Round(desired.Width), Math.Round(_Header.DesiredSize.Height));

            Size sbDesired = _SideBar.DesiredSize;
            Size sbSize = new Size(Math.Round(sbDesired.Width), Math.Round(_SideBar.DesiredSize.Height));
            if (_SideBar.Visibility != System.Windows.Visibility.Collapsed)
            {
                _Header.Arrange(new Rect(sbSize.Width - 1, 0, finalSize.Width - sbSize.Width + 1, headerSize.Height));
                _SideBar.Arrange(new Rect(0, headerSize.Height - 1, sbSize.Width, finalSize.Height - headerSize.Height + 1));
            }
            else
            {
                sbSize = new Size(0, 0);
                _Header.Arrange(new Rect(0, 0, finalSize.Width, headerSize.Height));
            }

            Rect contentRect = new Rect(sbSize.Width, headerSize.Height, Math.Max(0, finalSize.Width - sbSize.Width - 1), Math.Max(0, finalSize.Height - headerSize.Height));
            List<UIElement> children = GetSortedChildrenList();
            int passCount = 0;
            _NeedsSecondArrangePass = false;
            do
            {
                if (_NeedsSecondArrangePass)
                {
                    for (int ld = 0; ld < _LayoutLines.Count; ld++)
                    {
                        for (int soa = 0; soa < _LayoutLines[ld].Length; soa++)
                        {
                            _LayoutLines[ld][soa].Occupied = false;
                        }
                    }
                }
                foreach (UIElement elem in children)
                {
                    AppointmentView av = elem as AppointmentView;
                    if (av != null)
                    {
                        Rect viewRect = GetViewRectangle(av, contentRect);
                        if (viewRect.IsEmpty)
                            continue;
                        av.Arrange(viewRect);
                    }
                    else if (HasDateAssigned(elem))
                    {
                        Rect viewRect = GetViewRectangle(elem, contentRect);
                        if (viewRect.IsEmpty)
                            continue;
                        elem.Arrange(viewRect);
                    }
                    else
                        elem.Arrange(contentRect);

                    if (contentRect.Height <= 0) break;
                }
                passCount++;
            } while (_NeedsSecondArrangePass && passCount < 2);

            for (int i = 0; i < _MoreAppointmentsButton.Count; i++)
            {
                Button b = _MoreAppointmentsButton[i];
                Size s = b.DesiredSize;
                Rect r = new Rect(contentRect.X + (contentRect.Width / 7) * (i + 1) - s.Width - 1, contentRect.Bottom - s.Height, s.Width, s.Height);
                b.Arrange(r);
                if (_LayoutLines[i].Length>0 && Math.Max(_LayoutLines[i][_LayoutLines[i].Length - 1].Y, _LayoutLines[i][_LayoutLines[i].Length - 1].Bottom) > contentRect.Bottom)
                    b.Visibility = System.Windows.Visibility.Visible;
                else
                    b.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (_IsFirst)
            {
                _IsFirst = false;
                UpdateCurrentTimeMarker();
            }

            return base.ArrangeOverride(finalSize);
        }

        private Rect GetViewRectangle(AppointmentView view, Rect contentRect)
        {
            if (view.StartTime == null || view.EndTime == null)
                return Rect.Empty;
            DateTime start = view.StartTime.Value < this.FirstDayOfWeek ? this.FirstDayOfWeek.Date : view.StartTime.Value.Date;
            int totalDays = GetDaySpan(view);
            return GetViewRectangle(view, contentRect, start, totalDays);
        }

        private Rect GetViewRectangle(UIElement elem, Rect contentRect)
        {
            DateTime startTime;
            DateTime? st = CalendarView.GetStartTime(elem);
            if (st != null)
                startTime = st.Value;
            else
                return contentRect;

            DateTime? end = CalendarView.GetEndTime(elem);
            if (end == null)
                return contentRect;

            if (startTime < this.FirstDayOfWeek)
                startTime = this.FirstDayOfWeek.Date;

            int totalDays = GetDaySpan(elem);

            return GetViewRectangle(elem, contentRect, startTime, totalDays);
        }

        private Rect GetViewRectangle(UIElement view, Rect contentRect, DateTime start, int totalDays)
        {
            double dayWidth = contentRect.Width / 7;
            int viewStartColumn = (int)start.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays;
            for (int line = 0; line < _LayoutLines[viewStartColumn].Length; line++)
            {
                bool linesAvailable = true;
                for (int day = viewStartColumn; day < viewStartColumn + totalDays; day++)
                {
                    if (_LayoutLines[day][line].Occupied == true)
                    {
                        linesAvailable = false;
                        break;
                    }
                }
                if (linesAvailable)
                {
                    Rect r = new Rect(
                        contentRect.X + Math.Floor((viewStartColumn) * dayWidth),
                        contentRect.Y + _LayoutLines[viewStartColumn][line].Y,
                        Math.Max(0, Math.Floor((dayWidth * totalDays))), Math.Max(0, view.DesiredSize.Height));
                    r.Width = Math.Max(0, r.Width - ContentPadding);

                    for (int i = viewStartColumn; i < viewStartColumn + totalDays; i++)
                    {
                        _LayoutLines[i][line].Occupied = true;
                        // Push the next line down below this one
                        if (line + 1 < _LayoutLines[viewStartColumn].Length)
                        {
                            double prevY = _LayoutLines[i][line + 1].Y;
                            _LayoutLines[i][line + 1].Y = Math.Ceiling(Math.Max(_LayoutLines[i][line + 1].Y, _LayoutLines[i][line].Y + r.Height));
                            if (prevY > 0 && prevY != _LayoutLines[i][line + 1].Y)
                                _NeedsSecondArrangePass = true;
                        }
                        else
                        {
                            _LayoutLines[i][line].Bottom = _LayoutLines[i][line].Y + r.Height;
                        }
                    }
                    return r;
                }
            }
            return Rect.Empty;
        }

        private List<UIElement> GetSortedChildrenList()
        {
            List<UIElement> children = new List<UIElement>(this.InternalChildren.Count);
            foreach (UIElement elem in this.InternalChildren)
            {
                children.Add(elem);
            }

            children.Sort(GetMultiDaySorter());

            return children;
        }

        private IComparer<UIElement> GetMultiDaySorter()
        {
            return new MultiDaySorter();
        }

        private struct DayLayoutLine
        {
            public bool Occupied;
            public double Y;
            public double Bottom;

            public DayLayoutLine(bool occupied, double y)
            {
                Occupied = occupied;
                Y = y;
                Bottom = y;
            }
        }

        private bool _NeedsSecondArrangePass;

        private class MultiDaySorter : IComparer<UIElement>
        {
            public int Compare(UIElement x, UIElement y)
            {
                if (x == y)
                    return 0;

                DateTime s1, s2, e1, e2;
                AppointmentView av1, av2;
                if (x is AppointmentView)
                {
                    av1 = x as AppointmentView;
                    if (av1.StartTime != null)
                        s1 = av1.StartTime.Value;
                    else
                        return 0;
                    if (av1.EndTime != null)
                        e1 = av1.EndTime.Value;
                    else
                        return 0;
                }
                else
                {
                    DateTime? d = CalendarView.GetStartTime(x);
                    if (d != null)
                        s1 = d.Value;
                    else
                        return 0;
                    d = CalendarView.GetEndTime(x);
                    if (d != null)
                        e1 = d.Value;
                    else
                        return 0;
                }
                if (y is AppointmentView)
                {
                    av2 = y as AppointmentView;
                    if (av2.StartTime != null)
                        s2 = av2.StartTime.Value;
                    else
                        return 0;
                    if (av2.EndTime != null)
                        e2 = av2.EndTime.Value;
                    else
                        return 0;
                }
                else
                {
                    DateTime? d = CalendarView.GetStartTime(y);
                    if (d != null)
                        s2 = d.Value;
                    else
                        return 0;
                    d = CalendarView.GetEndTime(y);
                    if (d != null)
                        e2 = d.Value;
                    else
                        return 0;
                }
                if (s1 < s2) return -1;
                if (s1 > s2) return 1;

                if (e1.Subtract(s1).TotalDays > e2.Subtract(s2).TotalDays) return -1;
                // Longer items come first, shorter ones last.
                if (e1.Subtract(s1).TotalDays < e2.Subtract(s2).TotalDays) return 1;

                if (s1 < s2) return -1;

                return 0;
            }
        }

        /// <summary>
        /// Gets the count of children.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return base.VisualChildrenCount + 2 + _MoreAppointmentsButton.Count; }
        }
        /// <summary>
        /// Gets the child at given index.
        /// </summary>
        /// <param name="index">Index in collection.</param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            int inherited = base.VisualChildrenCount;
            if (index == inherited)
                return _Header;
            if (index == inherited + 1)
                return _SideBar;
            if (index > inherited + 1)
                return _MoreAppointmentsButton[index - (inherited + 2)];
            return base.GetVisualChild(index);
        }

        /// <summary>
        /// Paints background of panel.
        /// </summary>
        /// <param name="dc"></param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.PushClip(new System.Windows.Media.RectangleGeometry(new Rect(_SideBar.Visibility != System.Windows.Visibility.Collapsed ? _SideBar.RenderSize.Width : 0, _Header.RenderSize.Height, RenderSize.Width, RenderSize.Height)));
            if (Background == null)
                dc.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            
            if (BorderBrush != null)
            {
                Pen borderPen = new Pen(BorderBrush, 1);
                Rect contentRect = new Rect(_SideBar.Visibility != System.Windows.Visibility.Collapsed ? _SideBar.RenderSize.Width : 0, _Header.RenderSize.Height - 1, _Header.RenderSize.Width, RenderSize.Height - _Header.RenderSize.Height + 1);
                if (EffectiveStyle != eEffectiveScheduleStyle.Office2013)
                    contentRect.Width -= 2;
                double dayWidth = contentRect.Width / 7;
                Point start = new Point(contentRect.X, contentRect.Y);
                Point end = new Point(contentRect.X, contentRect.Bottom);
                double x = contentRect.X;
                _DayBounds[0] = new Rect(start.X, start.Y, dayWidth, contentRect.Height);
                DateTime date = this.FirstDayOfWeek;
                DateTime? selStart = DateSelectionStart;
                DateTime? selEnd = DateSelectionEnd;
                bool displaySelection = DisplaySelection;
                Brush selectionBackground = SelectionBackground;
                Brush inactiveDayBackground = InactiveDayBackground;
                for (int i = 1; i <= 7; i++)
                {
                    SingleDayAppearance sda = _SingleDayAppearance[i - 1];
                    Pen sdaPen = null;
                    if (sda.BorderBrush != null && sda.BorderThickness > 0)
                        sdaPen = new Pen(sda.BorderBrush, sda.BorderThickness);

                    Rect dayRect = new Rect(Math.Ceiling(x) - 1.5, contentRect.Y, Math.Ceiling(dayWidth) + 0.5, contentRect.Height - 0.5);

                    if (displaySelection && selectionBackground != null && selStart != null && selEnd != null && 
                        date >= selStart.Value && date <= selEnd.Value)
                    {
                        dc.DrawRectangle(selectionBackground, null, dayRect);
                    }
                    else if (inactiveDayBackground != null && IsDateInactive(date))
                        dc.DrawRectangle(sda.Background ?? inactiveDayBackground, sdaPen, dayRect);
                    else if (sda.Background!=null || sdaPen!=null)
                        dc.DrawRectangle(sda.Background, sdaPen, dayRect);

                    x += dayWidth;
                    date=date.AddDays(1);
                }

                x = contentRect.X;
                if (EffectiveStyle == eEffectiveScheduleStyle.Office2013)
                {
                    start.X = x + 0.5;
                    end.X = start.X;
                    dc.DrawLine(borderPen, start, end);
                }
                for (int i = 1; i < 7; i++)
                {
                    x += dayWidth;
                    start.X = Math.Round(x) - 0.5;
                    end.X = start.X;
                    dc.DrawLine(borderPen, start, end);
                    _DayBounds[i] = new Rect(start.X, start.Y, dayWidth, contentRect.Height);
                }
                dc.DrawLine(borderPen, new Point(_SideBar.Visibility != System.Windows.Visibility.Collapsed ? _SideBar.RenderSize.Width - 0.5 : 0, RenderSize.Height - 0.4), new Point(RenderSize.Width, RenderSize.Height - 0.5));
                dc.DrawLine(borderPen, new Point(RenderSize.Width - 0.5, _Header.RenderSize.Height - 0.5), new Point(RenderSize.Width - 0.5, RenderSize.Height - 0.5));
            }
#if !NATD
            if (!DateHelper.KeyValidated)
            {
                System.Windows.Media.FormattedText ft = new System.Windows.Media.FormattedText("License not found. See Customer Only web site for activation details.", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 9, Brushes.Maroon);
                dc.DrawText(ft, new Point((RenderSize.Width - ft.Width) / 2, (RenderSize.Height - ft.Height) / 2));
            }
#endif
            dc.Pop();
        }

        private bool IsDateInactive(DateTime date)
        {
            if (_MonthCalendarView != null)
            {
                if (_MonthCalendarView.StartDate.Month == date.Month && _MonthCalendarView.StartDate.Year == date.Year)
                    return false;
            }
            return true;
        }

        private Rect[] _DayBounds = new Rect[7];
        /// <summary>
        /// Returns date that resides at given point.
        /// </summary>
        /// <param name="p">Point.</param>
        /// <returns>Date.</returns>
        public DateTime? GetDateAt(Point p)
        {
            for (int i = 0; i < _DayBounds.Length; i++)
            {
                if (_DayBounds[i].Contains(p))
                    return FirstDayOfWeek.AddDays(i);
            }
            return null;
        }

        internal MonthCalendarView MonthCalendarView
        {
            get { return _MonthCalendarView; }
            set
            {
                _MonthCalendarView = value;
            }
        }

        internal MonthWeekPartSideBar SideBar
        {
            get { return _SideBar; }
        }

        internal MonthWeekPartHeader Header
        {
            get { return _Header; }
        }
        internal void SetLogicalParent(UIElement element)
        {
            this.AddLogicalChild(element);
        }

        internal void ClearLogicalParent(UIElement element)
        {
            this.RemoveLogicalChild(element);
        }

        int _MaxLayoutLines = 0;
        MonthWeekPartHeader _Header;
        MonthWeekPartSideBar _SideBar;
        List<DayLayoutLine[]> _LayoutLines;
        bool _IsFirst = true;
        List<Button> _MoreAppointmentsButton = new List<Button>();
        MonthCalendarView _MonthCalendarView;

        /// <summary>
        /// An enumerator for the logical children of the content of the ScheduleView.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                ArrayList al = new ArrayList();
                al.Add(_Header);
                al.Add(_SideBar);
                IEnumerator items = base.LogicalChildren;
                items.Reset();
                while (items.MoveNext())
                {
                    if (items.Current is AppointmentView)
                        al.Add(items.Current);
                }
                al.AddRange(_MoreAppointmentsButton);
                return al.GetEnumerator();
            }
        }

        internal void UpdateCurrentTimeMarker()
        {
            if (_Header == null) return;
            CalendarView cw = GetCalendarView();
            if (cw == null || cw.CurrentTimeMarkerVisibility != System.Windows.Visibility.Visible)
            {
                _Header.TodayDay = 0;
                return;
            }

            DateTime d=cw.GetCurrentTime();
            int day = (int)d.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays;
            if (day > 7)
                day = -1;
            _Header.TodayDay = day + 1;
        }

        private CalendarView GetCalendarView()
        {
            for (FrameworkElement p = VisualTreeHelper.GetParent(this) as FrameworkElement; p != null; p = (VisualTreeHelper.GetParent(p) as FrameworkElement))
            {
                if (p is CalendarView)
                    return p as CalendarView;
            }

            return null;
        }

        private MonthCalendarView GetMonthView()
        {
            for (FrameworkElement p = VisualTreeHelper.GetParent(this) as FrameworkElement; p != null; p = (VisualTreeHelper.GetParent(p) as FrameworkElement))
            {
                if (p is MonthCalendarView)
                    return p as MonthCalendarView;
            }

            return null;
        }

        private void MoreAppointmentsButtonClick(object sender, RoutedEventArgs e)
        {
            CalendarView cw = GetCalendarView();
            if (cw == null)
                return;
            Button b = (Button)sender;
            DateTime start = FirstDayOfWeek;
            DateTime date = start.AddDays(_MoreAppointmentsButton.IndexOf(b));
            cw.DayViewDate = date;
            cw.SelectedView = eCalendarView.Day;
        }

        /// <summary>
        /// Gets the owner key name.
        /// </summary>
        public string OwnerName
        {
            get
            {
                return this.MonthCalendarView != null && this.MonthCalendarView.OwnerName != null ? this.MonthCalendarView.OwnerName.ToString() : string.Empty;
            }
        }
    }
}
