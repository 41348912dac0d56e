using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents MonthCalendar view.
    /// </summary>
    public class MonthCalendarView : CalendarViewSelection
    {
        #region Private variables

        /// <summary>
        /// Hosts the days header in row 0 and one MonthWeekPart per week in rows 1 to N. Rows are
        /// rebuilt whenever the week count changes.
        /// </summary>
        private Grid _WeekGrid;
        private MonthWeekPartHeader _DaysHeader;
        /// <summary>
        /// Kept in display order. Index i holds the week that starts 7*i days after the expanded
        /// start date. HitTest and the FirstDayOfWeek assignment both depend on this order.
        /// </summary>
        private List<MonthWeekPart> _WeekParts = new List<MonthWeekPart>();
        /// <summary>
        /// Links CalendarModel items to this view. It is disconnected and replaced on every
        /// UpdateView, so at most one connector is live at a time.
        /// </summary>
        private ModelMonthViewConnector _Connector;
        /// <summary>
        /// Re-entrancy guard. Setting IsSelected on sibling appointment views raises
        /// OnSelectionChanged again while the outer call is still running.
        /// </summary>
        private bool _UpdatingSelection = false;

        #endregion

        #region Constructor
        static MonthCalendarView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarView), new FrameworkPropertyMetadata(typeof(MonthCalendarView)));
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MonthCalendarView()
        {
            // Subscribes through a weak handler, so the static ScheduleColors event does not keep
            // this view alive.
            ScheduleColors.VisualStyleChanged.AddHandler(new WeakEventHandler<EventArgs>(HandleVisualStyleChanged));
            // Takes the current global style at construction, because the handler only fires on
            // later changes.
            this.EffectiveStyle = ScheduleColors.EffectiveStyle;
        }

        private void HandleVisualStyleChanged(object sender, EventArgs e)
        {
            this.EffectiveStyle = ScheduleColors.EffectiveStyle;
        }

        /// <summary>
        /// Identifies the <see cref="EffectiveStyle" /> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey EffectiveStylePropertyKey = DependencyProperty.RegisterReadOnly("EffectiveStyle", typeof (eEffectiveScheduleStyle), typeof (MonthCalendarView), new UIPropertyMetadata(eEffectiveScheduleStyle.Office2007, OnEffectiveStyleChanged));

        /// <summary>
        /// Identifies the <see cref="EffectiveStyle" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectiveStyleProperty = EffectiveStylePropertyKey.DependencyProperty;

        /// <summary>
        /// Gets value of Xaml Schedule Effective Style.
        /// </summary>
        public eEffectiveScheduleStyle EffectiveStyle
        {
            get { return (eEffectiveScheduleStyle)GetValue(EffectiveStyleProperty); }
            internal set { SetValue(EffectiveStylePropertyKey, value); }
        }

        private static void OnEffectiveStyleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnEffectiveStyleChanged((eEffectiveScheduleStyle)e.OldValue, (eEffectiveScheduleStyle)e.NewValue);
        }

        /// <summary>
        /// Called when Effective style changes.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnEffectiveStyleChanged(eEffectiveScheduleStyle oldValue, eEffectiveScheduleStyle newValue)
        {
        }

        /// <summary>
        /// Identifies the <see cref="DisplaySelection" /> dependency property key.
        /// </summary>
        private static readonly DependencyPropertyKey DisplaySelectionPropertyKey =
            DependencyProperty.RegisterReadOnly("DisplaySelection", typeof(bool), typeof(MonthCalendarView),
                new UIPropertyMetadata(true, null, OnCoerceDisplaySelection));

        /// <summary>
        /// Identifies the <see cref="DisplaySelection" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplaySelectionProperty =
            DisplaySelectionPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets whether calendar selection should be displayed on this view. Selection is controlled by DisplayedOwnerKey property.
        /// </summary>
        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            internal set { SetValue(DisplaySelectionPropertyKey, value); }
        }

        private static object OnCoerceDisplaySelection(DependencyObject o, object value)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                return control.OnCoerceDisplaySelection((bool)value);
            return value;
        }

        /// <summary>
        /// Coerces DisplaySelection property value.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value.</returns>
        protected virtual bool OnCoerceDisplaySelection(bool value)
        {
            // Selection is shown when no owner filter is set (null or empty key) or when this
            // view's owner is the selected one.
            return string.IsNullOrEmpty(this.DisplayedOwnerKey) || this.IsOwnerSelected;
        }

        /// <summary>
        /// Called when value of IsOwnerSelected has changed.
        /// </summary>
        protected override void OnIsOwnerSelectedChanged()
        {
            base.OnIsOwnerSelectedChanged();
            // DisplaySelection has no change source of its own. It must be re-coerced whenever one
            // of its inputs changes.
            CoerceValue(DisplaySelectionProperty);
        }

        /// <summary>
        /// Identifies the <see cref="CalendarColor" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarColorProperty =
            DependencyProperty.Register("CalendarColor", typeof(eCalendarColor), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(eCalendarColor.Automatic, OnCalendarColorChanged));

        private static void OnCalendarColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnCalendarColorChanged((eCalendarColor)e.OldValue, (eCalendarColor)e.NewValue);
        }

        /// <summary>
        /// Called when value of CalendarColor property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnCalendarColorChanged(eCalendarColor oldValue, eCalendarColor newValue)
        {
            // Automatic and Blue add no dictionary, so there is nothing to remove when leaving
            // them. Clear drops every merged dictionary on this view, not only the color one.
            if (oldValue != eCalendarColor.Automatic && oldValue != eCalendarColor.Blue)
                this.Resources.MergedDictionaries.Clear();
            // Automatic and Blue rely on the default resources. Any other scheme merges its
            // dictionary onto this control.
            if (newValue != eCalendarColor.Automatic && newValue != eCalendarColor.Blue)
                this.Resources.MergedDictionaries.Add(CalendarView.GetCalendarColorResource(newValue));
        }

        /// <summary>
        /// Gets or sets the color scheme of calendar.
        /// </summary>
        public eCalendarColor CalendarColor
        {
            get { return (eCalendarColor)GetValue(CalendarColorProperty); }
            set { SetValue(CalendarColorProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="OwnerName" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty OwnerNameProperty =
            DependencyProperty.Register("OwnerName", typeof(object), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the month calendar owner name.
        /// </summary>
        public object OwnerName
        {
            get { return GetValue(OwnerNameProperty); }
            set { SetValue(OwnerNameProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="OwnerHeaderVisibility" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty OwnerHeaderVisibilityProperty =
            DependencyProperty.Register("OwnerHeaderVisibility", typeof(Visibility), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the month calendar owner name visibility. Default value is Visibility.Collapsed.
        /// </summary>
        public Visibility OwnerHeaderVisibility
        {
            get { return (Visibility)GetValue(OwnerHeaderVisibilityProperty); }
            set { SetValue(OwnerHeaderVisibilityProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DisplayedOwnerKey" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayedOwnerKeyProperty =
            DependencyProperty.Register("DisplayedOwnerKey", typeof(string), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null, OnDisplayedOwnerKeyChanged));

        private static void OnDisplayedOwnerKeyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnDisplayedOwnerKeyChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Called when value of DisplayedOwnerKey has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnDisplayedOwnerKeyChanged(string oldValue, string newValue)
        {
            // Updates the live connector in place. Later connectors pick up the key in UpdateView.
            if (_Connector != null)
            {
                _Connector.DisplayOwnerKey = newValue;
            }
            // A change in owner key can flip DisplaySelection between forced-true and
            // IsOwnerSelected.
            CoerceValue(DisplaySelectionProperty);
        }

        /// <summary>
        /// Gets or sets the owner key that is displayed on month view calendar. Only items that are assigned to owner are displayed.
        /// </summary>
        public string DisplayedOwnerKey
        {
            get { return (string)GetValue(DisplayedOwnerKeyProperty); }
            set { SetValue(DisplayedOwnerKeyProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsViewSelected" /> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey IsViewSelectedPropertyKey =
            DependencyProperty.RegisterReadOnly("IsViewSelected", typeof(bool), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(true, OnIsViewSelectedChanged));

        /// <summary>
        /// Identifies the <see cref="IsViewSelected" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsViewSelectedProperty =
            IsViewSelectedPropertyKey.DependencyProperty;

        private static void OnIsViewSelectedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnIsViewSelectedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when value of IsViewSelected property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnIsViewSelectedChanged(bool oldValue, bool newValue)
        {
            // Deselecting also goes through UpdateView. That tears down the connector and returns
            // early, so a hidden view holds no model connection.
            UpdateView();
        }

        /// <summary>
        /// Gets whether month view is currently selected on the calendar.
        /// </summary>
        public bool IsViewSelected
        {
            get { return (bool)GetValue(IsViewSelectedProperty); }
            internal set { SetValue(IsViewSelectedPropertyKey, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ParentView" /> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey ParentViewPropertyKey =
            DependencyProperty.RegisterReadOnly("ParentView", typeof(CalendarView), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ParentView" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ParentViewProperty = ParentViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets reference to parent view. Parent view is the view that logically contains month view.
        /// </summary>
        public CalendarView ParentView
        {
            get { return (CalendarView)GetValue(ParentViewProperty); }
            internal set { SetValue(ParentViewPropertyKey, value); }
        }

        /// <summary>
        /// Identifies the <see cref="CalendarContextMenu" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarContextMenuProperty =
            DependencyProperty.Register("CalendarContextMenu", typeof(ContextMenu), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the context-menu for the calendar.
        /// </summary>
        public ContextMenu CalendarContextMenu
        {
            get { return (ContextMenu)GetValue(CalendarContextMenuProperty); }
            set { SetValue(CalendarContextMenuProperty, value); }
        }

        #endregion

        #region Base Implementation

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The week parts were added to the previous template's grid. Their views are let go,
            // then they are removed from it and new ones are built for the new grid.
            if(_WeekGrid!=null && _WeekParts.Count>0)
            {
                if (_Connector != null)
                {
                    _Connector.Disconnect();
                    _Connector = null;
                }
                foreach (MonthWeekPart part in _WeekParts)
                {
                    _WeekGrid.Children.Remove(part);
                }
                _WeekParts.Clear();
            }
            _WeekGrid = GetTemplateChild("PART_WeekViewGrid") as Grid;
            _DaysHeader = GetTemplateChild("PART_Days") as MonthWeekPartHeader;
            // Runs after the parts are resolved, because UpdateView returns early while _WeekGrid
            // is null.
            this.UpdateView();
            base.OnApplyTemplate();
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific arrangement by the parent of the derived class.
        /// </summary>
        /// <param name="arrangeBounds">The final area within the parent that this element should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size value = base.ArrangeOverride(arrangeBounds);
            // Shifts the days header right by the visible side bar's width so day names line up
            // with the day columns. The -1 overlaps the shared border pixel. For example, a
            // 20-pixel side bar gives a left margin of 19.
            if(_DaysHeader!=null)
            {
                // Fix position of the days header
                if (_WeekParts.Count > 0 && _WeekParts[0].SideBar != null)
                {
                    // A collapsed side bar takes no space, so the header goes back to zero margin.
                    if (_WeekParts[0].SideBar.Visibility != Visibility.Collapsed)
                        _DaysHeader.Margin = new Thickness(_WeekParts[0].SideBar.RenderSize.Width - 1, 0, 0, 0);
                    else
                        _DaysHeader.Margin = new Thickness(0);
                }
            }
            return value;
        }

        /// <summary>
        /// Forces refresh of the View data.
        /// </summary>
        public void RefreshViewData()
        {
            this.UpdateView();
        }

        private void UpdateView()
        {
            DateTime start = this.StartDate;
            DateTime end = this.EndDate;

            // The old connector is dropped before any early return. A view that cannot be built
            // for the current range is left with no connector rather than one for stale dates.
            if(_Connector!=null)
            {
                _Connector.Disconnect();
                _Connector = null;
            }

            // An inverted range or a deselected view shows nothing, and the day names are not
            // refreshed either.
            if (!this.IsViewSelected || start > end)
                return;

            // Runs before the default-range and model checks, so day names appear even when no
            // weeks can be built.
            UpdateDaysHeader();

            // Only when both dates are unset: show one month starting today. If only one date is
            // MinValue, the next check returns.
            if (start == DateTime.MinValue && end == DateTime.MinValue)
            {
                start = DateTime.Today.Date;
                end = start.AddMonths(1); // Default to 1 month
            }

            // A missing grid or model, or a half-set range, leaves the existing week parts as they
            // are but with no connector.
            if (_WeekGrid == null || start == DateTime.MinValue || end == DateTime.MinValue || this.CalendarModel == null || end < start)
                return;

            // Expand to week range
            end = DateHelper.GetEndOfWeek(end, DateHelper.GetLastDayOfWeek());
            // start moves back to the first day of its week and end moves forward to the last day
            // of its week, both per the active first day of week.
            start = DateHelper.GetDateForDayOfWeek(start, DateHelper.GetFirstDayOfWeek());

            // Calculate how many weeks we need to display
            int weeksToDisplay = (int)Math.Max(Math.Ceiling(end.Subtract(start).TotalDays / 7), 1);

            // Parts are reused when the count is unchanged. Only their FirstDayOfWeek is
            // reassigned below.
            if(_WeekParts.Count != weeksToDisplay)
            {
                _WeekGrid.RowDefinitions.Clear();
                // The loop runs weeksToDisplay + 1 times, because row 0 holds the header and rows
                // 1 to N hold the weeks.
                for (int i = 0; i <= weeksToDisplay; i++)
                {
                    RowDefinition row = new RowDefinition();
                    _WeekGrid.RowDefinitions.Add(row);
                }
                // First row = Calendar header, auto size
                _WeekGrid.RowDefinitions[0].Height = GridLength.Auto;

                if (_WeekParts.Count > weeksToDisplay)
                {
                    while (_WeekParts.Count > weeksToDisplay)
                    {
                        // Remove extra rows
                        MonthWeekPart weekPart = _WeekParts[_WeekParts.Count - 1];
                        // Parts are removed from the end, so the remaining indexes still match
                        // their week order.
                        _WeekParts.Remove(weekPart);
                        // Detaches the view and clears the context-menu binding before the part
                        // leaves the grid, so the removed part holds no references back to this
                        // view.
                        weekPart.MonthCalendarView = null;
                        BindingOperations.ClearBinding(weekPart, FrameworkElement.ContextMenuProperty);
                        if (_WeekGrid.Children.Contains(weekPart))
                            _WeekGrid.Children.Remove(weekPart);
                    }
                }
                else
                {
                    while (weeksToDisplay > _WeekParts.Count)
                    {
                        MonthWeekPart weekPart = this.CreateMonthWeekPart();
                        _WeekParts.Add(weekPart);
                        _WeekGrid.Children.Add(weekPart);
                        weekPart.MonthCalendarView = this;
                        // This is called after Add, so Count is the 1-based row under the header
                        // row.
                        Grid.SetRow(weekPart, _WeekParts.Count);
                        Grid.SetColumn(weekPart, 0);
                    }
                    
                }
            }

            // Fill up dates for header
            DateTime weekStart = start;
            // Each part starts 7 days after the previous one. The first part starts on the
            // expanded start date, not on StartDate itself.
            foreach (MonthWeekPart part in _WeekParts)
            {
                part.FirstDayOfWeek = weekStart;
                weekStart = weekStart.AddDays(7);
            }

            // The connector is created after the week dates are set, so items are placed against
            // the current weeks.
            _Connector = new ModelMonthViewConnector(this.CalendarModel, this);
            _Connector.DisplayOwnerKey = this.DisplayedOwnerKey;
            _Connector.Connect();
        }

        internal void OnCustomItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Item changes that arrive while no connector is connected are ignored. They are
            // picked up on the next UpdateView.
            if (_Connector != null && _Connector.IsConnected)
                _Connector.OnCustomItemsChanged(e);
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // The connector is updated before the base handler sees the change.
            this.OnCustomItemsChanged(e);
            base.OnItemsChanged(e);
        }

        internal void OnViewDeselected()
        {
            this.IsViewSelected = false;
        }
        internal void OnViewSelected()
        {
            this.IsViewSelected = true;
        }

        internal void UpdateCustomItem(UIElement element)
        {
            if (_Connector != null && _Connector.IsConnected)
            {
                _Connector.UpdateCustomItem(element);
            }
        }

        protected override void OnHandleItemTimeChanged(RoutedEventArgs e)
        {
            // Only handles the event when the view has items. Marking it handled stops further
            // processing of the same time change.
            if (!e.Handled && HasItems)
            {
                UIElement element = e.Source as UIElement;
                if (element != null && _Connector != null && _Connector.IsConnected)
                {
                    _Connector.UpdateCustomItem(element);
                    e.Handled = true;
                }
            }
            base.OnHandleItemTimeChanged(e);
        }

        private void UpdateDaysHeader()
        {
            if (_DaysHeader == null) return;
            DayOfWeek firstWeekDay = DateHelper.GetFirstDayOfWeek();
            DayOfWeek weekday = firstWeekDay;
            // The seven names start at the active first day of week and wrap around. For example,
            // with Monday first, Day7 is Sunday. They use the active schedule culture, not the
            // thread culture.
            _DaysHeader.Day1Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day2Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day3Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day4Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day5Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day6Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
            weekday = DateHelper.GetNextDay(weekday);
            _DaysHeader.Day7Content = ScheduleSettings.GetActiveCulture().DateTimeFormat.GetDayName(weekday);
        }

        private MonthWeekPart CreateMonthWeekPart()
        {
            MonthWeekPart weekPart = new MonthWeekPart();
            // The style is a resource reference, so parts follow theme and color dictionary
            // changes.
            weekPart.SetResourceReference(FrameworkElement.StyleProperty, new ComponentResourceKey(typeof(MonthWeekPart), "MonthWeekPartStyle"));
            // The bindings are one-way from this view. Parts display the selection and context
            // menu but never write them back.
            Binding binding = new Binding("DateSelectionStart");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            weekPart.SetBinding(MonthWeekPart.DateSelectionStartProperty, binding);
            binding = new Binding("DateSelectionEnd");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            weekPart.SetBinding(MonthWeekPart.DateSelectionEndProperty, binding);
            binding = new Binding("CalendarContextMenu");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            weekPart.SetBinding(FrameworkElement.ContextMenuProperty, binding);
            binding = new Binding("DisplaySelection");
            binding.Source = this;
            binding.Mode = BindingMode.OneWay;
            weekPart.SetBinding(MonthWeekPart.DisplaySelectionProperty, binding);

            return weekPart;
        }

        internal List<MonthWeekPart> WeekParts
        {
            get { return _WeekParts; }
        }

        protected override void OnSelectionChanged(FrameworkElement selectedElement, bool isSelected)
        {
            if (!_UpdatingSelection)
            {
                _UpdatingSelection = true;
                try
                {
                    // Selecting any element clears the date-range selection. Elements and date
                    // ranges are never selected at the same time.
                    if (isSelected)
                    {
                        SetDateSelection(null, null);
                    }
                    if (selectedElement is AppointmentView)
                    {
                        AppointmentView appointmentView = selectedElement as AppointmentView;
                        // An appointment that runs past either edge of a week appears as several
                        // views. All views of the same appointment are selected or deselected
                        // together.
                        if (!appointmentView.StartTimeInView || !appointmentView.EndTimeInView)
                        {
                            // Select all appointment views for the appointment
                            MultiSelectionEnabled = true;
                            foreach (MonthWeekPart weekPart in _WeekParts)
                            {
                                foreach (UIElement element in weekPart.Children)
                                {
                                    AppointmentView appView = element as AppointmentView;
                                    if (appView != null)
                                    {
                                        // Appointments are matched by reference. The clicked view
                                        // is skipped because its state is already set.
                                        if (!ReferenceEquals(appView, appointmentView) &&
                                            ReferenceEquals(appView.Appointment, appointmentView.Appointment))
                                            appView.IsSelected = isSelected;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    MultiSelectionEnabled = false;
                    _UpdatingSelection = false;
                }
            }
            // Always called, including for re-entrant calls that skipped the body above.
            base.OnSelectionChanged(selectedElement, isSelected);
        }

        private void SetDateSelection(DateTime? start, DateTime? end)
        {
            // Start and end are set one after the other, so OnDateSelectionChanged fires twice.
            // The first call sees the new start with the old end.
            DateSelectionStart = start;
            DateSelectionEnd = end;
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            HandleMouseSelection(e);
            base.OnMouseRightButtonDown(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleMouseSelection(e);
            base.OnMouseLeftButtonDown(e);
        }

        private void HandleMouseSelection(MouseButtonEventArgs e)
        {
            // Only clicks on the week surface itself change the date selection. Clicks on child
            // elements such as appointment views leave it to element selection.
            if (e.OriginalSource is MonthWeekPart)
            {
                MonthWeekPart weekPart = e.OriginalSource as MonthWeekPart;
                DateTime? date = weekPart.GetDateAt(e.GetPosition(weekPart));
                // Clicking a point outside any day clears the selection.
                if (date == null)
                {
                    SetDateSelection(null, null);
                    return;
                }

                if (e.RightButton == MouseButtonState.Pressed)
                {
                    // WPF wants to select element under cursor, so we need to see if mouse is already within the current selection
                    DateTime? selStart = this.DateSelectionStart;
                    DateTime? selEnd = this.DateSelectionEnd;

                    if (selStart != null && selEnd != null)
                    {
                        // A right click inside the current range keeps it, so the context menu
                        // acts on the whole range rather than on a single day.
                        if (date >= selStart && date <= selEnd) // Don't change anything
                            return;
                    }
                }

                // A click starts a one-day selection. Dragging then extends it from this anchor.
                SetDateSelection(date.Value, date.Value);
                return;
            }

            // Day headers are selectable by click only in the Office2013 style.
            if (this.EffectiveStyle == eEffectiveScheduleStyle.Office2013 && e.LeftButton == MouseButtonState.Pressed)
            {
                CalendarHitTestResult ht = this.HitTest(e.GetPosition(this));
                if (ht.Part == eCalendarPart.MonthViewDayHeader)
                {
                    DateTime date = ht.DateTime;
                    this.SetDateSelection(date, date);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && e.OriginalSource is MonthWeekPart)
            {
                // Dragging extends only an existing selection, whose start acts as the anchor.
                if (DateSelectionStart != null)
                {
                    MonthWeekPart weekPart = e.OriginalSource as MonthWeekPart;
                    DateTime? date = weekPart.GetDateAt(e.GetPosition(weekPart));
                    if (date != null)
                    {
                        DateTime? start = DateSelectionStart;
                        DateTime? end = date;

                        // Keeps start at or before end when dragging backwards. After a backwards
                        // drag the stored start is the earlier date, so the anchor moves to it on
                        // later moves.
                        if (end < start)
                        {
                            start = date;
                            end = DateSelectionStart;
                        }

                        SetDateSelection(start, end);
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Returns the first view found in week order, which for an appointment spanning several
        /// weeks is its earliest segment. Returns null if the appointment has no view.
        /// </summary>
        public AppointmentView GetAppointmentView(Appointment appointment)
        {
            foreach (MonthWeekPart weekPart in _WeekParts)
            {
                foreach (UIElement element in weekPart.Children)
                {
                    AppointmentView appView = element as AppointmentView;
                    if (appView != null)
                    {
                        if(ReferenceEquals(appView.Appointment, appointment))
                            return appView;
                    }
                }
            }
            return null;
        }

        internal void UpdateCurrentTimeMarker()
        {
            if(_WeekGrid!=null && _WeekParts.Count>0)
            {
                foreach (MonthWeekPart part in _WeekParts)
                {
                    part.UpdateCurrentTimeMarker();
                }
            }
        }

        internal void InvalidateMonthDaysVisual()
        {
            foreach (MonthWeekPart part in _WeekParts)
            {
                part.UpdateDayHeader();
                part.InvalidateVisual();
            }
        }

        /// <summary>
        /// Performs hit testing on calendar and returns hit test object indicating what part of calendar corresponds to the specifier point location.
        /// </summary>
        /// <param name="clientPoint">Point to hit test.</param>
        /// <returns>Information about the calendar part at specified location.</returns>
        public CalendarHitTestResult HitTest(Point clientPoint)
        {
            // Points are compared in screen coordinates, so each child's own transform and
            // position are used without walking the visual tree.
            Point p = this.PointToScreen(clientPoint);
            // This matches the expanded first day used in UpdateView, so day and week offsets
            // computed from it line up with the week parts.
            DateTime weekStart = DateHelper.GetDateForDayOfWeek(this.StartDate, DateHelper.GetFirstDayOfWeek());
            
            // Check Month header
            if(_DaysHeader!=null)
            {
                Point r = _DaysHeader.PointFromScreen(p);
                Rect bounds = new Rect(_DaysHeader.RenderSize);
                if(bounds.Contains(r))
                {
                    // Falls back to StartDate as the date when the point is on the header but not
                    // on a specific day.
                    if(_DaysHeader.DaysPanel!=null)
                    {
                        UIElement element = PanelHelpers.GetElementAt(_DaysHeader.DaysPanel, r);
                        if(element!=null)
                        {
                            return new CalendarHitTestResult(eCalendarView.Month, this.DisplayedOwnerKey, eCalendarPart.MonthViewHeader,
                                                            weekStart.Date.AddDays(_DaysHeader.DaysPanel.Children.IndexOf(element)), null);
                        }
                    }
                    return new CalendarHitTestResult(eCalendarView.Month, this.DisplayedOwnerKey, eCalendarPart.MonthViewHeader,
                                                this.StartDate, null);
                }
            }
            // Check each week
            foreach (MonthWeekPart weekPart in _WeekParts)
            {
                Point r = weekPart.PointFromScreen(p);
                Rect bounds = new Rect(weekPart.RenderSize);
                if (bounds.Contains(r))
                {
                    // Check side bar WeekDayRuler
                    if (weekPart.SideBar != null && weekPart.SideBar.Visibility != Visibility.Collapsed)
                    {
                        Point sp = weekPart.SideBar.PointFromScreen(p);
                        Rect sbBounds = new Rect(weekPart.SideBar.RenderSize);
                        if (sbBounds.Contains(sp))
                        {
                            return new CalendarHitTestResult(eCalendarView.Month, this.DisplayedOwnerKey, eCalendarPart.MonthViewWeekRuler,
                                                             weekStart.AddDays(7*(_WeekParts.IndexOf(weekPart))), null);
                        }
                    }
                    // Check week header
                    if (weekPart.Header != null)
                    {
                        Point hp = weekPart.Header.PointFromScreen(p);
                        Rect hBounds = new Rect(weekPart.Header.RenderSize);
                        if (hBounds.Contains(hp))
                        {
                            // Header hits outside any day element fall back to StartDate.
                            DateTime dayStart = this.StartDate;
                            if (weekPart.Header.DaysPanel != null)
                            {
                                UIElement element = PanelHelpers.GetElementAt(weekPart.Header.DaysPanel, hp);
                                if (element != null)
                                {
                                    dayStart = weekStart.AddDays(7 * (_WeekParts.IndexOf(weekPart))).AddDays(weekPart.Header.DaysPanel.Children.IndexOf(element));
                                }
                            }
                            return new CalendarHitTestResult(eCalendarView.Month, this.DisplayedOwnerKey, eCalendarPart.MonthViewDayHeader, dayStart, null); 
                        }
                    }

                    // Check week surface ie. something over appointment panel
                    DateTime? date = weekPart.GetDateAt(r);
                    // Surface points outside any day report StartDate.
                    DateTime hitDateTime = this.StartDate;
                    if (date != null)
                        hitDateTime = date.Value;
                    // May be null when no element lies under the point. Such a hit still counts as
                    // AppointmentsPanel.
                    UIElement itemElement = PanelHelpers.GetElementAt(weekPart, r);
                    return new CalendarHitTestResult(eCalendarView.Month, this.DisplayedOwnerKey, eCalendarPart.AppointmentsPanel,
                        hitDateTime, itemElement);
                }
            }
            // Returned when the point is outside the header and all weeks.
            return CalendarHitTestResult.None;
        }
        #endregion

        /// <summary>
        /// Identifies the <see cref="CalendarModel" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarModelProperty =
            DependencyProperty.Register("CalendarModel", typeof(CalendarModel), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null, OnCalendarModelChanged));

        private static void OnCalendarModelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnCalendarModelChanged((CalendarModel)e.OldValue, (CalendarModel)e.NewValue);
        }

        /// <summary>
        /// Called when value of CalendarModel property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnCalendarModelChanged(CalendarModel oldValue, CalendarModel newValue)
        {
            // A new model needs a new connector, and UpdateView rebuilds it.
            UpdateView();
        }

        /// <summary>
        /// Gets or sets the Calendar model that is associated with this view.
        /// </summary>
        public CalendarModel CalendarModel
        {
            get { return (CalendarModel)GetValue(CalendarModelProperty); }
            set { SetValue(CalendarModelProperty, value); }
        }


        /// <summary>
        /// Identifies the <see cref="DateSelectionStart" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionStartProperty =
            DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null, OnDateSelectionStartChanged));

        private static void OnDateSelectionStartChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnDateSelectionStartChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
        }

        /// <summary>
        /// Called when value of DateSelectionStart property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnDateSelectionStartChanged(DateTime? oldValue, DateTime? newValue)
        {
            OnDateSelectionChanged();
        }
        /// <summary>
        /// Gets or sets the date selection start.
        /// </summary>
        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DateSelectionEnd" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionEndProperty =
            DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(MonthCalendarView),
                new FrameworkPropertyMetadata(null, OnDateSelectionEndChanged));

        private static void OnDateSelectionEndChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnDateSelectionEndChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
        }

        /// <summary>
        /// Called when value of DateSelectionEnd property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnDateSelectionEndChanged(DateTime? oldValue, DateTime? newValue)
        {
            OnDateSelectionChanged();
        }

        /// <summary>
        /// Gets or sets the date selection end.
        /// </summary>
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="CornerRadius" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof (CornerRadius), typeof (MonthCalendarView),
                                        new FrameworkPropertyMetadata(new CornerRadius()));

        /// <summary>
        /// Gets or sets the CornerRadius used for calendar headers.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="StartDate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof (DateTime), typeof (MonthCalendarView),
                                        new FrameworkPropertyMetadata(DateTime.MinValue, OnStartDateChanged,
                                                                      OnCoerceStartDate));

        private static object OnCoerceStartDate(DependencyObject o, object value)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                return control.OnCoerceStartDate((DateTime)value);
            return value;
        }

        private static void OnStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        /// <summary>
        /// Called to coerce the value of StartDate dependency property.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value.</returns>
        protected virtual DateTime OnCoerceStartDate(DateTime value)
        {
            // Drops the time of day so range checks compare whole days. MinValue stays unchanged
            // as the "not set" marker.
            if (value != DateTime.MinValue)
                value = value.Date;
            return value;
        }

        /// <summary>
        /// Called when value of StartDate property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // When StartDate is more than 31 days from the current EndDate, the view is not
            // rebuilt. The rebuild is left to the EndDate change that follows. Only the start has
            // this check.
            if (Math.Abs(newValue.Subtract(this.EndDate).TotalDays) > 31)
                return;
            this.UpdateView();
        }

        /// <summary>
        /// Gets or sets the start date of the displayed view
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="EndDate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof (DateTime), typeof (MonthCalendarView),
                                        new FrameworkPropertyMetadata(DateTime.MinValue, OnEndDateChanged,
                                                                      OnCoerceEndDate));

        private static object OnCoerceEndDate(DependencyObject o, object value)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                return control.OnCoerceEndDate((DateTime)value);
            return value;
        }

        private static void OnEndDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView control = o as MonthCalendarView;
            if (control != null)
                control.OnEndDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        /// <summary>
        /// Called when value of EndDate need to be coerced.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value.</returns>
        protected virtual DateTime OnCoerceEndDate(DateTime value)
        {
            // Same rule as StartDate: date only, with MinValue kept as "not set".
            if (value != DateTime.MinValue)
                value = value.Date;
            return value;
        }

        /// <summary>
        /// Called when value of EndDate property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnEndDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Always rebuilds. The StartDate guard relies on this to refresh once both dates are
            // set.
            this.UpdateView();
        }
        /// <summary>
        /// Gets or sets the end date of the displayed view
        /// </summary>
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }


    }
}
