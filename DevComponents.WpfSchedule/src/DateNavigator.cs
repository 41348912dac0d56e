using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents container for the items used to view information for given period.
    /// </summary>
    public class DateNavigator : ContentControl
    {
        #region Internal Implementation
        static DateNavigator()
        {
            // Points the default style key at this type so the theme style defined for
            // DateNavigator is applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DateNavigator), new FrameworkPropertyMetadata(typeof(DateNavigator)));
        }
        // This does nothing, but it causes the static constructor to run.
        public static void StaticInit() { if (UserDateChangedEvent == null) { } }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the date/time format used to display date and time when NavigationType is set to Day.
        /// </summary>
        public static readonly DependencyProperty DayDateFormatProperty =
            DependencyProperty.Register("DayDateFormat", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd, yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time when NavigationType is set to Day.
        /// </summary>
        public string DayDateFormat
        {
            get { return (string)GetValue(DayDateFormatProperty); }
            set { SetValue(DayDateFormatProperty, value); }
        }
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Month.
        /// </summary>
        public static readonly DependencyProperty MonthFromDateFormatProperty =
            DependencyProperty.Register("MonthFromDateFormat", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Month.
        /// </summary>
        public string MonthFromDateFormat
        {
            get { return (string)GetValue(MonthFromDateFormatProperty); }
            set { SetValue(MonthFromDateFormatProperty, value); }
        }
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Month.
        /// </summary>
        public static readonly DependencyProperty MonthToDateFormatProperty =
            DependencyProperty.Register("MonthToDateFormat", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Month.
        /// </summary>
        public string MonthToDateFormat
        {
            get { return (string)GetValue(MonthToDateFormatProperty); }
            set { SetValue(MonthToDateFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range is in the same month e.g. November 1 - 7.
        /// </summary>
        public static readonly DependencyProperty WeekFromDateFormat1Property =
            DependencyProperty.Register("WeekFromDateFormat1", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range is in the same month e.g. November 1 - 7.
        /// </summary>
        public string WeekFromDateFormat1
        {
            get { return (string)GetValue(WeekFromDateFormat1Property); }
            set { SetValue(WeekFromDateFormat1Property, value); }
        }
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range is in the same month e.g. November 1 - 7.
        /// </summary>
        public static readonly DependencyProperty WeekToDateFormat1Property =
            DependencyProperty.Register("WeekToDateFormat1", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("dd, yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range is in the same month e.g. November 1 - 7.
        /// </summary>
        public string WeekToDateFormat1
        {
            get { return (string)GetValue(WeekToDateFormat1Property); }
            set { SetValue(WeekToDateFormat1Property, value); }
        }

        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range is in different months of the same year e.g. October 30 - November 5.
        /// </summary>
        public static readonly DependencyProperty WeekFromDateFormat2Property =
            DependencyProperty.Register("WeekFromDateFormat2", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range is in different months of the same year e.g. October 30 - November 5.
        /// </summary>
        public string WeekFromDateFormat2
        {
            get { return (string)GetValue(WeekFromDateFormat2Property); }
            set { SetValue(WeekFromDateFormat2Property, value); }
        }
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range is in different months of the same year e.g. October 30 - November 5.
        /// </summary>
        public static readonly DependencyProperty WeekToDateFormat2Property =
            DependencyProperty.Register("WeekToDateFormat2", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd, yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range is in different months of the same year e.g. October 30 - November 5.
        /// </summary>
        public string WeekToDateFormat2
        {
            get { return (string)GetValue(WeekToDateFormat2Property); }
            set { SetValue(WeekToDateFormat2Property, value); }
        }

        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range spans different years e.g. December 30, 2011 - January 5, 2012.
        /// </summary>
        public static readonly DependencyProperty WeekFromDateFormat3Property =
            DependencyProperty.Register("WeekFromDateFormat3", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd, yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (From) when NavigationType is set to Week and the date range spans different years e.g. December 30, 2011 - January 5, 2012.
        /// </summary>
        public string WeekFromDateFormat3
        {
            get { return (string)GetValue(WeekFromDateFormat3Property); }
            set { SetValue(WeekFromDateFormat3Property, value); }
        }
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range spans different years e.g. December 30, 2011 - January 5, 2012.
        /// </summary>
        public static readonly DependencyProperty WeekToDateFormat3Property =
            DependencyProperty.Register("WeekToDateFormat3", typeof(string), typeof(DateNavigator), new UIPropertyMetadata("MMMM dd, yyyy"));
        /// <summary>
        /// Gets or sets the date/time format used to display date and time (To) when NavigationType is set to Week and the date range spans different years e.g. December 30, 2011 - January 5, 2012.
        /// </summary>
        public string WeekToDateFormat3
        {
            get { return (string)GetValue(WeekToDateFormat3Property); }
            set { SetValue(WeekToDateFormat3Property, value); }
        }

        /// <summary>
        /// Gets or sets whether only weekdays can be navigated to when NavigationType is set to Week. Default value is true.
        /// </summary>
        public static readonly DependencyProperty WeekDaysNavigationEnabledProperty =
            DependencyProperty.Register("WeekDaysNavigationEnabled", typeof(bool), typeof(DateNavigator), new UIPropertyMetadata(true));
        /// <summary>
        /// Gets or sets whether only weekdays can be navigated to when NavigationType is set to Week. Default value is true.
        /// </summary>
        public bool WeekDaysNavigationEnabled
        {
            get { return (bool)GetValue(WeekDaysNavigationEnabledProperty); }
            set { SetValue(WeekDaysNavigationEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command that navigates to the next date/range.
        /// </summary>
        public static RoutedCommand NextDateCommand = new RoutedCommand("NextDate", typeof(DateNavigator));
        /// <summary>
        /// Gets or sets the command that navigates to the previous date/range.
        /// </summary>
        public static RoutedCommand PreviousDateCommand = new RoutedCommand("PreviousDate", typeof(DateNavigator));

        /// <summary>
        /// Gets or sets date navigation type.
        /// </summary>
        public static readonly DependencyProperty NavigationTypeProperty =
            DependencyProperty.Register("NavigationType", typeof(eDateNavigationType), typeof(DateNavigator), new FrameworkPropertyMetadata(eDateNavigationType.Day, OnNavigationTypeChanged));

        /// <summary>
        /// Gets or sets start date for the date navigation.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime), typeof(DateNavigator), new FrameworkPropertyMetadata(DateTime.MinValue, OnStartDateChanged, OnCoerceStartDate));

        /// <summary>
        /// Gets or sets end date for the date navigation.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(DateNavigator), new FrameworkPropertyMetadata(DateTime.MinValue, OnEndDateChanged, OnCoerceEndDate));
        /// <summary>
        /// Identifies UserDateChanged routed event.
        /// </summary>
        public static readonly RoutedEvent UserDateChangedEvent = EventManager.RegisterRoutedEvent("UserDateChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DateNavigator));
        /// <summary>
        /// Occurs when user clicks on next/previous date and changes the enabled dates.
        /// </summary>
        public event RoutedEventHandler UserDateChanged
        {
            add { AddHandler(UserDateChangedEvent, value); }
            remove { RemoveHandler(UserDateChangedEvent, value); }
        }

        /// <summary>
        /// Occurs when UserDateChanged routed is raised. Override this method for your own custom behavior.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        protected virtual void OnUserDateChanged(RoutedEventArgs eventArgs)
        {
            RaiseEvent(eventArgs);
        }
        private void OnUserDateChanged()
        {
            RoutedEventArgs r = new RoutedEventArgs(UserDateChangedEvent);
            OnUserDateChanged(r);
        }

        /// <summary>
        /// Gets or sets whether calendar automatically adds packaged command handlers to the visual element. Default value is true.
        /// </summary>
        public static readonly DependencyProperty AutoDateNavigationProperty =
            DependencyProperty.Register("AutoDateNavigation", typeof(bool), typeof(DateNavigator), new FrameworkPropertyMetadata(true, OnAutoDateNavigationChanged));
        private static void OnAutoDateNavigationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                d.OnAutoDateNavigationChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        /// <summary>
        /// Called when AutoDateNavigation property is changed.
        /// </summary>
        /// <param name="oldValue">Old property value.</param>
        /// <param name="newValue">New property value.</param>
        protected virtual void OnAutoDateNavigationChanged(bool oldValue, bool newValue)
        {
            // Before initialization, OnInitialized adds the bindings according to the value at
            // that point. Acting here as well would add them twice.
            if (this.IsInitialized)
            {
                if (newValue)
                    AddNavigationCommandBindings();
                else
                    RemoveNavigationCommandBindings();
            }
        }
        /// <summary>
        /// Gets or sets whether calendar automatically adds packaged command handlers to the visual element. Default value is true.
        /// </summary>
        public bool AutoDateNavigation
        {
            get { return (bool)GetValue(AutoDateNavigationProperty); }
            set { SetValue(AutoDateNavigationProperty, value); }
        }

        /// <summary>
        /// These are kept as fields so Remove drops the same instances that were added, and so
        /// re-enabling reuses them.
        /// </summary>
        private CommandBinding _NextDateCommandBinding;
        private CommandBinding _PreviousDateCommandBinding;

        public static readonly DependencyProperty NavigationDelegateProperty = DependencyProperty.Register
            ("NavigationDelegate",
            typeof(Func<DateTime, DateTime>),
            typeof(DateNavigator),
            new FrameworkPropertyMetadata((Func<DateTime, DateTime>)null
                , new PropertyChangedCallback(OnNavigationDelegateChanged)));
        private static void OnNavigationDelegateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateNavigator)d).OnNavigationDelegateChanged(e);
        }
        protected virtual void OnNavigationDelegateChanged(DependencyPropertyChangedEventArgs e)
        {
            if (NavigationDelegateChanged != null)
            {
                // Raised only when there are subscribers, and it carries the new delegate value.
                NavigationDelegateChanged(this, new NavigationDeledateEventArgs(NavigationDelegate));
            }
        }
        public event EventHandler<NavigationDeledateEventArgs> NavigationDelegateChanged;

        /// <summary>
        /// Gets or sets delegate used to navigate to next and previous date.
        /// </summary>
        public Func<DateTime, DateTime> NavigationDelegate
        {
            get { return (Func<DateTime, DateTime>)GetValue(NavigationDelegateProperty); }
            set { SetValue(NavigationDelegateProperty, value); }
        }
        #region Implementation[Command Handlers]
        private void AddNavigationCommandBindings()
        {
            if (_NextDateCommandBinding == null)
                _NextDateCommandBinding = new CommandBinding(NextDateCommand, ExecuteNextDate, CanExecuteNextDate);
            if (_PreviousDateCommandBinding == null)
                _PreviousDateCommandBinding = new CommandBinding(PreviousDateCommand, ExecutePreviousDate, CanExecutePreviousDate);

            this.CommandBindings.Add(_NextDateCommandBinding);
            this.CommandBindings.Add(_PreviousDateCommandBinding);
        }
        private void RemoveNavigationCommandBindings()
        {
            this.CommandBindings.Remove(_NextDateCommandBinding);
            this.CommandBindings.Remove(_PreviousDateCommandBinding);
        }
        protected override void OnInitialized(EventArgs e)
        {
            // Runs before base.OnInitialized, so the bindings are in place by the time Initialized
            // is raised.
            if (AutoDateNavigation)
                AddNavigationCommandBindings();
            base.OnInitialized(e);
        }
        private void ExecuteNextDate(object sender, ExecutedRoutedEventArgs e)
        {
            if (NavigationType == eDateNavigationType.Day)
            {
                StartDate = StartDate.AddDays(1);
                // Reads the StartDate that was just assigned, so a Day range is always a single
                // day.
                EndDate = StartDate;
            }
            else if (NavigationType == eDateNavigationType.Month)
            {
                // Keeps the length of the current range, but a range as long as the start month is
                // treated as a whole month. Example: January 1 00:00 to January 31 23:59 is about
                // 31 days, which matches January. That gives February 1 to February 28 23:59 (or
                // 29 in a leap year) instead of running on into March.
                TimeSpan ts = EndDate.Subtract(StartDate);
                DateTime start = StartDate.AddMonths(1);
                DateTime end = start.Add(ts);
                if (Math.Round(ts.TotalDays) == ScheduleSettings.GetActiveCulture().Calendar.GetDaysInMonth(StartDate.Year, StartDate.Month))
                    end = start.AddMonths(1).AddMinutes(-1);
                StartDate = start;
                EndDate = end;
            }
            else if (NavigationType == eDateNavigationType.Week)
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                // The next block has the same length and begins the day after EndDate, because
                // StartDate + span equals EndDate. A Monday 00:00 to Sunday 00:00 range moves to
                // the following Monday to Sunday.
                DateTime start = StartDate.AddDays(1).Add(ts);
                DateTime end = EndDate.AddDays(1).Add(ts);
                // For a Monday-to-Friday range, the plain shift would land on Saturday to
                // Wednesday. This instead jumps to the next Monday and ends four days later,
                // taking the start's time of day.
                if (StartDate.DayOfWeek == DayOfWeek.Monday && EndDate.DayOfWeek == DayOfWeek.Friday && this.WeekDaysNavigationEnabled)
                {
                    start = StartDate.AddDays(7);
                    end = start.AddDays(4);
                }
                // StartDate goes first because EndDate is coerced against the current StartDate.
                StartDate = start;
                EndDate = end;
            }
            // Raised only from the navigation commands, after both dates are set. Assigning
            // StartDate or EndDate directly does not raise it.
            this.OnUserDateChanged();
            e.Handled = true;
        }
        private void CanExecuteNextDate(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled while StartDate is unset (DateTime.MinValue). Stepping back from MinValue
            // would make AddDays throw ArgumentOutOfRangeException.
            e.CanExecute = StartDate != DateTime.MinValue;
        }
        private void ExecutePreviousDate(object sender, ExecutedRoutedEventArgs e)
        {
            if (NavigationType == eDateNavigationType.Day)
            {
                StartDate = StartDate.AddDays(-1);
                EndDate = StartDate;
            }
            else if (NavigationType == eDateNavigationType.Month)
            {
                TimeSpan ts = EndDate.Subtract(StartDate);
                DateTime start = StartDate.AddMonths(-1);
                DateTime end = start.Add(ts);

                // This is treated as a whole month when it starts on the 1st and ends either on
                // the last day of its month or on the 1st of the following month. Example: March 1
                // to March 31 23:59 gives February 1 to the last minute of February, rather than
                // February 1 plus about 31 days.
                if (StartDate.Day == 1 && (EndDate.Day == ScheduleSettings.GetActiveCulture().Calendar.GetDaysInMonth(EndDate.Year, EndDate.Month) || (EndDate.Day == 1 && EndDate.AddDays(-1).Month == StartDate.Month)))
                    end = start.AddMonths(1).AddMinutes(-1);
                // Order matters here: if EndDate were assigned first, coercion would clamp it up
                // to the old, later StartDate.
                StartDate = start;
                EndDate = end;
            }
            else if (NavigationType == eDateNavigationType.Week)
            {
                // With the span negated, the previous block has the same length and ends the day
                // before the current StartDate.
                TimeSpan ts = EndDate.Subtract(StartDate).Negate();
                DateTime start = StartDate.AddDays(-1).Add(ts);
                DateTime end = EndDate.AddDays(-1).Add(ts);
                // This mirrors the forward case: a Monday-to-Friday range moves to the previous
                // Monday to Friday instead of landing on a weekend.
                if (StartDate.DayOfWeek == DayOfWeek.Monday && EndDate.DayOfWeek == DayOfWeek.Friday && this.WeekDaysNavigationEnabled)
                {
                    start = StartDate.AddDays(-7);
                    end = start.AddDays(4);
                }
                StartDate = start;
                EndDate = end;
            }
            this.OnUserDateChanged();
            e.Handled = true;
        }
        private void CanExecutePreviousDate(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = StartDate != DateTime.MinValue;
        }
        #endregion


        /// <summary>
        /// Gets or sets date navigation type.
        /// </summary>
        public eDateNavigationType NavigationType
        {
            get { return (eDateNavigationType)GetValue(NavigationTypeProperty); }
            set { SetValue(NavigationTypeProperty, value); }
        }
        private static void OnNavigationTypeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                d.OnNavigationTypeChanged((eDateNavigationType)e.OldValue, (eDateNavigationType)e.NewValue);
        }
        private void OnNavigationTypeChanged(eDateNavigationType oldValue, eDateNavigationType newValue)
        {
        } 
        #region Start Date
        /// <summary>
        /// Forwards to the virtual overload so derived classes can constrain StartDate.
        /// </summary>
        private static object OnCoerceStartDate(DependencyObject o, object value)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                return d.OnCoerceStartDate((DateTime)value);
            return value;
        }
        private static void OnStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                d.OnStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        /// <summary>
        /// Called when StartDate value needs coercing.
        /// </summary>
        /// <param name="value">Value to coerce</param>
        /// <returns>Coerced value</returns>
        protected virtual DateTime OnCoerceStartDate(DateTime value)
        {
            return value;
        }
        /// <summary>
        /// Called when StartDate property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // During navigation this runs once per assigned date, so the first refresh can still
            // see the old EndDate.
            UpdateDisplay();
        }

        /// <summary> 
        /// Gets or sets start date for the date navigation.
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }
        #endregion

        #region End Date
        private static object OnCoerceEndDate(DependencyObject o, object value)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                return d.OnCoerceEndDate((DateTime)value);
            return value;
        }
        private static void OnEndDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DateNavigator d = o as DateNavigator;
            if (d != null)
                d.OnEndDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        /// <summary>
        /// Called when EndDate value needs coercing.
        /// </summary>
        /// <param name="value">Value to coerce</param>
        /// <returns>Coerced value</returns>
        protected virtual DateTime OnCoerceEndDate(DateTime value)
        {
            // Clamps EndDate up to StartDate unless StartDate is unset. This runs only when
            // EndDate itself is set; moving StartDate later does not re-clamp it.
            if (this.StartDate != DateTime.MinValue && value < this.StartDate)
                value = this.StartDate;

            return value;
        }
        /// <summary>
        /// Called when EndDate property has changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnEndDateChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateDisplay();
        }

        /// <summary> 
        /// Gets or sets end date for the date navigation.
        /// </summary>
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }
        #endregion
        #endregion

        private void UpdateDisplay()
        {
            // Day needs only StartDate. Month and Week also need EndDate, and without it the
            // content is cleared.
            if (StartDate == DateTime.MinValue || (EndDate == DateTime.MinValue && this.NavigationType != eDateNavigationType.Day))
            {
                this.Content = null;
                return;
            }

            DateTime from = StartDate;
            DateTime to = EndDate;
            // EndDate is not re-coerced when StartDate moves past it, so the displayed range is
            // clamped here.
            if (to < from)
                to = from;

            // Formats with the active culture's DateTime format provider, falling back to the
            // culture itself when GetFormat returns null.
            IFormatProvider oDfi = ScheduleSettings.GetActiveCulture().GetFormat(typeof(DateTime)) as IFormatProvider;
            eDateNavigationType type = this.NavigationType;
            CultureInfo culture = ScheduleSettings.GetActiveCulture();
            if (type == eDateNavigationType.Day)
            {
                this.Content = from.ToString(this.DayDateFormat, oDfi ?? culture);
            }
            else if (type == eDateNavigationType.Month)
            {
                string fromDateFormat = this.MonthFromDateFormat;
                string toDateFormat = "";
                // The To part is shown only when the range crosses a year or spans more than one
                // month step. January 1 to February 1 shows only January, while January to March
                // shows both months.
                if (to.Year != from.Year || Math.Abs(to.Month - from.Month) > 1)
                    toDateFormat = this.MonthToDateFormat;

                string content = from.ToString(fromDateFormat, oDfi ?? culture);
                if (!String.IsNullOrEmpty(toDateFormat))
                    content += " - " + to.ToString(toDateFormat, oDfi ?? culture);
                
                this.Content = content;
            }
            else if (type == eDateNavigationType.Week)
            {
                // The format pair is chosen by whether the range stays in one month, stays in one
                // year or spans years, matching the Format1, Format2 and Format3 properties.
                if (from.Year == to.Year && from.Month == to.Month)
                    this.Content = from.ToString(this.WeekFromDateFormat1, oDfi ?? culture) + " - " + to.ToString(this.WeekToDateFormat1, oDfi ?? culture);
                else if (from.Year == to.Year)
                    this.Content = from.ToString(this.WeekFromDateFormat2, oDfi ?? culture) + " - " + to.ToString(this.WeekToDateFormat2, oDfi ?? culture);
                else
                    this.Content = from.ToString(this.WeekFromDateFormat3, oDfi ?? culture) + " - " + to.ToString(this.WeekToDateFormat3, oDfi ?? culture);
            }
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The format properties have no change callbacks, so changing any of them refreshes
            // the display here.
            if (e.Property == DayDateFormatProperty ||
                e.Property == MonthFromDateFormatProperty || e.Property == MonthToDateFormatProperty ||
                e.Property == WeekFromDateFormat1Property || e.Property == WeekFromDateFormat2Property || e.Property == WeekFromDateFormat3Property ||
                e.Property == WeekToDateFormat1Property || e.Property == WeekToDateFormat2Property || e.Property == WeekToDateFormat3Property)
                UpdateDisplay();

            base.OnPropertyChanged(e);
        }

        public static string DayDateFormatKey = "DayDateFormat";
        public static string MonthFromDateFormatKey = "MonthFromDateFormat";
        public static string MonthToDateFormatKey = "MonthToDateFormat";
        public static string WeekFromDateFormat1Key = "WeekFromDateFormat1";
        public static string WeekToDateFormat1Key = "WeekToDateFormat1";
        public static string WeekFromDateFormat2Key = "WeekFromDateFormat2";
        public static string WeekToDateFormat2Key = "WeekToDateFormat2";
        public static string WeekFromDateFormat3Key = "WeekFromDateFormat3";
        public static string WeekToDateFormat3Key = "WeekToDateFormat3";
    }
}
