/*
 * Shows appointments from a CalendarModel in day, week, month and timeline views, chosen through a
 * tab strip and the SelectedView property. In single mode the control uses four view elements
 * taken from its control template. When DisplayedOwners holds keys it switches to multi-calendar
 * mode and builds one view of each kind per owner into template panels, binding their dates,
 * selection and model back to its own properties. The date properties of the four views are kept
 * in step by change callbacks that act only while their own view is selected, and
 * SelectedAppointments is rebuilt from whichever views are active. Class handlers registered in
 * the static constructor route child events into instance methods, while model notifications and a
 * thread-pool timer for the current-time marker are posted onto the Dispatcher. OnApplyTemplate
 * must run before the view-specific methods can reach any view; until then several of them throw
 * or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using DevComponents.WpfSchedule.Model;
using DevComponents.WpfEditors;
using DevComponents.WpfSchedule.Extensions;
using DevComponents.WpfSchedule.Controls;
using DevComponents.WpfSchedule.Themes;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents a control that is used to view appointments within the day and week period. Requires CalendarModel to the parent item to work properly.
    /// </summary>
    public class CalendarView : ItemsControl
    {
        #region SelectedAppointments Dependency Property Member
        /// <summary>
        /// Read-only key, so only code in this assembly can assign SelectedAppointments, through
        /// the internal setter that UpdateSelectedAppointments uses. The default is one empty
        /// ReadOnlyCollection held in the metadata and shared by every instance. A control that has
        /// never refreshed its selection therefore reports zero items rather than null.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedAppointmentsPropertyKey = DependencyProperty.RegisterReadOnly("SelectedAppointments", typeof(ReadOnlyCollection<AppointmentView>),
                                                                                                                          typeof(CalendarView), new UIPropertyMetadata(new ReadOnlyCollection<AppointmentView>(new AppointmentView[] { }), OnSelectedAppointmentsChanged));
        /// <summary>
        /// Identifies the SelectedAppointments dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedAppointmentsProperty = SelectedAppointmentsPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets SelectedAppointments property.
        /// </summary>
        public ReadOnlyCollection<AppointmentView> SelectedAppointments
        {
            get { return (ReadOnlyCollection<AppointmentView>)GetValue(SelectedAppointmentsProperty); }
            internal set { SetValue(SelectedAppointmentsPropertyKey, value); }
        }

        /// <summary>
        /// SelectedAppointmentsProperty property changed handler.
        /// </summary>
        /// <param name="o">DependencyObject instance.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs that contains the event data.</param>
        private static void OnSelectedAppointmentsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Static callbacks in this class follow one pattern: cast the sender and forward typed
            // old and new values to the protected virtual instance method, which a derived class
            // can override. Senders that are not a CalendarView are ignored.
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnSelectedAppointmentsChanged((ReadOnlyCollection<AppointmentView>)e.OldValue, (ReadOnlyCollection<AppointmentView>)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when SelectedAppointmentsProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnSelectedAppointmentsChanged(ReadOnlyCollection<AppointmentView> oldValue, ReadOnlyCollection<AppointmentView> newValue)
        {
        }
        #endregion

        #region AllDayPanelVisibility Dependency Property Member

        /// <summary>
        /// No change callback. In multi-calendar mode the value is bound one way into each
        /// per-owner day and week view by CreateWeekCalendarDayView and CreateWeekCalendarWeekView,
        /// so hiding the all-day panel here hides it for every owner.
        /// </summary>
        public static readonly DependencyProperty AllDayPanelVisibilityProperty =
            DependencyProperty.Register("AllDayPanelVisibility", typeof(Visibility), typeof(CalendarView),
                                        new UIPropertyMetadata(Visibility.Visible));

        public Visibility AllDayPanelVisibility
        {
            get { return (Visibility)GetValue(AllDayPanelVisibilityProperty); }
            set { SetValue(AllDayPanelVisibilityProperty, value); }
        }

        #endregion

        #region CurrentTime Dependency Property Member
        /// <summary>
        /// Null by default, which means the marker follows the local clock through the auto-update
        /// timer. A value pins the marker to that instant and stops the timer; see
        /// OnCurrentTimeChanged.
        /// </summary>
        public static readonly DependencyProperty CurrentTimeProperty =
            DependencyProperty.Register("CurrentTime", typeof(DateTime?), typeof(CalendarView),
                                        new UIPropertyMetadata(null, OnCurrentTimeChanged));

        /// <summary>
        /// CurrentTimeProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnCurrentTimeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnCurrentTimeChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when CurrentTimeProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnCurrentTimeChanged(DateTime? oldValue, DateTime? newValue)
        {
            // Going back to null hands the marker back to the timer, but only while the marker is
            // visible. The new timer has a due time of 0, so the marker snaps back to the clock at
            // once. With a hidden marker no timer runs until CurrentTimeMarkerVisibility becomes
            // Visible.
            if (newValue == null)
            {
                if (CurrentTimeMarkerVisibility == Visibility.Visible)
                    StartCurrentTimeMarkerAutoUpdate();
            }
            else
            {
                // An explicit time stops the periodic refresh and pushes the pinned time to the
                // views once. Every later refresh would compute the same value, because
                // GetCurrentTime returns CurrentTime whenever it is set.
                StopCurrentTimeMarkerAutoUpdate();
                UpdateCurrentTimeMarker();
            }
        }

        /// <summary>
        /// Tells every view the control owns to redraw its current-time marker. In multi-calendar
        /// mode that means all per-owner views of all four kinds plus the shared timeline ruler. In
        /// single mode it means the four template views, skipping any the template lacks. All kinds
        /// are refreshed, not only the selected one, so a view reached by a later tab switch
        /// already shows the current position.
        /// </summary>
        private void UpdateCurrentTimeMarker()
        {
            if (IsMultiCalendar)
            {
                foreach (WeekCalendarView view in this.MultiCalendarDayViews)
                {
                    view.UpdateCurrentTimeMarker();
                }
                foreach (WeekCalendarView view in this.MultiCalendarWeekViews)
                {
                    view.UpdateCurrentTimeMarker();
                }
                foreach (MonthCalendarView view in this.MultiCalendarMonthViews)
                {
                    view.UpdateCurrentTimeMarker();
                }
                foreach (TimelineCalendarView view in this.MultiCalendarTimelineViews)
                {
                    view.UpdateCurrentTimeMarker();
                }
                // The ruler exists only when the template provides PART_TimelineRuler. It receives
                // the time directly from GetCurrentTime: the pinned CurrentTime or, when that is
                // null, DateTime.Now.
                if (_TimelineRuler != null)
                {
                    _TimelineRuler.CurrentTime = GetCurrentTime();
                }
            }
            else
            {
                if (this.DayView != null)
                    this.DayView.UpdateCurrentTimeMarker();
                if (this.WeekView != null)
                    this.WeekView.UpdateCurrentTimeMarker();
                if (this.MonthView != null)
                    this.MonthView.UpdateCurrentTimeMarker();
                if (this.TimelineView != null)
                    this.TimelineView.UpdateCurrentTimeMarker();
            }
        }

        /// <summary>
        /// Gets or sets the current time. Can be used to set explicit current time position when current time marker is shown in time-scaled calendar layout views.
        /// Passing null will hide current time position and will allow dynamic update of the current time marker. 
        /// </summary>
        public DateTime? CurrentTime
        {
            get { return (DateTime?)GetValue(CurrentTimeProperty); }
            set { SetValue(CurrentTimeProperty, value); }
        }
        #endregion
        #region CurrentTimeMarkerVisibility Dependency Property Member

        /// <summary>
        /// Collapsed by default, so no timer is created until the marker is made visible. The timer
        /// object itself is kept in the field below.
        /// </summary>
        public static readonly DependencyProperty CurrentTimeMarkerVisibilityProperty =
            DependencyProperty.Register("CurrentTimeMarkerVisibility", typeof(Visibility), typeof(CalendarView),
                                        new UIPropertyMetadata(Visibility.Collapsed, OnCurrentTimeMarkerVisibilityChanged));
        /// <summary>
        /// Non-null exactly while auto-update is running. StartCurrentTimeMarkerAutoUpdate checks
        /// it to avoid creating a second timer, and StopCurrentTimeMarkerAutoUpdate clears it
        /// before disposing.
        /// </summary>
        private Timer _CurrentTimeMarkerAutoUpdateTimer;

        /// <summary>
        /// CurrentTimeMarkerVisibilityProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnCurrentTimeMarkerVisibilityChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnCurrentTimeMarkerVisibilityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when CurrentTimeMarkerVisibilityProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnCurrentTimeMarkerVisibilityChanged(Visibility oldValue, Visibility newValue)
        {
            // The timer runs only in the one state where the marker must follow the clock:
            // visible, with no explicit CurrentTime. Every other combination stops it, including
            // Hidden or Collapsed, and Visible with a pinned time.
            if (newValue == Visibility.Visible && this.CurrentTime == null)
                this.StartCurrentTimeMarkerAutoUpdate();
            else
                this.StopCurrentTimeMarkerAutoUpdate();
        }

        /// <summary>
        /// Calling this more than once has no further effect, because an existing timer is kept as
        /// it is. Repeated visibility changes therefore never stack several timers.
        /// </summary>
        private void StartCurrentTimeMarkerAutoUpdate()
        {
            if (_CurrentTimeMarkerAutoUpdateTimer != null)
                return;
            // System.Threading.Timer fires at once (due time 0) and then every 6000 ms on a
            // thread-pool thread. That is why the callback only posts work to the Dispatcher and
            // never touches WPF objects itself.
            _CurrentTimeMarkerAutoUpdateTimer = new Timer(AutoUpdateCurrentTimerMarkerCallback, null, 0, 6000);
        }
        private void StopCurrentTimeMarkerAutoUpdate()
        {
            // The field is read into a local and cleared before Dispose. After this returns,
            // StartCurrentTimeMarkerAutoUpdate sees null and creates a fresh timer. Calling Stop
            // with no timer running only leaves the field null.
            Timer timer = _CurrentTimeMarkerAutoUpdateTimer;
            _CurrentTimeMarkerAutoUpdateTimer = null;
            if (timer != null)
                timer.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool thread. It posts the marker refresh to the control's Dispatcher at
        /// Normal priority so the views are changed only on the UI thread.
        /// </summary>
        private void AutoUpdateCurrentTimerMarkerCallback(object state)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(UpdateCurrentTimeMarker), null);
        }

        /// <summary>
        /// Adapter with the DispatcherOperationCallback shape (object in, object out) around the
        /// parameterless UpdateCurrentTimeMarker. The argument is ignored and null is returned.
        /// </summary>
        private object UpdateCurrentTimeMarker(object arg)
        {
            UpdateCurrentTimeMarker();
            return null;
        }
        /// <summary>
        /// Gets or sets whether current time marker is hidden or displayed. When current time marker is displayed to user and current time is not explicitly set then clock time in local computer is used.
        /// </summary>
        public Visibility CurrentTimeMarkerVisibility
        {
            get { return (Visibility)GetValue(CurrentTimeMarkerVisibilityProperty); }
            set { SetValue(CurrentTimeMarkerVisibilityProperty, value); }
        }

        #endregion

        #region TabStripVisibility Dependency Property Member

        /// <summary>
        /// No change callback; the control only stores the value, for whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty TabStripVisibilityProperty =
            DependencyProperty.Register("TabStripVisibility", typeof(Visibility), typeof(CalendarView),
                                        new UIPropertyMetadata(Visibility.Visible));

        public Visibility TabStripVisibility
        {
            get { return (Visibility)GetValue(TabStripVisibilityProperty); }
            set { SetValue(TabStripVisibilityProperty, value); }
        }

        #endregion

        #region VisualStyle Dependency Property Member
        /// <summary>
        /// Identifies the VisualStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty VisualStyleProperty = DependencyProperty.RegisterAttached("VisualStyle", typeof(eScheduleVisualStyle), typeof(CalendarView),
                                                                                                             new FrameworkPropertyMetadata(eScheduleVisualStyle.Office2007Blue, FrameworkPropertyMetadataOptions.Inherits, OnVisualStyleChanged));

        /// <summary>
        /// Gets the value for the VisualStyleProperty.
        /// </summary>
        /// <param name="target">DependencyObject to get value from.</param>
        /// <returns>Value of the Property.</returns>
        public static eScheduleVisualStyle GetVisualStyle(DependencyObject target)
        {
            return (eScheduleVisualStyle)target.GetValue(VisualStyleProperty);
        }

        /// <summary>
        /// Sets the value for the VisualStyleProperty.
        /// </summary>
        /// <param name="target">DependencyObject to set value on.</param>
        /// <param name="value">Value to set.</param>
        public static void SetVisualStyle(DependencyObject target, eScheduleVisualStyle value)
        {
            target.SetValue(VisualStyleProperty, value);
        }

        /// <summary>
        /// VisualStyleProperty property changed handler.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnVisualStyleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Unpacks the typed values for the private overload. The property is registered with
            // Inherits, so this runs for any element in the tree whose inherited value changes,
            // not only for CalendarView.
            OnVisualStyleChanged(o, (eScheduleVisualStyle)e.OldValue, (eScheduleVisualStyle)e.NewValue);
        }

        /// <summary>
        /// VisualStyleProperty property changed handler.
        /// </summary>
        /// <param name="o">DependencyObject instance.</param>
        /// <param name="oldValue">Old property value.</param>
        /// <param name="newValue">New property value.</param>
        private static void OnVisualStyleChanged(DependencyObject o, eScheduleVisualStyle oldValue, eScheduleVisualStyle newValue)
        {
            // Only CalendarView instances derive EffectiveStyle; descendants that inherit
            // VisualStyle are ignored here. In design mode EffectiveStyle keeps its current value.
            // Example: Office2010Black gives Office2010, while Office2007Blue, or any value other
            // than the three Office2010 ones, gives Office2007.
            if (o is CalendarView)
            {
                CalendarView element = (CalendarView)o;
                if (element.IsDesignMode)
                    return;
                if (newValue == eScheduleVisualStyle.Office2010Silver || newValue == eScheduleVisualStyle.Office2010Blue || newValue == eScheduleVisualStyle.Office2010Black)
                    element.EffectiveStyle = eEffectiveScheduleStyle.Office2010;
                else
                    element.EffectiveStyle = eEffectiveScheduleStyle.Office2007;
            }
        }

        /// <summary>
        /// Gets or sets the VisualStyle property. Setting this property automatically changes EffectiveStyle to appropriate value. Default value is Office2007Blue.
        /// </summary>
        public eScheduleVisualStyle VisualStyle
        {
            get
            {
                return GetVisualStyle(this);
            }
            set
            {
                SetVisualStyle(this, value);
            }
        }
        #endregion

        #region EffectiveStyle Property

        /// <summary>
        /// Read-only key whose internal setter is used by OnVisualStyleChanged, so the value moves
        /// between Office2007 and Office2010 only as VisualStyle changes. The default Office2007
        /// matches the default VisualStyle, Office2007Blue.
        /// </summary>
        private static readonly DependencyPropertyKey EffectiveStylePropertyKey =
            DependencyProperty.RegisterReadOnly("EffectiveStyle", typeof(eEffectiveScheduleStyle), typeof(CalendarView),
                                                new UIPropertyMetadata(eEffectiveScheduleStyle.Office2007, OnEffectiveStyleChanged));

        /// <summary>
        /// Identifies the EffectiveStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EffectiveStyleProperty = EffectiveStylePropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the effective style of the control.
        /// </summary>
        public eEffectiveScheduleStyle EffectiveStyle
        {
            get { return (eEffectiveScheduleStyle)GetValue(EffectiveStyleProperty); }
            internal set { SetValue(EffectiveStylePropertyKey, value); }
        }

        private static void OnEffectiveStyleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnEffectiveStyleChanged((eEffectiveScheduleStyle)e.OldValue, (eEffectiveScheduleStyle)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when EffectiveStyleProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnEffectiveStyleChanged(eEffectiveScheduleStyle oldValue, eEffectiveScheduleStyle newValue)
        {
        }
        #endregion

        #region MonthView ToolTip
        /// <summary>
        /// Identifies the MonthViewToolTipEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthViewToolTipEnabledProperty =
            DependencyProperty.Register("MonthViewToolTipEnabled", typeof(bool), typeof(CalendarView),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether appointment pop-up ToolTip in month view is shown.
        /// </summary>
        public bool MonthViewToolTipEnabled
        {
            // Each view kind (month, day, week, timeline) has its own ToolTip switch, all
            // defaulting to true. No change callback runs for them in this class.
            get { return (bool)GetValue(MonthViewToolTipEnabledProperty); }
            set { SetValue(MonthViewToolTipEnabledProperty, value); }
        }
        #endregion

        #region DayView ToolTip
        /// <summary>
        /// Identifies the DayViewToolTipEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty DayViewToolTipEnabledProperty =
            DependencyProperty.Register("DayViewToolTipEnabled", typeof(bool), typeof(CalendarView),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether appointment pop-up ToolTip in Day View is shown.
        /// </summary>
        public bool DayViewToolTipEnabled
        {
            get { return (bool)GetValue(DayViewToolTipEnabledProperty); }
            set { SetValue(DayViewToolTipEnabledProperty, value); }
        }
        #endregion

        #region WeekView ToolTip
        /// <summary>
        /// Identifies the WeekViewToolTipEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekViewToolTipEnabledProperty =
            DependencyProperty.Register("WeekViewToolTipEnabled", typeof(bool), typeof(CalendarView),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether appointment pop-up ToolTip in Week View is shown.
        /// </summary>
        public bool WeekViewToolTipEnabled
        {
            get { return (bool)GetValue(WeekViewToolTipEnabledProperty); }
            set { SetValue(WeekViewToolTipEnabledProperty, value); }
        }
        #endregion

        #region TimelineView ToolTip
        /// <summary>
        /// Identifies the TimelineViewToolTipEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineViewToolTipEnabledProperty =
            DependencyProperty.Register("TimelineViewToolTipEnabled", typeof(bool), typeof(CalendarView),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether appointment pop-up ToolTip in Timeline View is shown.
        /// </summary>
        public bool TimelineViewToolTipEnabled
        {
            get { return (bool)GetValue(TimelineViewToolTipEnabledProperty); }
            set { SetValue(TimelineViewToolTipEnabledProperty, value); }
        }
        #endregion

        #region EnableMultiUserDragDrop DependencyProperty

        /// <summary>
        /// Identifies EnableMultiUserDragDrop dependency property.
        /// </summary>
        public static readonly DependencyProperty EnableMultiUserDragDropProperty =
            DependencyProperty.Register("EnableMultiUserDragDrop", typeof(bool), typeof(CalendarView), new UIPropertyMetadata(true));

        /// <summary>
        /// Indicates whether drag & drop between users/resources is enabled. Default value is true which allows end-user to drag appointment to another resource.
        /// </summary>
        [Description("Indicates whether drag & drop between users/resources is enabled. Default value is true which allows end-user to drag appointment to another resource.")]
        public bool EnableMultiUserDragDrop
        {
            // Defaults to true and has no change callback here; the value is only stored on the
            // control.
            get { return (bool)GetValue(EnableMultiUserDragDropProperty); }
            set { SetValue(EnableMultiUserDragDropProperty, value); }
        }
        #endregion

        #region CondensedTimelineHeight

        /// <summary>
        /// Identifies CondensedTimelineHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty CondensedTimelineHeightProperty =
            DependencyProperty.Register("CondensedTimelineHeight", typeof(double), typeof(CalendarView), new UIPropertyMetadata(Double.NaN));

        /// <summary>
        /// Gets or sets the height of the condensed timeline that is displayed at the top of the Timeline View.
        /// </summary>
        public double CondensedTimelineHeight
        {
            // NaN by default, meaning no explicit height. The value is bound one way into each
            // per-owner timeline view by CreateTimelineCalendarView, and ClearTimelineCalendarView
            // removes that binding again.
            get { return (double)GetValue(CondensedTimelineHeightProperty); }
            set { SetValue(CondensedTimelineHeightProperty, value); }
        }
        #endregion

        #region CondensedViewStartDate

        /// <summary>
        /// Identifies CondensedViewStartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty CondensedViewStartDateProperty =
            DependencyProperty.Register("CondensedViewStartDate", typeof(DateTime), typeof(CalendarView), new UIPropertyMetadata(DateTime.Today.AddDays(-15), OnCondensedViewStartDateChanged));

        /// <summary>
        /// CondensedViewStartDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnCondensedViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnCondensedViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when CondensedViewStartDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnCondensedViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Both condensed bounds trigger the same two updates. The condensed connector gets the
            // new range, but only when it exists and the range is valid; see
            // UpdateCondensedConnector. The timeline scroll bar is rescaled, but only while
            // Timeline is the selected view.
            UpdateCondensedConnector();
            UpdateTimelineScrollBar();
        }

        /// <summary>
        /// Gets or sets the date that Condensed Timeline view will display from.
        /// </summary>
        public DateTime CondensedViewStartDate
        {
            // The default of Today minus 15 days is computed once, when the type is initialized,
            // not per instance. A process that runs past midnight keeps the original date as the
            // default for controls created later.
            get { return (DateTime)GetValue(CondensedViewStartDateProperty); }
            set { SetValue(CondensedViewStartDateProperty, value); }
        }
        #endregion

        #region CondensedViewEndDate

        /// <summary>
        /// Identifies CondensedViewEndDate dependency property.
        /// </summary>
        public static readonly DependencyProperty CondensedViewEndDateProperty =
            DependencyProperty.Register("CondensedViewEndDate", typeof(DateTime), typeof(CalendarView),
                                        new UIPropertyMetadata(DateTime.Today.AddDays(15), OnCondensedViewEndDateChanged, OnCoerceCondensedViewEndDate));

        /// <summary>
        /// Called when CondensedViewEndDateProperty should be coerced to new value.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static object OnCoerceCondensedViewEndDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceCondensedViewEndDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// CondensedViewEndDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnCondensedViewEndDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnCondensedViewEndDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Coerces the OnCoerceCondensedViewEndDate property value.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value</returns>
        protected virtual DateTime OnCoerceCondensedViewEndDate(DateTime value)
        {
            // Identity coercion: the end is not forced after the start here.
            // UpdateCondensedConnector therefore checks end > start itself before passing a range
            // on.
            return value;
        }

        /// <summary>
        /// Gets called when CondensedViewEndDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnCondensedViewEndDateChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateCondensedConnector();
            UpdateTimelineScrollBar();
        }

        /// <summary>
        /// Gets or sets the date that Condensed Timeline view will display up to.
        /// </summary>
        public DateTime CondensedViewEndDate
        {
            // The default of Today plus 15 days is also fixed when the type initializes. Together
            // with the start default it forms a 30-day (720-hour) range around that day.
            get { return (DateTime)GetValue(CondensedViewEndDateProperty); }
            set { SetValue(CondensedViewEndDateProperty, value); }
        }
        #endregion

        #region DateNavigationVisibility Dependency Property Member

        /// <summary>
        /// No change callback; the control only stores the value.
        /// </summary>
        public static readonly DependencyProperty DateNavigationVisibilityProperty =
            DependencyProperty.Register("DateNavigationVisibility", typeof(Visibility), typeof(CalendarView),
                                        new UIPropertyMetadata(Visibility.Visible));

        public Visibility DateNavigationVisibility
        {
            get { return (Visibility)GetValue(DateNavigationVisibilityProperty); }
            set { SetValue(DateNavigationVisibilityProperty, value); }
        }

        #endregion

        #region LabelTimeSlot

        /// <summary>
        /// Identifies LabelTimeSlots dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelTimeSlotsProperty =
            DependencyProperty.RegisterAttached("LabelTimeSlots", typeof(bool), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                                                                              OnLabelTimeSlotsChanged, OnCoerceLabelTimeSlots));

        /// <summary>
        /// Gets or sets whether custom time slots are labeled.
        /// </summary>
        public bool LabelTimeSlots
        {
            // Instance wrapper over the attached accessors. A value set on the control reaches
            // descendant elements through FrameworkPropertyMetadataOptions.Inherits, and
            // AffectsRender requests a new render pass whenever it changes.
            get { return GetLabelTimeSlots(this); }
            set { SetLabelTimeSlots(this, value); }
        }

        /// <summary>
        /// Called when LabelTimeSlotsProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="e">Event data.</param>
        private static object OnCoerceLabelTimeSlots(DependencyObject o, object value)
        {
            // Coercion goes to the virtual OnCoerceLabelTimeSlots only when the element is a
            // CalendarView. On any other element that carries the value, the value passes through
            // unchanged.
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceLabelTimeSlots((bool)value);
            }
            return value;
        }
        /// <summary>
        /// Gets called when OnCoerceLabelTimeSlots property should be coerced in order to update the view. This method
        /// is called before OnLabelTimeSlotsChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual bool OnCoerceLabelTimeSlots(bool value)
        {
            return value;
        }

        /// <summary>
        /// Gets the value of the LabelTimeSlots property. This property returns whether custom time slots are to be labeled or not.
        /// When this property is set to true Subject, StartTime and EndTime of the appointments are shown. When false just the graphical bar of the appointment is shown.
        /// </summary>
        /// <param name="target">DependencyObject to set property on.</param>
        /// <returns>Value of the property.</returns>
        public static bool GetLabelTimeSlots(DependencyObject target)
        {
            return (bool)target.GetValue(LabelTimeSlotsProperty);
        }

        /// <summary>
        /// Sets the value of the LabelTimeSlots property. This property controls whether custom time slots are to be labeled or not.
        /// When this property is set to true Subject, StartTime and EndTime of the appointments are shown. When false just the graphical bar of the appointment is shown.
        /// </summary>
        /// <param name="target">DependencyObject to set property on.</param>
        /// <param name="value">Value of the property to set.</param>
        public static void SetLabelTimeSlots(DependencyObject target, bool value)
        {
            target.SetValue(LabelTimeSlotsProperty, value);
        }

        /// <summary>
        /// LabelTimeSlotsProperty property changed handler.
        /// </summary>
        /// <param name="obj">DependencyObject instance.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnLabelTimeSlotsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnLabelTimeSlotsChanged(o, (bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Empty: a change does nothing in this class beyond the render pass requested by
        /// AffectsRender.
        /// </summary>
        private static void OnLabelTimeSlotsChanged(DependencyObject o, bool oldValue, bool newValue)
        {
        }
        #endregion

        #region Is24HourFormat

        /// <summary>
        /// Identifies the Is24HourFormat dependency property.
        /// </summary>
        public static readonly DependencyProperty Is24HourFormatProperty =
            DependencyProperty.RegisterAttached("Is24HourFormat", typeof(bool), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                                                                              OnIs24HourFormatChanged, OnCoerceIs24HourFormat)
                );

        /// <summary>
        /// Gets or sets whether time is displayed in 24 hour format.
        /// </summary>
        public bool Is24HourFormat
        {
            // Inherited like LabelTimeSlots, defaulting to true, so descendants read the control's
            // setting unless they set their own value.
            get { return GetIs24HourFormat(this); }
            set { SetIs24HourFormat(this, value); }
        }

        /// <summary>
        /// Called when Is24HourFormatProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="e">Event data.</param>
        private static object OnCoerceIs24HourFormat(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceIs24HourFormat((bool)value);
            }
            return value;
        }
        /// <summary>
        /// Gets called when Is24HourFormat property should be coerced in order to update the view. This method
        /// is called before OnIs24HourFormatChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual bool OnCoerceIs24HourFormat(bool value)
        {
            return value;
        }

        /// <summary>
        /// Gets the value for the Is24HourFormatProperty.
        /// </summary>
        /// <param name="target">DependencyObject to get value from.</param>
        /// <returns>Value of the Property.</returns>
        public static bool GetIs24HourFormat(DependencyObject target)
        {
            return (bool)target.GetValue(Is24HourFormatProperty);
        }

        /// <summary>
        /// Sets the value for the Is24HourFormatProperty.
        /// </summary>
        /// <param name="target">DependencyObject to set value on.</param>
        /// <param name="value">Value to set.</param>
        public static void SetIs24HourFormat(DependencyObject target, bool value)
        {
            target.SetValue(Is24HourFormatProperty, value);
        }

        /// <summary>
        /// Is24HourFormatProperty property changed handler.
        /// </summary>
        /// <param name="obj">DependencyObject instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnIs24HourFormatChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnIs24HourFormatChanged(o, (bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Empty: apart from the render pass requested by AffectsRender, a change does nothing
        /// here.
        /// </summary>
        private static void OnIs24HourFormatChanged(DependencyObject o, bool oldValue, bool newValue)
        {
        }
        #endregion

        #region TimeSlotDuration

        /// <summary>
        /// Identifies the TimeSlotDuration dependency property.
        /// </summary>
        public static readonly DependencyProperty TimeSlotDurationProperty =
            DependencyProperty.RegisterAttached("TimeSlotDuration", typeof(int), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits,
                                                                              OnTimeSlotDurationChanged, OnCoerceTimeSlotDuration)
                );

        /// <summary>
        /// Gets or sets the duration of the single time slot in minutes.
        /// </summary>
        public int TimeSlotDuration
        {
            // Minutes per time slot, default 30, inherited by descendant elements. On a
            // CalendarView every assigned value passes through VerifyTimeSlotDuration during
            // coercion.
            get { return GetTimeSlotDuration(this); }
            set { SetTimeSlotDuration(this, value); }
        }

        /// <summary>
        /// Called when TimeSlotDurationProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="e">Event data.</param>
        private static object OnCoerceTimeSlotDuration(DependencyObject o, object value)
        {
            // Only a CalendarView runs VerifyTimeSlotDuration. A value set directly on another
            // element that carries this attached property is not coerced.
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceTimeSlotDuration((int)value);
            }
            return value;
        }
        /// <summary>
        /// Gets called when TimeSlotDuration property should be coerced in order to update the view. This method
        /// is called before OnTimeSlotDurationChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual int OnCoerceTimeSlotDuration(int value)
        {
            return VerifyTimeSlotDuration(value);
        }

        /// <summary>
        /// Forces any nonzero value to a divisor of 60 between 2 and 60 minutes: a value that does
        /// not divide 60 becomes 30, then the range is clamped. Examples: 45 gives 60 % 45 = 15, so
        /// 30; 15 is kept; 90 gives 60 % 90 = 60, so 30; 1 divides 60 but is below 2, so 2; -5
        /// leaves remainder 0 and is clamped to 2. ScrollToTimeInternal and EnsureVisible divide 60
        /// by this duration, so the divisor rule keeps the number of slots per hour whole.
        /// </summary>
        internal static int VerifyTimeSlotDuration(int value)
        {
            if (60 % value != 0)
                value = 30;
            if (value > 60)
                value = 60;
            else if (value < 2)
                value = 2;
            return value;
        }

        /// <summary>
        /// Gets the value for the TimeSlotDurationProperty.
        /// </summary>
        /// <param name="target">DependencyObject to get value from.</param>
        /// <returns>Value of the Property.</returns>
        public static int GetTimeSlotDuration(DependencyObject target)
        {
            return (int)target.GetValue(TimeSlotDurationProperty);
        }

        /// <summary>
        /// Sets the value for the TimeSlotDurationProperty.
        /// </summary>
        /// <param name="target">DependencyObject to set value on.</param>
        /// <param name="value">Value to set.</param>
        public static void SetTimeSlotDuration(DependencyObject target, int value)
        {
            target.SetValue(TimeSlotDurationProperty, value);
        }

        /// <summary>
        /// TimeSlotDurationProperty property changed handler.
        /// </summary>
        /// <param name="obj">DependencyObject instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnTimeSlotDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnTimeSlotDurationChanged(o, (int)e.OldValue, (int)e.NewValue);
        }

        /// <summary>
        /// Empty: changes need no action here beyond the render pass from AffectsRender.
        /// </summary>
        private static void OnTimeSlotDurationChanged(DependencyObject o, int oldValue, int newValue)
        {
        }

        #endregion

        #region IsMultiCalendar ReadOnly DependencyProperty

        /// <summary>
        /// Read-only flag set through the internal setter by OnDisplayedOwnersChanged and
        /// DisplayedOwnersCollectionChanged. They make it true when DisplayedOwners has at least
        /// one key and false otherwise. Nearly every routing method branches on it, choosing
        /// between the template views and the per-owner lists.
        /// </summary>
        private static readonly DependencyPropertyKey IsMultiCalendarPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMultiCalendar", typeof(bool), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies IsMultiCalendar dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMultiCalendarProperty =
            IsMultiCalendarPropertyKey.DependencyProperty;

        /// <summary>
        /// Indicates whether Multi-Calendar is enabled. Multi-Calendar is enabled by setting DisplayedOwners (UsersOrResources) property with array of resources/users.
        /// </summary>
        public bool IsMultiCalendar
        {
            get { return (bool)GetValue(IsMultiCalendarProperty); }
            internal set { SetValue(IsMultiCalendarPropertyKey, value); }
        }
        #endregion

        #region IsMultiScrollableCalendar ReadOnly DependencyProperty

        /// <summary>
        /// Set by OnViewSizeChanged: true when ViewSize is a number, false when it is NaN. While it
        /// is true, no per-owner day or week view gets a visible vertical scroll bar (see
        /// UpdateMultiCalendarControls), and ScrollToTimeInternal scrolls the template's shared
        /// scroll viewer.
        /// </summary>
        private static readonly DependencyPropertyKey IsMultiScrollableCalendarPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMultiScrollableCalendar", typeof(bool), typeof(CalendarView),
                                                new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies IsMultiScrollableCalendar dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMultiScrollableCalendarProperty =
            IsMultiScrollableCalendarPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the value indicating whether calendar in multi-calendar mode is scrollable. This propery is automatically set to true whenever ViewSize is set.
        /// </summary>
        public bool IsMultiScrollableCalendar
        {
            get { return (bool)GetValue(IsMultiScrollableCalendarProperty); }
            internal set { SetValue(IsMultiScrollableCalendarPropertyKey, value); }
        }

        #endregion

        #region ViewSize DependencyProperty

        /// <summary>
        /// Identifies ViewSize property.
        /// </summary>
        public static readonly DependencyProperty ViewSizeProperty =
            DependencyProperty.Register("ViewSize", typeof(double), typeof(CalendarView), new UIPropertyMetadata(Double.NaN, OnViewSizeChanged, OnCoerceViewSize));

        /// <summary>
        /// Routes coercion to the virtual OnCoerceViewSize. The property is registered only on
        /// CalendarView, so the cast normally succeeds; anything else passes through unchanged.
        /// </summary>
        private static object OnCoerceViewSize(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceViewSize((double)value);
            }
            return value;
        }

        private static void OnViewSizeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnViewSizeChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when the OnCoerceViewSizeProperty needs to be changed.
        /// </summary>
        /// <param name="value">Function calls with dependency property value set.</param>
        /// <returns>Value to be eventually used by the dependency property.</returns>
        protected virtual double OnCoerceViewSize(double value)
        {
            // Infinite sizes become NaN (auto-size), NaN is kept, and any finite value below 1 is
            // raised to 1. Examples: 0 or -40 give 1, 250 stays 250, and PositiveInfinity gives
            // NaN.
            if (Double.IsInfinity(value) || Double.IsPositiveInfinity(value) || Double.IsNegativeInfinity(value))
                value = Double.NaN;
            else if (!Double.IsNaN(value))
            {
                if (value < 1)
                    value = 1;
            }
            return value;
        }

        /// <summary>
        /// Gets called when viewSizeProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnViewSizeChanged(double oldValue, double newValue)
        {
            // IsMultiScrollableCalendar just mirrors whether the coerced size is a number.
            if (Double.IsNaN(newValue))
            {
                IsMultiScrollableCalendar = false;
            }
            else
            {
                IsMultiScrollableCalendar = true;
            }
            // UpdateViewSize runs only when both the old and the new value are numbers, that is,
            // when an explicit size changes. A switch between NaN and a number only updates
            // IsMultiScrollableCalendar here; the per-owner views take the size the next time
            // UpdateMultiCalendarControls runs.
            if (!Double.IsNaN(oldValue) && !Double.IsNaN(newValue))
            {
                UpdateViewSize();
            }
        }

        /// <summary>
        /// Applies ViewSize to every per-owner view: Width for day, week and month views and Height
        /// for timeline views. When ViewSize is NaN it clears the local value instead, so the view
        /// sizes itself. It indexes all four lists by owner position, so it relies on
        /// SyncViewsCount having made each list exactly as long as DisplayedOwners.
        /// </summary>
        private void UpdateViewSize()
        {
            int lastIndex = this.DisplayedOwners.Count - 1;
            double viewSize = this.ViewSize;
            for (int i = 0; i <= lastIndex; i++)
            {
                if (_DayViews != null)
                {
                    WeekCalendarView view = _DayViews[i];
                    // Only the last owner's view may show a vertical scroll bar, and only when the
                    // calendar is not in scrollable mode. Because this method runs only with a
                    // numeric ViewSize, IsMultiScrollableCalendar is true here, so every view gets
                    // Hidden.
                    view.VerticalScrollBarVisibility = (i == lastIndex && !this.IsMultiScrollableCalendar ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden);
                    if (Double.IsNaN(viewSize))
                        view.ClearValue(WidthProperty);
                    else
                        view.Width = viewSize;
                }

                if (_WeekViews != null)
                {
                    WeekCalendarView view = _WeekViews[i];
                    view.VerticalScrollBarVisibility = (i == lastIndex && !this.IsMultiScrollableCalendar ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden);
                    if (Double.IsNaN(viewSize))
                        view.ClearValue(WidthProperty);
                    else
                        view.Width = viewSize;
                }

                if (_MonthViews != null)
                {
                    if (Double.IsNaN(viewSize))
                        _MonthViews[i].ClearValue(WidthProperty);
                    else
                        _MonthViews[i].Width = viewSize;
                }

                if (_TimelineViews != null)
                {
                    // For timeline views the size goes to Height rather than Width.
                    // UpdateMultiCalendarControls applies the same size to MinHeight instead.
                    if (Double.IsNaN(viewSize))
                        _TimelineViews[i].ClearValue(HeightProperty);
                    else
                        _TimelineViews[i].Height = viewSize;
                }

            }
        }

        /// <summary>
        /// Gets or sets the size of the view when multi-calendar mode is on. This property controls the size of the day/week view in multi-calendar mode.
        /// By default this setting is NaN and the view will auto-size based on number of displayed owners/resources. 
        /// </summary>
        public double ViewSize
        {
            get { return (double)GetValue(ViewSizeProperty); }
            set { SetValue(ViewSizeProperty, value); }
        }
        #endregion

        #region DisplayedOwners DependencyProperty

        /// <summary>
        /// Identifies DisplayedOwners dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayedOwnersProperty =
            DependencyProperty.Register("DisplayedOwners", typeof(ObservableCollection<string>), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null, OnDisplayedOwnersChanged));

        private static void OnDisplayedOwnersChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnDisplayedOwnersChanged((ObservableCollection<string>)e.OldValue, (ObservableCollection<string>)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when DisplayedOwnersProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnDisplayedOwnersChanged(ObservableCollection<string> oldValue, ObservableCollection<string> newValue)
        {
            // Moves the CollectionChanged subscription from the old collection to the new one.
            // Later Add, Remove or Clear calls on the current collection then keep IsMultiCalendar
            // and the per-owner views in step, and the old collection no longer reaches this
            // control.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= DisplayedOwnersCollectionChanged;
            }
            if (newValue != null)
            {
                newValue.CollectionChanged += DisplayedOwnersCollectionChanged;
                // An empty new collection clears IsMultiCalendar, as null or emptying it does.
                if (newValue.Count > 0)
                {
                    IsMultiCalendar = true;
                }
                else
                {
                    IsMultiCalendar = false;
                }
            }
            else
            {
                IsMultiCalendar = false;
            }

            // Before the template is applied there are no panels to fill. OnApplyTemplate calls
            // UpdateMultiCalendarControls itself once the panels are known.
            if (_TemplateApplied)
            {
                UpdateMultiCalendarControls();
            }
        }

        /// <summary>
        /// Recomputes IsMultiCalendar from the current count on every add, remove or reset, then
        /// rebuilds the per-owner views. It also runs before the template is applied. In that case
        /// UpdateMultiCalendarControls returns early (owners present, no panels) or empties the
        /// lists (no owners), because the panel fields are still null.
        /// </summary>
        private void DisplayedOwnersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (DisplayedOwners != null && DisplayedOwners.Count > 0)
            {
                this.IsMultiCalendar = true;
            }
            else
            {
                this.IsMultiCalendar = false;
            }
            this.UpdateMultiCalendarControls();
        }

        /// <summary>
        /// Gets or sets the displayed owners that will be displayed when multi-calendar mode is used. Multi-calendar mode is activated when this collection contains one or more ids of users/resources
        /// that calendar should show in multi-sided manner.
        /// </summary>
        public ObservableCollection<string> DisplayedOwners
        {
            get
            {
                // Creates the collection lazily when the value is null and
                // DependencyExtensions.IsUnsetValue returns true for this property. It stores the
                // collection with SetValue, which runs OnDisplayedOwnersChanged and subscribes to
                // it. Callers can therefore Add keys to a fresh control without assigning a
                // collection first. Reading the property can change state: the first read on a
                // fresh control stores a new empty collection.
                ObservableCollection<string> list = (ObservableCollection<string>)GetValue(DisplayedOwnersProperty);
                if (list == null && DependencyExtensions.IsUnsetValue(DisplayedOwnersProperty, this, true))
                {
                    list = new ObservableCollection<string>();
                    SetValue(DisplayedOwnersProperty, list);
                }
                return list;
            }
            set { SetValue(DisplayedOwnersProperty, value); }
        }
        #endregion

        #region StartTime DependencyProperty

        /// <summary>
        /// Identifies StartTime dependency property.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.RegisterAttached("StartTime", typeof(DateTime?), typeof(CalendarView),
                                                new UIPropertyMetadata(null, OnStartTimeChanged));

        /// <summary>
        /// Gets the value of the StartTime attached property.
        /// </summary>
        /// <param name="target">Item to get property value from.</param>
        /// <returns>Property value or NULL when item is not contained within the calendar view.</returns>
        public static DateTime? GetStartTime(UIElement target)
        {
            return (DateTime?)target.GetValue(StartTimeProperty);
        }

        /// <summary>
        /// Sets the value of the StartTime attached property.
        /// </summary>
        /// <param name="target">Item to set property value to.</param>
        /// <param name="value">Value of the property to set.</param>
        public static void SetStartTime(UIElement target, DateTime? value)
        {
            target.SetValue(StartTimeProperty, value);
        }

        private static void OnStartTimeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The callback casts the target to UIElement, matching the UIElement-typed
            // GetStartTime and SetStartTime accessors.
            OnStartTimeChanged((UIElement)o, (DateTime?)e.OldValue, (DateTime?)e.NewValue);
        }

        private static void OnStartTimeChanged(UIElement o, DateTime? oldValue, DateTime? newValue)
        {
            // Any start change recomputes IsAllDayEvent from the new start and the current end. It
            // then bubbles ItemTimeChanged from the item, and the enclosing CalendarView's class
            // handler passes the item to UpdateCustomItem.
            UpdateIsAllDayEvent(o, newValue, GetEndTime(o));
            o.RaiseEvent(new RoutedEventArgs(ItemTimeChangedEvent));
        }
        #endregion

        #region EndTime DependencyProperty

        /// <summary>
        /// Identifies the EndTime dependency property.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.RegisterAttached("EndTime", typeof(DateTime?), typeof(CalendarView),
                                                new UIPropertyMetadata(null, OnEndTimeChanged));

        /// <summary>
        /// Gets the value of the EndTime attached property.
        /// </summary>
        /// <param name="target">Item to get property value from.</param>
        /// <returns>Property value or NULL when item is not contained within the calendar view.</returns>
        public static DateTime? GetEndTime(UIElement target)
        {
            return (DateTime?)target.GetValue(EndTimeProperty);
        }

        /// <summary>
        /// Sets the value of the EndTime attached property.
        /// </summary>
        /// <param name="target">Item to set property value to.</param>
        /// <param name="value">Value of the property to set.</param>
        public static void SetEndTime(UIElement target, DateTime? value)
        {
            target.SetValue(EndTimeProperty, value);
        }

        private static void OnEndTimeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnEndTimeChanged((UIElement)o, (DateTime?)e.OldValue, (DateTime?)e.NewValue);
        }

        private static void OnEndTimeChanged(UIElement o, DateTime? oldValue, DateTime? newValue)
        {
            // Mirror of OnStartTimeChanged, using the current start and the new end.
            UpdateIsAllDayEvent(o, GetStartTime(o), newValue);
            o.RaiseEvent(new RoutedEventArgs(ItemTimeChangedEvent));
        }

        /// <summary>
        /// An item counts as all-day when its span is at least one day or it ends on a different
        /// calendar day than it starts. Examples: 09:00 to 17:00 on one day gives false; 23:00 to
        /// 01:00 the next day gives true; a 30-hour span gives true. When either time is null the
        /// flag is cleared. When start is not before end the existing flag is left as it was.
        /// </summary>
        private static void UpdateIsAllDayEvent(DependencyObject o, DateTime? start, DateTime? end)
        {
            if (start != null && end != null)
            {
                if (start.Value < end.Value)
                {
                    if (end.Value.Subtract(start.Value).TotalDays >= 1 || !Model.DateTimeHelper.IsSameDay(start.Value, end.Value))
                    {
                        SetIsAllDayEvent(o, true);
                    }
                    else
                    {
                        SetIsAllDayEvent(o, false);
                    }
                    return;
                }
            }
            else
                SetIsAllDayEvent(o, false);
        }
        #endregion

        #region OwnerKey DependencyProperty

        /// <summary>
        /// Identifies OwnerKey dependency property.
        /// </summary>
        public static readonly DependencyProperty OwnerKeyProperty =
            DependencyProperty.RegisterAttached("OwnerKey", typeof(string), typeof(CalendarView),
                                                new UIPropertyMetadata(null, OnOwnerKeyChanged));

        /// <summary>
        /// Gets the value of the OwnerKey attached property.
        /// </summary>
        /// <param name="target">Item to get property value from.</param>
        /// <returns>Property value or NULL when item is not contained within the calendar view.</returns>
        public static string GetOwnerKey(DependencyObject target)
        {
            return (string)target.GetValue(OwnerKeyProperty);
        }

        /// <summary>
        /// Sets the value of the OwnerKey attached property.
        /// </summary>
        /// <param name="target">Item to set property value to.</param>
        /// <param name="value">Value of the property to set.</param>
        public static void SetOwnerKey(DependencyObject target, string value)
        {
            target.SetValue(OwnerKeyProperty, value);
        }

        private static void OnOwnerKeyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnOwnerKeyChanged(o, (string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Raises ItemOwnerChanged only from UIElement targets, since RaiseEvent is a UIElement
        /// member. For other DependencyObjects the key is stored without any event.
        /// </summary>
        private static void OnOwnerKeyChanged(DependencyObject o, string oldValue, string newValue)
        {
            var element = o as UIElement;
            if (element != null)
            {
                element.RaiseEvent(new RoutedEventArgs(ItemOwnerChangedEvent));
            }
        }

        #endregion

        #region IsAllDayEvent ReadOnly DependencyProperty

        /// <summary>
        /// Internal key, so only this assembly can set the flag. In this class it is written only
        /// by UpdateIsAllDayEvent when StartTime or EndTime changes on an item.
        /// </summary>
        internal static readonly DependencyPropertyKey IsAllDayEventPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("IsAllDayEvent", typeof(bool), typeof(CalendarView),
                                                        new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies IsAllDayEvent dependency property.
        /// </summary>
        public static readonly DependencyProperty IsAllDayEventProperty = IsAllDayEventPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the value of the IsAllDayEvent attached property.
        /// </summary>
        /// <param name="target">Item to get property value from.</param>
        /// <returns>Property value or NULL when item is not contained within the calendar view.</returns>
        public static bool GetIsAllDayEvent(DependencyObject target)
        {
            return (bool)target.GetValue(IsAllDayEventProperty);
        }

        internal static void SetIsAllDayEvent(DependencyObject target, bool value)
        {
            target.SetValue(IsAllDayEventPropertyKey, value);
        }

        #endregion

        #region ItemTime Routed Event

        /// <summary>
        /// Identifies the ItemTimeChanged routed event.
        /// </summary>
        public static readonly RoutedEvent ItemTimeChangedEvent =
            EventManager.RegisterRoutedEvent("ItemTimeChanged", RoutingStrategy.Bubble,
                                              typeof(RoutedEventHandler), typeof(CalendarView));

        /// <summary>
        /// Event is raised when Start and End time of items added to CalendarView is changed. This event is triggered when user changes properties StartTime and EndTime directly to the bound appointment object.
        /// If end user changes appointment times from the user interface and ContinousUpdate is set to true in appointment model using appointment created then this event is triggered once times have been synchronized back to the model.
        /// </summary>
        public event RoutedEventHandler ItemTimeChanged
        {
            add { AddHandler(ItemTimeChangedEvent, value); }
            remove { RemoveHandler(ItemTimeChangedEvent, value); }
        }

        /// <summary>
        /// Called when ItemTimeChanged event has occurred.
        /// </summary>
        protected virtual void OnItemTimeChanged()
        {
            // Raises the event on the control itself. The class handler registered in the static
            // constructor receives it too, with the control as Source, so OnHandleItemTimeChanged
            // then hands the control itself to UpdateCustomItem.
            RoutedEventArgs e = new RoutedEventArgs(ItemTimeChangedEvent);
            RaiseEvent(e);
        }
        #endregion

        #region ItemOwner Routed Event

        /// <summary>
        /// Identifies the ItemOwnerChanged routed Event.
        /// </summary>
        public static readonly RoutedEvent ItemOwnerChangedEvent =
            EventManager.RegisterRoutedEvent("ItemOwnerChanged", RoutingStrategy.Bubble,
                                             typeof(RoutedEventHandler), typeof(CalendarView));

        /// <summary>
        /// Event is raised when model owning the appointments is reassigned to a different owner. This can happen in Multi-Calendar mode when DragDrop operation is performed and user
        /// moved the appointment to a different calendar.
        /// </summary>
        public event RoutedEventHandler ItemOwnerChanged
        {
            add { AddHandler(ItemOwnerChangedEvent, value); }
            remove { RemoveHandler(ItemOwnerChangedEvent, value); }
        }

        /// <summary>
        /// Called when ItemOwnerChanged event has occurred.
        /// </summary>
        protected virtual void OnItemOwnerChanged()
        {
            // Like OnItemTimeChanged, the event starts at the control, so the ItemOwnerChanged
            // class handler also sees the control as its Source.
            RoutedEventArgs e = new RoutedEventArgs(ItemOwnerChangedEvent);
            RaiseEvent(e);
        }
        #endregion

        #region ParentView ReadOnly DependencyProperty

        /// <summary>
        /// Internal key, written through SetParentView. NotifyIsSelectedChanged compares this value
        /// on two AppointmentViews of one appointment to decide whether both stay selected.
        /// </summary>
        internal static readonly DependencyPropertyKey ParentViewPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("ParentView", typeof(eCalendarView), typeof(CalendarView),
                                                        new UIPropertyMetadata(eCalendarView.None));

        /// <summary>
        /// Identifies the ParentView dependency property.
        /// </summary>
        public static readonly DependencyProperty ParentViewProperty = ParentViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the value for the read-only ParentViewProperty.
        /// </summary>
        /// <param name="target">DependencyObject to get value from.</param>
        /// <returns>Value.</returns>
        public static eCalendarView GetParentView(DependencyObject target)
        {
            return (eCalendarView)target.GetValue(ParentViewProperty);
        }

        internal static void SetParentView(DependencyObject target, eCalendarView value)
        {
            target.SetValue(ParentViewPropertyKey, value);
        }
        #endregion

        #region DayTabHeader DependencyProperty

        /// <summary>
        /// Identifies DayTabHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty DayTabHeaderProperty =
            DependencyProperty.Register("DayTabHeader", typeof(string), typeof(CalendarView),
                                        new UIPropertyMetadata("Day"));

        /// <summary>
        /// Gets or sets the header of the Day view tab item. Default value is Day.
        /// </summary>
        [Localizability(LocalizationCategory.Text)]
        public string DayTabHeader
        {
            // The default is a fixed literal. The Localizability attribute marks the text for
            // localization tools; the Week, Month and Timeline headers below follow the same
            // pattern.
            get { return (string)GetValue(DayTabHeaderProperty); }
            set { SetValue(DayTabHeaderProperty, value); }
        }
        #endregion

        #region WeekTabHeader DependencyProperty

        /// <summary>
        /// Identifies WeekTabHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekTabHeaderProperty =
            DependencyProperty.Register("WeekTabHeader", typeof(string), typeof(CalendarView),
                                        new UIPropertyMetadata("Week"));

        /// <summary>
        /// Gets or sets the header of the Week view tab item. Default value is Week.
        /// </summary>
        [Localizability(LocalizationCategory.Text)]
        public string WeekTabHeader
        {
            get { return (string)GetValue(WeekTabHeaderProperty); }
            set { SetValue(WeekTabHeaderProperty, value); }
        }
        #endregion

        #region MonthTabHeader DependencyProperty

        /// <summary>
        /// Identifies MonthTabHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthTabHeaderProperty =
            DependencyProperty.Register("MonthTabHeader", typeof(string), typeof(CalendarView),
                                        new UIPropertyMetadata("Month"));

        /// <summary>
        /// Gets or sets the header of the Month view tab item. Default value is Month.
        /// </summary>
        [Localizability(LocalizationCategory.Text)]
        public string MonthTabHeader
        {
            get { return (string)GetValue(MonthTabHeaderProperty); }
            set { SetValue(MonthTabHeaderProperty, value); }
        }
        #endregion

        #region TimelineTabHeader DependencyProperty

        /// <summary>
        /// Identifies TimelineTabHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineTabHeaderProperty =
            DependencyProperty.Register("TimelineTabHeader", typeof(string), typeof(CalendarView),
                                        new UIPropertyMetadata("Timeline"));

        /// <summary>
        /// Gets or sets the header of the Timeline view tab item. Default value is Timeline.
        /// </summary>
        [Localizability(LocalizationCategory.Text)]
        public string TimelineTabHeader
        {
            get { return (string)GetValue(TimelineTabHeaderProperty); }
            set { SetValue(TimelineTabHeaderProperty, value); }
        }

        #endregion

        #region AutoPopupReminderDialog DependencyProperty

        /// <summary>
        /// Identifies AutoPopupReminderDialog dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoPopupReminderDialogProperty =
            DependencyProperty.Register("AutoPopupReminderDialog", typeof(bool), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(true, OnAutoPopupReminderDialogChanged));

        private static void OnAutoPopupReminderDialogChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnAutoPopupReminderDialogChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when AutoPopupReminderDialogProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnAutoPopupReminderDialogChanged(bool oldValue, bool newValue)
        {
            // Turning the option off also closes a reminder window that is already open. Turning
            // it on does nothing until the next reminder arrives through
            // FireReminderNotifications.
            if (newValue == false)
            {
                CloseReminderWindow();
            }
        }

        /// <summary>
        /// Gets or sets whether Reminder dialog is automatically shown when reminder for appointment is reached. Default value is true.
        /// </summary>
        public bool AutoPopupReminderDialog
        {
            get { return (bool)GetValue(AutoPopupReminderDialogProperty); }
            set { SetValue(AutoPopupReminderDialogProperty, value); }
        }
        #endregion

        #region DayView ReadOnly DependencyProperty
        /// <summary>
        /// Read-only references filled by OnApplyTemplate from the template parts dayView,
        /// weekView, monthView and timelineView. Each stays null when the template lacks that part,
        /// which is why callers test them for null before use.
        /// </summary>
        private static readonly DependencyPropertyKey DayViewPropertyKey =
            DependencyProperty.RegisterReadOnly("DayView", typeof(WeekCalendarView), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Identifies DayView dependency property.
        /// </summary>
        public static readonly DependencyProperty DayViewProperty = CalendarView.DayViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets reference to the DayView calendar element.
        /// </summary>
        public WeekCalendarView DayView
        {
            get { return (WeekCalendarView)GetValue(DayViewProperty); }
            internal set { SetValue(DayViewPropertyKey, value); }
        }

        #endregion

        #region WeekView ReadOnly DependencyProperty

        private static readonly DependencyPropertyKey WeekViewPropertyKey =
            DependencyProperty.RegisterReadOnly("WeekView", typeof(WeekCalendarView), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Identifies WeekView dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekViewProperty = CalendarView.WeekViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets reference to the WeekView calendar element.
        /// </summary>
        public WeekCalendarView WeekView
        {
            get { return (WeekCalendarView)GetValue(WeekViewProperty); }
            internal set { SetValue(WeekViewPropertyKey, value); }
        }
        #endregion

        #region MonthView ReadOnly DependencyProperty

        private static readonly DependencyPropertyKey MonthViewPropertyKey =
            DependencyProperty.RegisterReadOnly("MonthView", typeof(MonthCalendarView), typeof(CalendarView),
                                                new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Identifies MonthView dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthViewProperty = CalendarView.MonthViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets reference to the MonthView calendar element.
        /// </summary>
        public MonthCalendarView MonthView
        {
            get { return (MonthCalendarView)GetValue(MonthViewProperty); }
            internal set { SetValue(MonthViewPropertyKey, value); }
        }
        #endregion

        #region TimelineView ReadOnly DependencyProperty

        private static readonly DependencyPropertyKey TimelineViewPropertyKey =
            DependencyProperty.RegisterReadOnly("TimelineView", typeof(TimelineCalendarView), typeof(CalendarView),
                                                new UIPropertyMetadata(null));


        /// <summary>
        /// Identifies TimelineView dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineViewProperty = CalendarView.TimelineViewPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets reference to the TimelineView calendar element.
        /// </summary>
        public TimelineCalendarView TimelineView
        {
            get { return (TimelineCalendarView)GetValue(TimelineViewProperty); }
            internal set { SetValue(TimelineViewPropertyKey, value); }
        }
        #endregion

        #region TabInfo DependencyProperty

        /// <summary>
        /// Identifies TabInfo dependency property.
        /// </summary>
        public static readonly DependencyProperty TabInfoProperty =
            DependencyProperty.Register("TabInfo", typeof(object), typeof(CalendarView),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the TabInfo property.
        /// </summary>
        public object TabInfo
        {
            // Opaque content for the template; no callback and no use in this class.
            get { return GetValue(TabInfoProperty); }
            set { SetValue(TabInfoProperty, value); }
        }
        #endregion

        #region TabHeader DependencyProperty

        /// <summary>
        /// Identifies TabHeader dependency property.
        /// </summary>
        public static readonly DependencyProperty TabHeaderProperty =
            DependencyProperty.Register("TabHeader", typeof(object), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the header of tab control. Used to place any extra UI on top of the calendar tab header like you would do with tab header.
        /// </summary>
        public object TabHeader
        {
            get { return GetValue(TabHeaderProperty); }
            set { SetValue(TabHeaderProperty, value); }
        }
        #endregion

        #region TabFooter DependencyProperty

        /// <summary>
        /// Identifies TabFooter dependency property.
        /// </summary>
        public static readonly DependencyProperty TabFooterProperty =
            DependencyProperty.Register("TabFooter", typeof(object), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content of the space under the tabs. Used to place any extra UI under the tab strip just like you'd do with tab strip.
        /// </summary>
        public object TabFooter
        {
            get { return GetValue(TabFooterProperty); }
            set { SetValue(TabFooterProperty, value); }
        }
        #endregion

        #region DayViewVisibility DependencyProperty

        /// <summary>
        /// Identifies DayViewVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty DayViewVisibilityProperty =
            DependencyProperty.Register("DayViewVisibility", typeof(Visibility), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the visibility state of the Day view.
        /// </summary>
        public Visibility DayViewVisibility
        {
            // Read only by OnApplyTemplate, which moves SelectedView off a hidden view. Changing a
            // visibility after the template is applied does not change SelectedView here.
            get { return (Visibility)GetValue(DayViewVisibilityProperty); }
            set { SetValue(DayViewVisibilityProperty, value); }
        }
        #endregion

        #region WeekViewVisibility DependencyProperty

        /// <summary>
        /// Identifies WeekViewVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekViewVisibilityProperty =
            DependencyProperty.Register("WeekViewVisibility", typeof(Visibility), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the visibility state of the Week view.
        /// </summary>
        public Visibility WeekViewVisibility
        {
            get { return (Visibility)GetValue(WeekViewVisibilityProperty); }
            set { SetValue(WeekViewVisibilityProperty, value); }
        }
        #endregion

        #region MonthViewVisibility DependencyProperty

        /// <summary>
        /// Identifies MonthViewVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthViewVisibilityProperty =
            DependencyProperty.Register("MonthViewVisibility", typeof(Visibility), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the visibility state of the Month view.
        /// </summary>
        public Visibility MonthViewVisibility
        {
            get { return (Visibility)GetValue(MonthViewVisibilityProperty); }
            set { SetValue(MonthViewVisibilityProperty, value); }
        }
        #endregion

        #region TimelineViewVisibility DependencyProperty

        /// <summary>
        /// Identifies TimelineViewVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineViewVisibilityProperty =
            DependencyProperty.Register("TimelineViewVisibility", typeof(Visibility), typeof(CalendarView),
                                        new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the visibility state of the Timeline view.
        /// </summary>
        public Visibility TimelineViewVisibility
        {
            get { return (Visibility)GetValue(TimelineViewVisibilityProperty); }
            set { SetValue(TimelineViewVisibilityProperty, value); }
        }
        #endregion

        #region CalendarContextMenu DependencyProperty

        /// <summary>
        /// Identifies CalendarContextMenu dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarContextMenuProperty =
            DependencyProperty.Register("CalendarContextMenu", typeof(ContextMenu), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the context menu that is shown when user right clicks the calendar
        /// </summary>
        public ContextMenu CalendarContextMenu
        {
            // Bound one way into every per-owner view created in multi-calendar mode, so one menu
            // serves all owners.
            get { return (ContextMenu)GetValue(CalendarContextMenuProperty); }
            set { SetValue(CalendarContextMenuProperty, value); }
        }
        #endregion

        #region DateSelectionStart

        /// <summary>
        /// Identifies DateSelectionStart dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionStartProperty =
            DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null, OnDateSelectionStartChanged));

        /// <summary>
        /// DateSelectionStartProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnDateSelectionStartChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnDateSelectionStartChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when DateSelectionStartProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnDateSelectionStartChanged(DateTime? oldValue, DateTime? newValue)
        {
            // A change to either bound ends in OnDateSelectionChanged, which decides whether the
            // event fires.
            OnDateSelectionChanged();
        }

        /// <summary>
        /// Gets or sets the start of the date range selection in calendar.
        /// </summary>
        public DateTime? DateSelectionStart
        {
            // Bound two way to every per-owner view, together with DateSelectionEnd. A range the
            // user marks in any owner's view is written back here and then shown by all of them.
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }
        #endregion

        #region DateSelectionEnd

        /// <summary>
        /// Identifies DateSelectionEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionEndProperty =
            DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null, OnDateSelectionEndChanged));

        /// <summary>
        /// DateSelectionEndProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnDateSelectionEndChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnDateSelectionEndChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when DateSelectionEndProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnDateSelectionEndChanged(DateTime? oldValue, DateTime? newValue)
        {
            OnDateSelectionChanged();
        }


        /// <summary>
        /// Gets or sets the end of the date range selection in calendar view.
        /// </summary>
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }
        #endregion

        #region DateSelectionChanged Event

        /// <summary>
        /// Identifies the DateSelectionChanged routed event.
        /// </summary>
        public static readonly RoutedEvent DateSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("DateSelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(CalendarView));

        /// <summary>
        /// Occurs after the date selection has changed.
        /// </summary>
        public event RoutedEventHandler DateSelectionChanged
        {
            add { AddHandler(DateSelectionChangedEvent, value); }
            remove { RemoveHandler(DateSelectionChangedEvent, value); }
        }

        /// <summary>
        /// Raises DateSelectionChanged event.
        /// </summary>
        protected virtual void OnDateSelectionChanged()
        {
            // The event is raised only for a complete range (both ends set, end not before start)
            // or for a fully cleared one. Operator precedence makes the test (start and end set
            // and end >= start) or (both null). Example: when OnSelectedViewChanged clears both
            // ends, the first assignment leaves start null with end set and raises nothing; the
            // second leaves both null and raises the event once.
            if (DateSelectionStart != null && DateSelectionEnd != null && DateSelectionEnd.Value >= DateSelectionStart.Value || DateSelectionStart == null && DateSelectionEnd == null)
            {
                RoutedEventArgs e = new RoutedEventArgs(DateSelectionChangedEvent);
                RaiseEvent(e);
            }
            // Whenever both ends are set, even in reverse order, the appointment selection is
            // refreshed and every selected appointment is deselected. A date range and an
            // appointment selection are therefore not active together. The loop walks an array
            // copy rather than the live collection while IsSelected changes.
            if (DateSelectionStart != null && DateSelectionEnd != null)
            {
                this.UpdateSelectedAppointments();
                ReadOnlyCollection<AppointmentView> items = this.SelectedAppointments;
                if (items.Count > 0)
                {
                    AppointmentView[] list = new AppointmentView[items.Count];
                    items.CopyTo(list, 0);
                    foreach (AppointmentView view in list)
                    {
                        view.IsSelected = false;
                    }
                }
            }
        }
        #endregion

        #region AutoSyncViewDates
        /// <summary>
        /// Identifies AutoSyncViewDates dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoSyncViewDatesProperty =
            DependencyProperty.Register("AutoSyncViewDates", typeof(bool), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether views are synchronized by time on Day/Week, Month and Timeline. This property is used to keep all views synchronized to point at the same date/time.
        /// </summary>
        public bool AutoSyncViewDates
        {
            // When true, a change to the date property of the selected view moves the other views.
            // DayViewDate, WeekViewStartDate, MonthViewStartDate and TimelineViewStartDate each do
            // this in their changed handler, and only while their own view is the selected one.
            get { return (bool)GetValue(AutoSyncViewDatesProperty); }
            set { SetValue(AutoSyncViewDatesProperty, value); }
        }
        #endregion

        #region CalendarModel

        /// <summary>
        /// Identifies CalendarModel dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarModelProperty =
            DependencyProperty.Register("CalendarModel", typeof(CalendarModel), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(null, OnCalendarModelChanged));

        /// <summary>
        /// CalendarModelProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnCalendarModelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnCalendarModelChanged((CalendarModel)e.OldValue, (CalendarModel)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when CalendarModelProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnCalendarModelChanged(CalendarModel oldValue, CalendarModel newValue)
        {
            // Moves the reminder and start-time subscriptions from the old model to the new one,
            // so only the current model's notifications reach this control. A null new model
            // leaves the control unsubscribed.
            if (oldValue != null)
            {
                oldValue.AppointmentStartTimeReached -= ModelAppointmentStartTimeReached;
                oldValue.ReminderNotification -= ModelReminderNotification;
            }
            if (newValue != null)
            {
                newValue.AppointmentStartTimeReached += ModelAppointmentStartTimeReached;
                newValue.ReminderNotification += ModelReminderNotification;
            }
        }
        /// <summary>
        /// Gets or sets the domain model behind the appointments. Domain model holds all the appointment objects and other business logic object. 
        /// You can set the model to the CalendarView at designtime as well.
        /// </summary>
        public CalendarModel CalendarModel
        {
            get { return (CalendarModel)GetValue(CalendarModelProperty); }
            set { SetValue(CalendarModelProperty, value); }
        }
        #endregion

        #region SelectedView Dependency Property Member

        /// <summary>
        /// Identifies SelectedView dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedViewProperty =
            DependencyProperty.Register("SelectedView", typeof(eCalendarView), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(eCalendarView.Day, OnSelectedViewChanged));

        /// <summary>
        /// SelectedViewProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnSelectedViewChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnSelectedViewChanged((eCalendarView)e.OldValue, (eCalendarView)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when SelectedViewProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnSelectedViewChanged(eCalendarView oldValue, eCalendarView newValue)
        {
            // Change the active tab
            if (_TabControl != null)
                _TabControl.SelectedIndex = this.SelectedViewIndex;

            // A view switch drops any date-range selection.
            this.DateSelectionStart = null;
            this.DateSelectionEnd = null;

            // The views are told about the switch before any event fires, so SelectedViewChanged
            // handlers run after the old kind was deselected and the new one selected.
            NotifyViewsOnSelection();

            OnSelectedViewChanged();

            // SelectedAppointments is recomputed last, because where the selection is read from
            // depends on SelectedView.
            UpdateSelectedAppointments();
        }

        /// <summary>
        /// Gets or sets which date tab is selected.
        /// </summary>
        public eCalendarView SelectedView
        {
            get { return (eCalendarView)GetValue(SelectedViewProperty); }
            set { SetValue(SelectedViewProperty, value); }
        }

        #endregion

        #region SelectedViewChanged Event

        /// <summary>
        /// Identifies the SelectedViewChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedViewChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedViewChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(CalendarView));

        /// <summary>
        /// Identifies the PreviewSelectedViewChanged routed event.
        /// </summary>
        public static readonly RoutedEvent PreviewSelectedViewChangedEvent =
            EventManager.RegisterRoutedEvent("PreviewSelectedViewChanged", RoutingStrategy.Tunnel, typeof(RoutedEventHandler),
                                             typeof(CalendarView));

        /// <summary>
        /// Occurs when user selects another view.
        /// </summary>
        public event RoutedEventHandler SelectedViewChanged
        {
            add { AddHandler(SelectedViewChangedEvent, value); }
            remove { RemoveHandler(SelectedViewChangedEvent, value); }
        }

        /// <summary>
        /// Occurs when user is about to select another view. This event can be cancelled.
        /// </summary>
        public event RoutedEventHandler PreviewSelectedViewChanged
        {
            add { AddHandler(PreviewSelectedViewChangedEvent, value); }
            remove { RemoveHandler(PreviewSelectedViewChangedEvent, value); }
        }

        /// <summary>
        /// Raises SelectedViewChanged event.
        /// </summary>
        protected virtual void OnSelectedViewChanged()
        {
            // The preview event tunnels first. If a handler marks it handled, SelectedViewChanged
            // is not raised. SelectedView already holds its new value by then, so marking the
            // preview handled only suppresses the notification.
            RoutedEventArgs preview = new RoutedEventArgs(PreviewSelectedViewChangedEvent);
            RaiseEvent(preview);

            if (preview.Handled)
                return;

            RoutedEventArgs e = new RoutedEventArgs(SelectedViewChangedEvent);
            RaiseEvent(e);
        }
        #endregion

        #region DayViewDate Dependency Property Member

        /// <summary>
        /// Identifies DayView date property.
        /// </summary>
        public static readonly DependencyProperty DayViewDateProperty =
            DependencyProperty.Register("DayViewDate", typeof(DateTime), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(DateTime.Today, OnDayViewDateChanged));
        /// <summary>
        /// DayViewDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnDayViewDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnDayViewDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Gets called when DayViewDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnDayViewDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Syncing runs only while Day is selected. The assignments below fire the other views'
            // changed handlers, and those skip their own syncing because their view is not the
            // selected one, so nothing loops back here. A new date outside the current week moves
            // the week to start at DateHelper.GetDateForDayOfWeek(newValue, first day of week) and
            // end six days later.
            if (AutoSyncViewDates && newValue != DateTime.MinValue && this.SelectedView == eCalendarView.Day)
            {
                if (newValue != DateTime.MinValue && (newValue < this.WeekViewStartDate || newValue > this.WeekViewEndDate))
                {
                    WeekViewStartDate = DateHelper.GetDateForDayOfWeek(newValue, DateHelper.GetFirstDayOfWeek());
                    WeekViewEndDate = WeekViewStartDate.AddDays(6);
                }

                // The month start is the first of the month: subtracting (Day - 1) days keeps any
                // time of day in newValue. The end is one minute before the next month starts.
                // Example: 17 March 00:00 gives 1 March 00:00 to 31 March 23:59.
                if (!DateHelper.IsSameMonth(newValue, MonthViewStartDate))
                {
                    MonthViewStartDate = newValue.AddDays(-(newValue.Day - 1));
                    MonthViewEndDate = MonthViewStartDate.AddMonths(1).AddMinutes(-1);
                }
                // The timeline start jumps to the new date only when the date lies before the
                // timeline start or after the TimelineView's ViewEndDate. The second test is
                // skipped when the template has no timeline view.
                if (newValue < this.TimelineViewStartDate || (this.TimelineView != null && newValue > this.TimelineView.ViewEndDate))
                    this.TimelineViewStartDate = newValue;
            }
            // The selection refresh happens even when AutoSyncViewDates is off, because the day
            // view now shows a different set of appointments.
            if (this.SelectedView == eCalendarView.Day)
            {
                this.UpdateSelectedAppointments();
            }
        }

        /// <summary>
        /// Gets or sets the date displayed in the day view.
        /// </summary>
        public DateTime DayViewDate
        {
            get { return (DateTime)GetValue(DayViewDateProperty); }
            set { SetValue(DayViewDateProperty, value); }
        }
        #endregion
        #region WeekViewStartDate Dependency Property Member

        /// <summary>
        /// Identifies WeekViewStartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekViewStartDateProperty =
            DependencyProperty.Register("WeekViewStartDate", typeof(DateTime), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(DateHelper.GetDateForDayOfWeek(DateTime.Today, DateHelper.GetFirstDayOfWeek()),
                                                                      OnWeekViewStartDateChanged, OnCoerceWeekViewStartDate));

        /// <summary>
        /// Called when WeekViewStartDateProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="value">Property value.</param>
        /// <returns>Calculated value.</returns>
        private static object OnCoerceWeekViewStartDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceWeekViewStartDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// WeekViewStartDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnWeekViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnWeekViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Called when OnCoerceWeekViewStartDate property should be coerced in order to update the view. This method
        /// is called before OnWeekViewStartDateChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual DateTime OnCoerceWeekViewStartDate(DateTime value)
        {
            return value;
        }

        /// <summary>
        /// Gets called when WeekViewStartDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnWeekViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Only while Week is selected: the day view jumps to the week start, the month moves
            // if the week start lies in another month, and the timeline moves if the week start
            // lies outside its range. WeekViewEndDate is not adjusted here; ShowDate,
            // EnsureVisible and the other sync handlers set the end themselves right after the
            // start.
            if (AutoSyncViewDates && newValue != DateTime.MinValue && this.SelectedView == eCalendarView.Week)
            {
                this.DayViewDate = newValue;
                if (!DateHelper.IsSameMonth(newValue, this.MonthViewStartDate))
                {
                    this.MonthViewStartDate = newValue.AddDays(-(newValue.Day - 1));
                    MonthViewEndDate = MonthViewStartDate.AddMonths(1).AddMinutes(-1);
                }
                if (newValue < this.TimelineViewStartDate || (this.TimelineView != null && newValue > this.TimelineView.ViewEndDate))
                    this.TimelineViewStartDate = newValue;
            }
            if (this.SelectedView == eCalendarView.Week)
            {
                this.UpdateSelectedAppointments();
            }
        }

        /// <summary>
        /// Gets or sets the start of the date range displayed in the week view of the calendar view.
        /// </summary>
        public DateTime WeekViewStartDate
        {
            get
            {
                // A getter with side effects: a MinValue start is replaced by the current week's
                // start, stored with SetValue, and WeekViewEndDate is set six days later. Reading
                // the property can therefore run OnWeekViewStartDateChanged and the end's change
                // callback.
                DateTime dt = (DateTime)GetValue(WeekViewStartDateProperty);
                if (dt == DateTime.MinValue)
                {
                    dt = DateHelper.GetDateForDayOfWeek(DateTime.Today, DateHelper.GetFirstDayOfWeek());
                    this.SetValue(WeekViewStartDateProperty, dt);
                    WeekViewEndDate = dt.AddDays(6);
                }

                return dt;
            }
            set { SetValue(WeekViewStartDateProperty, value); }
        }
        #endregion

        #region WeekViewEndDate Dependency Property Member

        /// <summary>
        /// Identifies WeekViewEndDate dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekViewEndDateProperty =
            DependencyProperty.Register("WeekViewEndDate", typeof(DateTime), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(DateHelper.GetDateForDayOfWeek(DateTime.Today, DateHelper.GetFirstDayOfWeek()).AddDays(6),
                                                                      OnWeekViewEndDateChanged, OnCoerceWeekViewEndDate));

        /// <summary>
        /// Called when WeekViewEndDate property should be coerced.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="value">Property value.</param>
        /// <returns>Calculated value.</returns>
        private static object OnCoerceWeekViewEndDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceWeekViewEndDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// WeekViewEndDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnWeekViewEndDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnWeekViewEndDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Coerces the OnCoerceWeekViewEndDate property value.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value</returns>
        protected virtual DateTime OnCoerceWeekViewEndDate(DateTime value)
        {
            return value;
        }

        /// <summary>
        /// Gets called when WeekViewEndDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnWeekViewEndDateChanged(DateTime oldValue, DateTime newValue)
        {
        }

        /// <summary>
        /// Gets or sets the end of the date range displayed in the week view of the calendar view.
        /// </summary>
        public DateTime WeekViewEndDate
        {
            get
            {
                // The same repair from the end side. A MinValue end first resets the start to the
                // current week through the setter, so the start's changed handler runs. It then
                // stores start plus six days as the end.
                DateTime dt = (DateTime)GetValue(WeekViewEndDateProperty);
                if (dt == DateTime.MinValue)
                {
                    this.WeekViewStartDate =
                        DateHelper.GetDateForDayOfWeek(DateTime.Today, DateHelper.GetFirstDayOfWeek());
                    dt = this.WeekViewStartDate.AddDays(6);
                    this.SetValue(WeekViewEndDateProperty, dt);
                }
                return dt;
            }
            set { SetValue(WeekViewEndDateProperty, value); }
        }
        #endregion
        #region WeekDaysNavigationEnabled Dependency Property Member

        /// <summary>
        /// Identifies WeekDaysNavigationEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty WeekDaysNavigationEnabledProperty =
            DependencyProperty.Register("WeekDaysNavigationEnabled", typeof(bool), typeof(CalendarView),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether DayView week days navigation is enabled.
        /// </summary>
        public bool WeekDaysNavigationEnabled
        {
            get { return (bool)GetValue(WeekDaysNavigationEnabledProperty); }
            set { SetValue(WeekDaysNavigationEnabledProperty, value); }
        }
        #endregion
        #region MonthViewStartDate Dependency Property Member

        /// <summary>
        /// Identifies MonthViewStartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthViewStartDateProperty =
            DependencyProperty.Register("MonthViewStartDate", typeof(DateTime), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(DateTime.Today.AddDays(-(DateTime.Today.Day - 1)), OnMonthViewStartDateChanged, OnCoerceMonthViewStartDate));

        /// <summary>
        /// Called when MonthViewStartDateProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="value">Property value.</param>
        /// <returns>Calculated value.</returns>
        private static object OnCoerceMonthViewStartDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceMonthViewStartDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// MonthViewStartDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnMonthViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnMonthViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Called when OnCoerceMonthViewStartDate property should be coerced in order to update the view. This method
        /// is called before OnMonthViewStartDateChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual DateTime OnCoerceMonthViewStartDate(DateTime value)
        {
            return value;
        }

        /// <summary>
        /// Gets called when MonthViewStartDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnMonthViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Only while Month is selected: the day view jumps to the month start, and the week is
            // reset to start at the date DateHelper gives for the first day of week, ending six
            // days later. The timeline is not moved from here.
            if (AutoSyncViewDates && newValue != DateTime.MinValue && this.SelectedView == eCalendarView.Month)
            {
                this.DayViewDate = newValue;
                this.WeekViewStartDate = DateHelper.GetDateForDayOfWeek(newValue, DateHelper.GetFirstDayOfWeek());
                WeekViewEndDate = WeekViewStartDate.AddDays(6);
            }
            if (this.SelectedView == eCalendarView.Month)
            {
                this.UpdateSelectedAppointments();
            }
        }

        /// <summary>
        /// Gets or sets the start date of the month view.
        /// </summary>
        public DateTime MonthViewStartDate
        {
            // The default is the first day of the month that was current when the type
            // initialized; the defaults below are also fixed at that moment.
            get { return (DateTime)GetValue(MonthViewStartDateProperty); }
            set { SetValue(MonthViewStartDateProperty, value); }
        }
        #endregion

        #region MonthViewEndDate Dependency Property Member

        /// <summary>
        /// Identifies MonthViewEndDate dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthViewEndDateProperty =
            DependencyProperty.Register("MonthViewEndDate", typeof(DateTime), typeof(CalendarView),
                                        new FrameworkPropertyMetadata(DateTime.Today.AddDays(-(DateTime.Today.Day - 1)).AddMonths(1), OnMonthViewEndDateChanged,
                                                                      OnCoerceMonthViewEndDate));

        /// <summary>
        /// Called when MonthViewEndDateProperty property should be coerced.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="value">Property value.</param>
        /// <returns>Calculated value.</returns>
        private static object OnCoerceMonthViewEndDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceMonthViewEndDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// MonthViewEndDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnMonthViewEndDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnMonthViewEndDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Coerces the OnCoerceMonthViewEndDate property value.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value</returns>
        protected virtual DateTime OnCoerceMonthViewEndDate(DateTime value)
        {
            return value;
        }

        /// <summary>
        /// Gets called when MonthViewEndDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnMonthViewEndDateChanged(DateTime oldValue, DateTime newValue)
        {
        }

        /// <summary>
        /// Gets or sets the end date of the month view.
        /// </summary>
        public DateTime MonthViewEndDate
        {
            // The default is the first day of the following month at 00:00, while the sync code in
            // ShowDate, EnsureVisible and the Day and Week handlers stores one minute before that.
            // Both forms can occur.
            get
            {
                return (DateTime)GetValue(MonthViewEndDateProperty);
            }
            set { SetValue(MonthViewEndDateProperty, value); }
        }
        #endregion

        #region TimelineViewStartDate Dependency Property Member

        /// <summary>
        /// Identifies TimelineViewStartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineViewStartDateProperty =
            DependencyProperty.Register("TimelineViewStartDate", typeof(DateTime), typeof(CalendarView),
                                        new UIPropertyMetadata(DateTime.Today.AddHours(8), OnTimelineViewStartDateChanged, OnCoerceTimelineViewStartDate));

        /// <summary>
        /// Called when TimelineViewStartDateProperty should be coerced to new value.
        /// </summary>
        /// <param name="o">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="value">Property value.</param>
        /// <returns>Calculated value.</returns>
        private static object OnCoerceTimelineViewStartDate(DependencyObject o, object value)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                return sender.OnCoerceTimelineViewStartDate((DateTime)value);
            }
            return value;
        }

        /// <summary>
        /// TimelineViewStartDateProperty property changed handler.
        /// </summary>
        /// <param name="obj">DevComponents.WpfSchedule.CalendarView instance.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnTimelineViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnTimelineViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
            }
        }

        /// <summary>
        /// Called when OnCoerceTimelineViewStartDate property should be coerced in order to update the view. This method
        /// is called before OnTimelineViewStartDateChanged.
        /// </summary>
        /// <param name="value">Value that is being coerced.</param>
        /// <returns>Value being effectively used..</returns>
        protected virtual DateTime OnCoerceTimelineViewStartDate(DateTime value)
        {
            return value;
        }

        /// <summary>
        /// Gets called when TimelineViewStartDateProperty property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void OnTimelineViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Only while Timeline is selected: day, week and month views jump to the new start.
            // Example: 14 May 13:30 sets DayViewDate to 14 May 13:30 and the month to 1 May
            // through 1 June. Here the month end is the first of the next month, not one minute
            // earlier as in the other handlers.
            if (AutoSyncViewDates && newValue != DateTime.MinValue && this.SelectedView == eCalendarView.Timeline)
            {
                this.DayViewDate = newValue;
                this.WeekViewStartDate = DateHelper.GetDateForDayOfWeek(newValue, DateHelper.GetFirstDayOfWeek());
                WeekViewEndDate = WeekViewStartDate.AddDays(6);
                this.MonthViewStartDate = new DateTime(newValue.Year, newValue.Month, 1);
                this.MonthViewEndDate = this.MonthViewStartDate.AddMonths(1);
            }
            // Called regardless of AutoSyncViewDates. UpdateTimelineScrollBar itself returns
            // unless Timeline is selected.
            UpdateTimelineScrollBar();
        }

        /// <summary>
        /// Gets or sets the start of the date range displayed in the Timeline view of the calendar view.
        /// </summary>
        public DateTime TimelineViewStartDate
        {
            get { return (DateTime)GetValue(TimelineViewStartDateProperty); }
            set { SetValue(TimelineViewStartDateProperty, value); }
        }
        #endregion

        #region TimelinePeriodDurationMinutes Dependency Property Member

        /// <summary>
        /// Identifies TimelinePeriodDurationMinutes dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelinePeriodDurationMinutesProperty =
            DependencyProperty.Register("TimelinePeriodDurationMinutes", typeof(int), typeof(CalendarView),
                                        new UIPropertyMetadata(30));

        /// <summary>
        /// Gets or sets time span in minutes of the single Timeline period. This defines precision of the Timeline View calendar. Default value is 30 minutes.
        /// </summary>
        public int TimelinePeriodDurationMinutes
        {
            // Used with TimelinePeriodWidth to compute the scroll bar's SmallChange and
            // LargeChange. At 1440 or more, a day per period, it makes scroll-bar drags snap to
            // whole days. It is also bound into the per-owner timeline views.
            get { return (int)GetValue(TimelinePeriodDurationMinutesProperty); }
            set { SetValue(TimelinePeriodDurationMinutesProperty, value); }
        }
        #endregion

        #region TimelinePeriodWidth Dependency Property Member

        /// <summary>
        /// Identifies TimelinePeriodWidth dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelinePeriodWidthProperty =
            DependencyProperty.Register("TimelinePeriodWidth", typeof(double), typeof(CalendarView),
                                        new UIPropertyMetadata(48D));

        /// <summary>
        /// Gets or sets width of the single Timeline period in pixels. Default value is 48
        /// </summary>
        public double TimelinePeriodWidth
        {
            // Pixels per timeline period, used in UpdateTimelineScrollBar to work out how many
            // hours fit into the control's width. The value is also bound into each per-owner
            // timeline view.
            get { return (double)GetValue(TimelinePeriodWidthProperty); }
            set { SetValue(TimelinePeriodWidthProperty, value); }
        }
        #endregion

        #region UserDateChanged Event

        /// <summary>
        /// Identifies the UserDateChanged routed event.
        /// </summary>
        public static readonly RoutedEvent UserDateChangedEvent =
            EventManager.RegisterRoutedEvent("UserDateChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(CalendarView));

        /// <summary>
        /// Occurs when end-user changes date in calendar view. Event is not raised when date is changed programmatically.
        /// </summary>
        public event RoutedEventHandler UserDateChanged
        {
            add { AddHandler(UserDateChangedEvent, value); }
            remove { RemoveHandler(UserDateChangedEvent, value); }
        }

        /// <summary>
        /// Raises UserDateChanged event.
        /// </summary>
        protected virtual void OnUserDateChanged()
        {
            // Raised from the date navigator class handler, the condensed timeline class handler,
            // the page navigation Today, Previous and Next handlers, and timeline scroll-bar
            // drags. The property setters in this class do not raise it.
            RoutedEventArgs e = new RoutedEventArgs(UserDateChangedEvent);
            RaiseEvent(e);
        }
        #endregion

        #region AppointmentReminder Routed Event

        /// <summary>
        /// Identifies the AppointmentReminder routed event.
        /// </summary>
        public static readonly RoutedEvent AppointmentReminderEvent =
            EventManager.RegisterRoutedEvent("AppointmentReminder", RoutingStrategy.Bubble,
                                             typeof(AppointmentReminderEventHandler), typeof(CalendarView));

        /// <summary>
        /// Occurs when reminder has come to its scheduled time.
        /// </summary>
        public event AppointmentReminderEventHandler AppointmentReminder
        {
            add { AddHandler(AppointmentReminderEvent, value); }
            remove { RemoveHandler(AppointmentReminderEvent, value); }
        }

        /// <summary>
        /// Raises AppointmentReminder event.
        /// </summary>
        /// <param name="reminder">Reminder that should be activated.</param>
        protected virtual void OnAppointmentReminder(Reminder reminder)
        {
            // Called on the UI thread from FireReminderNotifications for every reminder, before
            // any reminder window is shown.
            AppointmentReminderRoutedEventArgs e = new AppointmentReminderRoutedEventArgs(AppointmentReminderEvent, reminder);
            RaiseEvent(e);
        }
        #endregion

        #region AppointmentStartTimeReached Routed Event

        /// <summary>
        /// Identifies the AppointmentStartTimeReached routed event.
        /// </summary>
        public static readonly RoutedEvent AppointmentStartTimeReachedEvent =
            EventManager.RegisterRoutedEvent("AppointmentStartTimeReached", RoutingStrategy.Bubble,
                                             typeof(AppointmentEventHandler), typeof(CalendarView));

        /// <summary>
        /// Occurs when appointment start time is reached.
        /// </summary>
        public event AppointmentEventHandler AppointmentStartTimeReached
        {
            add { AddHandler(AppointmentStartTimeReachedEvent, value); }
            remove { RemoveHandler(AppointmentStartTimeReachedEvent, value); }
        }

        /// <summary>
        /// Raises AppointmentStartTimeReached event.
        /// </summary>
        /// <param name="appointment">Appointment whose start time has been reached.</param>
        protected virtual void OnAppointmentStartTimeReached(Appointment appointment)
        {
            // Called on the UI thread after ModelAppointmentStartTimeReached has posted the
            // model's notification through the Dispatcher.
            AppointmentRoutedEventArgs e = new AppointmentRoutedEventArgs(AppointmentStartTimeReachedEvent, appointment);
            RaiseEvent(e);
        }
        #endregion

        #region OpenAppointment Routed Event

        /// <summary>
        /// Identifies the OpenAppointment routed event.
        /// </summary>
        public static readonly RoutedEvent OpenAppointmentEvent =
            EventManager.RegisterRoutedEvent("OpenAppointment", RoutingStrategy.Bubble,
                                             typeof(AppointmentEventHandler), typeof(CalendarView));

        /// <summary>
        /// Occurs when user tries to open an appointment.
        /// </summary>
        public event AppointmentEventHandler OpenAppointment
        {
            add { AddHandler(OpenAppointmentEvent, value); }
            remove { RemoveHandler(OpenAppointmentEvent, value); }
        }

        /// <summary>
        /// Raises OpenAppointment event.
        /// </summary>
        /// <param name="appointment">Appointment that should be opened.</param>
        protected virtual void OnOpenAppointment(Appointment appointment)
        {
            // Raised by the reminder window's Open Item command with the reminder's appointment.
            // The control itself opens nothing; handlers decide what to do.
            AppointmentRoutedEventArgs e = new AppointmentRoutedEventArgs(OpenAppointmentEvent, appointment);
            RaiseEvent(e);
        }
        #endregion

        #region SelectedOwnerKeyChanged Event

        /// <summary>
        /// Identifies the SelectedOwnerKeyChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedOwnerKeyChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedOwnerKeyChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(CalendarView));

        /// <summary>
        /// Occurs after the selected owner has been changed when in Multi-Calendar mode as result of user input. How calendar behave in Multi-Calendar mode is controlled
        /// by CalendarControl.MultiCalendarClickBehavior property.
        /// </summary>
        public event RoutedEventHandler SelectedOwnerKeyChanged
        {
            add { AddHandler(SelectedOwnerKeyChangedEvent, value); }
            remove { RemoveHandler(SelectedOwnerKeyChangedEvent, value); }
        }

        /// <summary>
        /// Raises SelectedOwnerKeyChangedEvent event.
        /// </summary>
        protected virtual void OnSelectedOwnerKeyChanged()
        {
            // Raised by OnIsOwnerSelectedChanged after an owner view becomes selected and its
            // siblings have been deselected.
            RoutedEventArgs e = new RoutedEventArgs(SelectedOwnerKeyChangedEvent);
            RaiseEvent(e);
        }
        #endregion

        /// <summary>
        /// Initializes the <see cref="CalendarView"/> class.
        /// </summary>
        static CalendarView()
        {
            // DefaultStyleKey is overridden so that the theme style keyed by CalendarView supplies
            // the control template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarView), new FrameworkPropertyMetadata(typeof(CalendarView)));
            // The related controls run their static initialization before the class handlers below
            // subscribe to their routed events.
            DateNavigator.StaticInit();
            WeekCalendarView.StaticInit();
            CalendarViewSelection.StaticInit();
            Controls.CondensedTimeline.StaticInit();

            // Class handlers run for every CalendarView instance, ahead of instance handlers, and
            // route child events into instance methods. An exception from any registration is
            // caught and ignored; registrations after the failing one in this block are then
            // skipped.
            try
            {
                EventManager.RegisterClassHandler(typeof(CalendarView), DateNavigator.UserDateChangedEvent,
                                                  new RoutedEventHandler(OnNavigatorUserDateChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), CalendarView.ItemTimeChangedEvent,
                                                  new RoutedEventHandler(OnHandleItemTimeChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), CalendarView.ItemOwnerChangedEvent,
                                                  new RoutedEventHandler(OnHandleItemOwnerChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), WeekCalendarView.AllDayScrollChangedEvent,
                                                  new RoutedEventHandler(OnHandleWeekViewAllDayScrollChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), WeekCalendarView.AppointmentScrollChangedEvent,
                                                  new RoutedEventHandler(OnHandleWeekViewAppointmentScrollChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), Selector.SelectedEvent, new RoutedEventHandler(OnSelected));
                EventManager.RegisterClassHandler(typeof(CalendarView), Selector.UnselectedEvent, new RoutedEventHandler(OnUnselected));
                EventManager.RegisterClassHandler(typeof(CalendarView), CalendarViewSelection.IsOwnerSelectedChangedEvent, new RoutedEventHandler(OnIsOwnerSelectedChanged));
                EventManager.RegisterClassHandler(typeof(CalendarView), Controls.CondensedTimeline.UserDateChangedEvent, new RoutedEventHandler(CondensedTimelineUserDateChanged));
            }
            catch { }
        }

        /// <summary>
        /// Per-owner views for multi-calendar mode. After SyncViewsCount has run, each list holds
        /// one entry per DisplayedOwners key in the same order; with no owners the lists are
        /// emptied. The MultiCalendar*Views properties expose them read-only.
        /// </summary>
        private List<WeekCalendarView> _DayViews = new List<WeekCalendarView>();
        private List<WeekCalendarView> _WeekViews = new List<WeekCalendarView>();
        private List<MonthCalendarView> _MonthViews = new List<MonthCalendarView>();
        private List<TimelineCalendarView> _TimelineViews = new List<TimelineCalendarView>();

        /// <summary>
        /// Initializes a new instance of the CalendarView class.
        /// </summary>
        public CalendarView()
        {
            // Unloading stops the marker timer, so an unloaded control does not keep a thread-pool
            // timer posting work to its Dispatcher.
            this.Unloaded += CalendarViewUnloaded;
            _ViewDisplayCustomizations = new ViewDisplayCustomizations();
            // Rule changes in the customizations object are routed to
            // ViewDisplayCustomizationsChanged, which re-renders the selected view.
            _ViewDisplayCustomizations.CustomizationsChanged += ViewDisplayCustomizationsChanged;
            // Gives SelectedAppointments its first value. With no template views yet, this is an
            // empty collection.
            UpdateSelectedAppointments();
        }

        private ViewDisplayCustomizations _ViewDisplayCustomizations;
        /// <summary>
        /// Template part PART_CalendarTab. Its index maps to SelectedView as 0 Day, 1 Week, 2
        /// Month, and any other index Timeline.
        /// </summary>
        private TabHeaderControl _TabControl;
        private DateNavigator _DateNavigator;
        private Panel _MultiDayViewPanel;
        private Panel _MultiWeekViewPanel;
        private Panel _MultiMonthViewPanel;
        private Panel _MultiTimelineViewPanel;
        private ScrollBar _TimelineScrollbar;
        private PageNavigation _PageNavigation;
        private TimelineRuler _TimelineRuler;
        /// <summary>
        /// Set at the end of OnApplyTemplate. Until then OnDisplayedOwnersChanged skips rebuilding
        /// views and UpdateCultureText returns at once.
        /// </summary>
        private bool _TemplateApplied;
        /// <summary>
        /// The open reminder window, or null. It is created by SetupReminderWindow and cleared by
        /// CloseReminderWindow or ReminderWindowClosed.
        /// </summary>
        private ReminderWindow _ReminderWindow;
        /// <summary>
        /// Created lazily by the CondensedViewConnector property once a model is set. The methods
        /// here touch it only when it is non-null.
        /// </summary>
        private CondensedViewConnector _CondensedViewConnector;

        /// <summary>
        /// Gets reference to the ViewDisplayCustomizations object instance. Use this object to customize day, month, timeline and calendar display. This object contains collection
        /// of visual rules object instances that you can add to customize appearance in calendar view.
        /// </summary>
        public ViewDisplayCustomizations ViewDisplayCustomizations
        {
            get { return _ViewDisplayCustomizations; }

        }

        /// <summary>
        /// Re-renders only the selected view when rules change: day and week views invalidate their
        /// hour panels, month views their day cells. When DayView, WeekView or MonthView is
        /// non-null, that template view alone is invalidated; otherwise all per-owner views of that
        /// kind are. With Timeline selected nothing is invalidated.
        /// </summary>
        private void ViewDisplayCustomizationsChanged(object sender, EventArgs e)
        {
            if (this.SelectedView == eCalendarView.Day)
            {
                if (DayView != null)
                {
                    DayView.InvalidateVisualHourViewPanels();
                }
                else
                {
                    foreach (var view in this.MultiCalendarDayViews)
                    {
                        view.InvalidateVisualHourViewPanels();
                    }
                }
            }
            else if (this.SelectedView == eCalendarView.Week)
            {
                if (WeekView != null)
                {
                    WeekView.InvalidateVisualHourViewPanels();
                }
                else
                {
                    foreach (var view in this.MultiCalendarWeekViews)
                    {
                        view.InvalidateVisualHourViewPanels();
                    }
                }
            }
            else if (this.SelectedView == eCalendarView.Month)
            {
                if (MonthView != null)
                {
                    MonthView.InvalidateMonthDaysVisual();
                }
                else
                {
                    foreach (var view in this.MultiCalendarMonthViews)
                    {
                        view.InvalidateMonthDaysVisual();
                    }
                }
            }
        }

        private void CalendarViewUnloaded(object sender, RoutedEventArgs e)
        {
            StopCurrentTimeMarkerAutoUpdate();
        }

        /// <summary>
        /// Indicates whether calendar is in design-time mode.
        /// </summary>
        private bool IsDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(this); }
        }

        /// <summary>
        /// Single source of the marker time: the pinned CurrentTime if set, otherwise the local
        /// clock.
        /// </summary>
        internal DateTime GetCurrentTime()
        {
            return (CurrentTime == null ? DateTime.Now : CurrentTime.Value);
        }

        private static void OnSelected(object sender, RoutedEventArgs e)
        {
            ((CalendarView)sender).NotifyIsSelectedChanged(e.OriginalSource as FrameworkElement, true, e);
        }

        private static void OnUnselected(object sender, RoutedEventArgs e)
        {
            ((CalendarView)sender).NotifyIsSelectedChanged(e.OriginalSource as FrameworkElement, false, e);
        }

        /// <summary>
        /// Keeps the appointment selection to one appointment. When an AppointmentView is selected,
        /// every other selected view is deselected unless it shows the same Appointment with the
        /// same ParentView, so several views of one appointment in one kind of view stay selected
        /// together. In multi-calendar mode, the owner of the newly selected appointment also
        /// becomes the selected owner.
        /// </summary>
        private void NotifyIsSelectedChanged(FrameworkElement element, bool isSelected, RoutedEventArgs e)
        {
            if (isSelected)
            {
                AppointmentView view = element as AppointmentView;
                // Selecting an element that is not an AppointmentView returns without refreshing
                // SelectedAppointments, while every deselection reaches the refresh at the end.
                if (view == null)
                    return;
                ReadOnlyCollection<AppointmentView> items = this.SelectedAppointmentsInternal;
                foreach (AppointmentView selectedView in items)
                {
                    if (!ReferenceEquals(view, selectedView))
                    {
                        if (!ReferenceEquals(view.Appointment, selectedView.Appointment) ||
                             CalendarView.GetParentView(view) != CalendarView.GetParentView(selectedView))
                        {
                            selectedView.IsSelected = false;
                        }
                    }
                }

                // Assigning SelectedOwnerKey only marks the matching owner view;
                // OnIsOwnerSelectedChanged then deselects the other owners when that event reaches
                // this control.
                if (IsMultiCalendar && view.Appointment.OwnerKey != this.SelectedOwnerKey)
                {
                    this.SelectedOwnerKey = view.Appointment.OwnerKey;
                }
            }
            UpdateSelectedAppointments();
        }

        /// <summary>
        /// DateNavigator's UserDateChanged reaching the control is re-raised as the control's own
        /// UserDateChanged, with the control as source.
        /// </summary>
        private static void OnNavigatorUserDateChanged(object sender, RoutedEventArgs e)
        {
            CalendarView view = sender as CalendarView;
            if (view != null)
                view.OnNavigatorUserDateChanged(e);
        }
        private void OnNavigatorUserDateChanged(RoutedEventArgs e)
        {
            OnUserDateChanged();
        }

        /// <summary>
        /// Owner changes from items are handled the same way as time changes: the item is passed to
        /// UpdateCustomItem unless the event was already handled.
        /// </summary>
        private static void OnHandleItemOwnerChanged(object sender, RoutedEventArgs e)
        {
            CalendarView view = sender as CalendarView;
            if (view != null)
                view.OnHandleItemOwnerChanged(e);
        }

        /// <summary>
        /// Keeps owner selection and appointment selection consistent in multi-calendar mode; in
        /// single mode it returns at once. The source must be a CalendarViewSelection, otherwise
        /// nothing happens.
        /// </summary>
        private void OnIsOwnerSelectedChanged(RoutedEventArgs e)
        {
            if (!IsMultiCalendar)
                return;
            var items = this.SelectedAppointments;
            CalendarViewSelection view = e.OriginalSource as CalendarViewSelection;
            if (view == null)
                return;

            // Only WeekCalendarView and MonthCalendarView sources provide DisplayedOwnerKey here.
            // For any other source ownerKey stays null, so the deselection below then matches
            // appointments whose OwnerKey is null.
            string ownerKey = null;
            if (view is WeekCalendarView)
            {
                ownerKey = ((WeekCalendarView)view).DisplayedOwnerKey;
            }
            else if (view is MonthCalendarView)
            {
                ownerKey = ((MonthCalendarView)view).DisplayedOwnerKey;
            }

            // An owner view losing selection deselects that owner's appointments, so no
            // appointment of a deselected owner stays selected.
            if (!view.IsOwnerSelected && items != null && items.Count > 0)
            {
                foreach (AppointmentView av in items)
                {
                    if (av.Appointment != null && av.Appointment.OwnerKey == ownerKey)
                    {
                        av.IsSelected = false;
                    }
                }
            }

            // Siblings are compared by reference, and only the views of the current SelectedView
            // kind are touched. Once they are cleared, SelectedOwnerKeyChanged is raised once.
            if (view.IsOwnerSelected)
            {
                // Make sure only this control has IsSelected value to true
                var dayViews = this.MultiCalendarDayViews;
                var weekViews = this.MultiCalendarWeekViews;
                var monthViews = this.MultiCalendarMonthViews;
                var timelineViews = this.MultiCalendarTimelineViews;
                if (this.SelectedView == eCalendarView.Day && dayViews != null)
                {
                    foreach (WeekCalendarView dayView in dayViews)
                    {
                        if (!ReferenceEquals(dayView, view))
                            dayView.IsOwnerSelected = false;
                    }
                }
                else if (this.SelectedView == eCalendarView.Week && weekViews != null)
                {
                    foreach (WeekCalendarView weekView in weekViews)
                    {
                        if (!ReferenceEquals(weekView, view))
                            weekView.IsOwnerSelected = false;
                    }
                }
                else if (this.SelectedView == eCalendarView.Month && monthViews != null)
                {
                    foreach (MonthCalendarView monthView in monthViews)
                    {
                        if (!ReferenceEquals(monthView, view))
                            monthView.IsOwnerSelected = false;
                    }
                }
                else if (this.SelectedView == eCalendarView.Timeline && timelineViews != null)
                {
                    foreach (TimelineCalendarView timelineView in timelineViews)
                    {
                        if (!ReferenceEquals(timelineView, view))
                            timelineView.IsOwnerSelected = false;
                    }
                }
                OnSelectedOwnerKeyChanged();
            }
        }
        private static void OnIsOwnerSelectedChanged(object sender, RoutedEventArgs e)
        {
            CalendarView view = sender as CalendarView;
            if (view != null)
            {
                view.OnIsOwnerSelectedChanged(e);
            }
        }

        /// <summary>
        /// Class handler for the condensed timeline's UserDateChanged. Like the navigator handler,
        /// it re-raises the event as the control's own UserDateChanged.
        /// </summary>
        public static void CondensedTimelineUserDateChanged(object sender, RoutedEventArgs e)
        {
            CalendarView view = sender as CalendarView;
            if (view != null)
            {
                view.OnCondensedTimelineUserDateChanged(e);
            }
        }

        public void OnCondensedTimelineUserDateChanged(RoutedEventArgs e)
        {
            OnUserDateChanged();
        }

        /// <summary>
        /// Particular to the multi-calendar mode. This property holds the key for the currently selected owner.
        /// </summary>
        public string SelectedOwnerKey
        {
            // Derived, not stored. It returns the DisplayedOwnerKey of the first per-owner view of
            // the selected kind whose IsOwnerSelected is true. It returns null outside
            // multi-calendar mode or when no owner view is selected.
            get
            {
                if (!IsMultiCalendar)
                    return null;

                if (this.SelectedView == eCalendarView.Day && MultiCalendarDayViews != null)
                {
                    foreach (WeekCalendarView dayView in MultiCalendarDayViews)
                    {
                        if (dayView.IsOwnerSelected)
                        {
                            return dayView.DisplayedOwnerKey;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Week && MultiCalendarWeekViews != null)
                {
                    foreach (WeekCalendarView weekView in MultiCalendarWeekViews)
                    {
                        if (weekView.IsOwnerSelected)
                        {
                            return weekView.DisplayedOwnerKey;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Month && MultiCalendarMonthViews != null)
                {
                    foreach (MonthCalendarView monthView in MultiCalendarMonthViews)
                    {
                        if (monthView.IsOwnerSelected)
                        {
                            return monthView.DisplayedOwnerKey;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Timeline && MultiCalendarTimelineViews != null)
                {
                    foreach (TimelineCalendarView timelineView in MultiCalendarTimelineViews)
                    {
                        if (timelineView.IsOwnerSelected)
                        {
                            return timelineView.DisplayedOwnerKey;

                        }
                    }
                }
                return null;
            }
            // Marks the first view of the selected kind whose key equals the value. An unknown
            // key, or single mode, changes nothing. Previously selected owners are not cleared
            // here; that happens in OnIsOwnerSelectedChanged.
            set
            {
                if (!IsMultiCalendar)
                    return;
                if (this.SelectedView == eCalendarView.Day && MultiCalendarDayViews != null)
                {
                    foreach (WeekCalendarView dayView in MultiCalendarDayViews)
                    {
                        if (dayView.DisplayedOwnerKey == value)
                        {
                            dayView.IsOwnerSelected = true;
                            break;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Week && MultiCalendarWeekViews != null)
                {
                    foreach (WeekCalendarView weekView in MultiCalendarWeekViews)
                    {
                        if (weekView.DisplayedOwnerKey == value)
                        {
                            weekView.IsOwnerSelected = true;
                            break;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Month && MultiCalendarMonthViews != null)
                {
                    foreach (MonthCalendarView monthView in MultiCalendarMonthViews)
                    {

                        if (monthView.DisplayedOwnerKey == value)
                        {
                            monthView.IsOwnerSelected = true;
                            break;
                        }
                    }
                }
                else if (this.SelectedView == eCalendarView.Timeline && MultiCalendarTimelineViews != null)
                {
                    foreach (TimelineCalendarView timelineView in MultiCalendarTimelineViews)
                    {

                        if (timelineView.DisplayedOwnerKey == value)
                        {
                            timelineView.IsOwnerSelected = true;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// An item whose OwnerKey changed is re-placed in the selected view. Events already marked
        /// handled are ignored.
        /// </summary>
        private void OnHandleItemOwnerChanged(RoutedEventArgs e)
        {
            if (!e.Handled)
            {
                UIElement element = e.Source as UIElement;
                if (element != null)
                    UpdateCustomItem(element);
            }
        }

        private static void OnHandleItemTimeChanged(object sender, RoutedEventArgs e)
        {
            CalendarView view = sender as CalendarView;
            if (view != null)
                view.OnHandleItemTimeChanged(e);
        }
        private void OnHandleItemTimeChanged(RoutedEventArgs e)
        {
            if (!e.Handled)
            {
                UIElement element = e.Source as UIElement;
                if (element != null)
                    UpdateCustomItem(element);
            }
        }

        /// <summary>
        /// Updates only the single template view of the selected kind. Per-owner views in
        /// multi-calendar mode are not reached from here, and nothing happens when that template
        /// view is missing.
        /// </summary>
        private void UpdateCustomItem(UIElement item)
        {
            if (this.SelectedView == eCalendarView.Day && this.DayView != null)
                this.DayView.UpdateCustomItem(item);
            else if (this.SelectedView == eCalendarView.Week && WeekView != null)
                this.WeekView.UpdateCustomItem(item);
            else if (this.SelectedView == eCalendarView.Month && MonthView != null)
                MonthView.UpdateCustomItem(item);
            else if (this.SelectedView == eCalendarView.Timeline && TimelineView != null)
                TimelineView.UpdateCustomItem(item);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Handlers on the previous template's parts are detached first, because a template can
            // be applied more than once and the old parts would otherwise keep calling into this
            // control.
            if (_TabControl != null)
                _TabControl.SelectionChanged -= TabControlSelectionChanged;

            if (_TimelineScrollbar != null)
                _TimelineScrollbar.Scroll -= TimelineScrollbarScroll;

            if (_PageNavigation != null)
            {
                _PageNavigation.NavigateNextPage -= TimelineNavigateNextPage;
                _PageNavigation.NavigatePreviousPage -= TimelineNavigatePreviousPage;
                _PageNavigation.NavigateToday -= TimelineNavigateToday;
            }

            // The previous template views are unlinked from this control before the new parts are
            // fetched.
            if (this.DayView != null)
                DayView.ParentView = null;
            if (this.WeekView != null)
                WeekView.ParentView = null;
            if (this.MonthView != null)
                MonthView.ParentView = null;
            if (this.TimelineView != null)
                TimelineView.ParentView = null;

            // Per-owner views are torn down from the end of each list: removed from the list,
            // their bound properties cleared, remaining bindings dropped, and taken out of the old
            // panel. The panel is then emptied. Only lists whose old panel exists are torn down;
            // UpdateMultiCalendarControls below rebuilds the views in the new panels.
            if (_MultiDayViewPanel != null)
            {
                if (_DayViews != null)
                {
                    while (_DayViews.Count > 0)
                    {
                        WeekCalendarView view = _DayViews[_DayViews.Count - 1];
                        _DayViews.Remove(view);
                        ClearWeekCalendarDayView(view);
                        BindingOperations.ClearAllBindings(view);
                        if (_MultiDayViewPanel != null && view.Parent == _MultiDayViewPanel)
                        {
                            _MultiDayViewPanel.Children.Remove(view);
                        }
                    }
                }
                _MultiDayViewPanel.Children.Clear();
            }
            if (_MultiWeekViewPanel != null)
            {
                if (_WeekViews != null)
                {
                    while (_WeekViews.Count > 0)
                    {
                        WeekCalendarView view = _WeekViews[_WeekViews.Count - 1];
                        _WeekViews.Remove(view);
                        ClearWeekCalendarWeekView(view);
                        BindingOperations.ClearAllBindings(view);
                        if (_MultiWeekViewPanel != null && view.Parent == _MultiWeekViewPanel)
                        {
                            _MultiWeekViewPanel.Children.Remove(view);
                        }
                    }
                }
                _MultiWeekViewPanel.Children.Clear();
            }
            if (_MultiMonthViewPanel != null)
            {
                if (_MonthViews != null)
                {
                    while (_MonthViews.Count > 0)
                    {
                        MonthCalendarView view = _MonthViews[_MonthViews.Count - 1];
                        _MonthViews.Remove(view);
                        ClearMonthCalendarView(view);
                        BindingOperations.ClearAllBindings(view);
                        if (_MultiMonthViewPanel != null && view.Parent == _MultiMonthViewPanel)
                        {
                            _MultiMonthViewPanel.Children.Remove(view);
                        }
                    }
                }
                _MultiMonthViewPanel.Children.Clear();
            }
            if (_MultiTimelineViewPanel != null)
            {
                if (_TimelineViews != null)
                {
                    while (_TimelineViews.Count > 0)
                    {
                        TimelineCalendarView view = _TimelineViews[_TimelineViews.Count - 1];
                        _TimelineViews.Remove(view);
                        ClearTimelineCalendarView(view);
                        BindingOperations.ClearAllBindings(view);
                        if (_MultiTimelineViewPanel != null && view.Parent == _MultiTimelineViewPanel)
                        {
                            _MultiTimelineViewPanel.Children.Remove(view);
                        }
                    }
                }
                _MultiTimelineViewPanel.Children.Clear();
            }

            // The panel fields are reset, so they stay null unless the new template is searched in
            // multi-calendar mode just below.
            _MultiDayViewPanel = null;
            _MultiMonthViewPanel = null;
            _MultiWeekViewPanel = null;
            _MultiTimelineViewPanel = null;

            // Every template part is optional: each is cast with as, so a missing or differently
            // typed part leaves its field null, and later code checks for that.
            _TabControl = GetTemplateChild("PART_CalendarTab") as TabHeaderControl;
            _DateNavigator = GetTemplateChild("PART_DateNavigator") as DateNavigator;
            _PageNavigation = GetTemplateChild("PART_PageNavigation") as PageNavigation;
            _TimelineRuler = GetTemplateChild("PART_TimelineRuler") as TimelineRuler;

            if (_PageNavigation != null)
            {
                _PageNavigation.NavigateNextPage += TimelineNavigateNextPage;
                _PageNavigation.NavigatePreviousPage += TimelineNavigatePreviousPage;
                _PageNavigation.NavigateToday += TimelineNavigateToday;
            }

            // The multi-calendar panels are looked up only when owners are already set. If owners
            // are added after this point, UpdateMultiCalendarControls finds null panels and
            // creates no views until the template is applied again.
            if (this.IsMultiCalendar)
            {
                _MultiDayViewPanel = this.GetTemplateChild("DayMultiPanel") as Panel;
                _MultiWeekViewPanel = this.GetTemplateChild("WeekMultiPanel") as Panel;
                _MultiMonthViewPanel = this.GetTemplateChild("MonthMultiPanel") as Panel;
                _MultiTimelineViewPanel = this.GetTemplateChild("TimelineMultiPanel") as Panel;
            }

            // Runs before DayView and the other template views are fetched below. Reading
            // DisplayedOwners inside it can create the empty collection through that property's
            // getter.
            UpdateMultiCalendarControls();

            // In single mode, these four template views are the ones every routing method uses.
            DayView = GetTemplateChild("dayView") as WeekCalendarView;
            WeekView = GetTemplateChild("weekView") as WeekCalendarView;
            MonthView = GetTemplateChild("monthView") as MonthCalendarView;
            TimelineView = GetTemplateChild("timelineView") as TimelineCalendarView;
            _TimelineScrollbar = GetTemplateChild("PART_TimelineScrollBar") as ScrollBar;
            if (_TimelineScrollbar != null)
            {
                _TimelineScrollbar.Scroll += TimelineScrollbarScroll;
            }
            // ParentView links each new template view back to this control.
            if (this.DayView != null)
                this.DayView.ParentView = this;
            if (WeekView != null)
                this.WeekView.ParentView = this;
            if (this.MonthView != null)
                this.MonthView.ParentView = this;
            if (this.TimelineView != null)
                this.TimelineView.ParentView = this;

            if (_TabControl != null)
                _TabControl.SelectionChanged += TabControlSelectionChanged;

            // Brings the new tab strip to SelectedView. The SelectionChanged handler is already
            // attached, so a change here runs TabControlSelectionChanged, which assigns the same
            // SelectedView again and so changes nothing.
            if (_TabControl != null && _TabControl.SelectedIndex != this.SelectedViewIndex)
                _TabControl.SelectedIndex = this.SelectedViewIndex;

            // Fallback when the selected view is hidden, each step tested once in this order: Day
            // to Week, Week to Month, Month to Day, Timeline to Day, each only when the target is
            // visible. Example: Day selected, Day hidden and Week visible moves to Week. With Day
            // and Week hidden and Month visible it stays on Day, since the first step needs Week
            // visible and the later steps test other selections.
            if (this.SelectedView == eCalendarView.Day && this.DayViewVisibility != Visibility.Visible &&
                 this.WeekViewVisibility == Visibility.Visible)
            {
                this.SelectedView = eCalendarView.Week;
            }

            if (this.SelectedView == eCalendarView.Week && this.WeekViewVisibility != Visibility.Visible &&
                this.MonthViewVisibility == Visibility.Visible)
            {
                this.SelectedView = eCalendarView.Month;
            }

            if (this.SelectedView == eCalendarView.Month && this.MonthViewVisibility != Visibility.Visible &&
                this.DayViewVisibility == Visibility.Visible)
            {
                this.SelectedView = eCalendarView.Day;
            }

            if (SelectedView == eCalendarView.Timeline && TimelineViewVisibility != Visibility.Visible &&
                DayViewVisibility == Visibility.Visible)
            {
                SelectedView = eCalendarView.Day;
            }

            // Tells all views, the new template views included, which kind is selected.
            NotifyViewsOnSelection();

            // Refreshes the marker in the new views whether or not the timer is running.
            UpdateCurrentTimeMarker();

            // From here on, owner changes rebuild the per-owner views directly through
            // OnDisplayedOwnersChanged.
            _TemplateApplied = true;

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Refreshes the culture dependent text displayed by the currently selected view.
        /// </summary>
        public void UpdateCultureText()
        {
            // Forces the selected view to rebuild its date text by changing one date property by a
            // day and back. A dependency property raises its changed callback only when the value
            // differs, so assigning the same date would do nothing. Day uses DayViewDate, Week and
            // Month their end date, Timeline its start; the sync handlers also run for both steps.
            if (!_TemplateApplied)
                return;

            if (this.SelectedView == eCalendarView.Day)
            {
                DateTime date = this.DayViewDate;
                this.DayViewDate = date.AddDays(1);
                this.DayViewDate = date;
                return;
            }
            else if (this.SelectedView == eCalendarView.Week)
            {
                DateTime date = this.WeekViewEndDate;
                this.WeekViewEndDate = date.AddDays(1);
                this.WeekViewEndDate = date;
                return;
            }
            else if (this.SelectedView == eCalendarView.Month)
            {
                DateTime date = this.MonthViewEndDate;
                this.MonthViewEndDate = date.AddDays(1);
                this.MonthViewEndDate = date;
                return;
            }
            else if (this.SelectedView == eCalendarView.Timeline)
            {
                DateTime date = this.TimelineViewStartDate;
                this.TimelineViewStartDate = date.AddDays(1);
                this.TimelineViewStartDate = date;
            }
        }

        /// <summary>
        /// Recentres the condensed range on today, keeping its length, and puts the timeline at
        /// today 08:00. Example: a 720-hour range gives start = today minus 360 hours (15 days) and
        /// end = start plus 720 hours. The end is assigned before the start, and the connector's
        /// UpdateSuspended flag is true during the three assignments and false afterwards.
        /// </summary>
        private void TimelineNavigateToday(object sender, RoutedEventArgs e)
        {
            TimeSpan newDuration = this.CondensedViewEndDate.Subtract(this.CondensedViewStartDate);
            DateTime start = DateTime.Today.AddHours(-Math.Round(newDuration.TotalHours/2));

            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = true;
            this.CondensedViewEndDate = start.Add(newDuration);
            this.CondensedViewStartDate = start;
            this.TimelineViewStartDate = DateTime.Today.AddHours(8);
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = false;
            OnUserDateChanged();
        }

        /// <summary>
        /// Moves the condensed range back by its own length and centres the timeline in it.
        /// Example: 1 Jan to 31 Jan (720 hours) becomes 2 Dec to 1 Jan, and the timeline starts at
        /// 2 Dec plus 360 hours, 17 Dec 00:00. UserDateChanged follows, since this is a user
        /// action.
        /// </summary>
        private void TimelineNavigatePreviousPage(object sender, RoutedEventArgs e)
        {
            TimeSpan newDuration = this.CondensedViewEndDate.Subtract(this.CondensedViewStartDate);
            DateTime start = this.CondensedViewStartDate.Subtract(newDuration);
            
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = true;
            this.CondensedViewEndDate = start.Add(newDuration);
            this.CondensedViewStartDate = start;
            this.TimelineViewStartDate = start.AddHours(Math.Round(newDuration.TotalHours/2));
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = false;
            OnUserDateChanged();
        }

        /// <summary>
        /// Moves the condensed range forward by its own length. Example: 1 Jan to 31 Jan (720
        /// hours) becomes 31 Jan to 2 Mar in a non-leap year, and the timeline starts 360 hours in,
        /// on 15 Feb. The suspension flag is handled as in TimelineNavigateToday.
        /// </summary>
        private void TimelineNavigateNextPage(object sender, RoutedEventArgs e)
        {
            TimeSpan newDuration = this.CondensedViewEndDate.Subtract(this.CondensedViewStartDate);
            DateTime start = this.CondensedViewStartDate.Add(newDuration);
            
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = true;
            this.CondensedViewEndDate = start.Add(newDuration);
            this.CondensedViewStartDate = start;
            this.TimelineViewStartDate = start.AddHours(Math.Round(newDuration.TotalHours/2));
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.UpdateSuspended = false;
            OnUserDateChanged();
        }

        /// <summary>
        /// The scroll-bar value counts hours from CondensedViewStartDate (see
        /// UpdateTimelineScrollBar) and is rounded to a whole hour. Example: with the condensed
        /// start at 1 Jan 00:00, a value of 37.4 gives 2 Jan 13:00.
        /// </summary>
        private void TimelineScrollbarScroll(object sender, ScrollEventArgs e)
        {
            DateTime start = this.CondensedViewStartDate.AddHours(Math.Round(_TimelineScrollbar.Value));
            // When a period lasts a day or more, the start snaps to midnight: after 12:00 it goes
            // to the next day, otherwise to the same day. In the example above, 2 Jan 13:00
            // becomes 3 Jan 00:00, while 2 Jan 12:00 would become 2 Jan 00:00.
            if (TimelinePeriodDurationMinutes >= 1440)
            {
                start = start.Hour > 12 ? start.Date.AddDays(1) : start.Date;
            }
            this.TimelineViewStartDate = start;
            OnUserDateChanged();
        }

        /// <summary>
        /// Scales the scroll bar in hours over the condensed range, only while Timeline is
        /// selected. Maximum is the rounded range length, Value the timeline start's offset, and
        /// SmallChange one period but at least one hour. Example: a 720-hour range and a timeline
        /// starting 360 hours in give Maximum 720 and Value 360.
        /// </summary>
        private void UpdateTimelineScrollBar()
        {
            ScrollBar element = _TimelineScrollbar;
            if (element == null || this.SelectedView != eCalendarView.Timeline)
                return;
            element.Minimum = 0;
            element.Maximum = Math.Round(this.CondensedViewEndDate.Subtract(this.CondensedViewStartDate).TotalHours);
            element.Value = this.TimelineViewStartDate.Subtract(this.CondensedViewStartDate).TotalHours;
            element.SmallChange = Math.Max(1, this.TimelinePeriodDurationMinutes / 60d);
            // LargeChange is one screen of hours. Example: a 960-pixel wide control with 48-pixel
            // periods of 30 minutes gives 960 / 48 = 20 periods * 0.5 = 10 hours. Before the first
            // layout (width 0) or with a non-positive period width, it falls back to 24.
            if (this.TimelinePeriodWidth > 0 && this.RenderSize.Width > 0)
                element.LargeChange = Math.Round(this.RenderSize.Width / this.TimelinePeriodWidth * ((double)this.TimelinePeriodDurationMinutes / 60d));
            else
                element.LargeChange = 24;
        }

        /// <summary>
        /// Sends deselection to every kind that is not selected before sending selection to the
        /// current one. In multi-calendar mode a group is treated as a whole: the first per-owner
        /// view's IsViewSelected decides whether the group is deselected, while selection goes to
        /// each member not yet selected.
        /// </summary>
        private void NotifyViewsOnSelection()
        {
            if (this.SelectedView != eCalendarView.Day)
            {
                if (!IsMultiCalendar && this.DayView != null && DayView.IsViewSelected)
                    DayView.OnViewDeselected();
                else if (IsMultiCalendar && _DayViews.Count > 0 && _DayViews[0].IsViewSelected)
                {
                    foreach (var view in _DayViews)
                    {
                        view.OnViewDeselected();
                    }
                }
            }
            if (this.SelectedView != eCalendarView.Week)
            {
                if (!IsMultiCalendar && this.WeekView != null && WeekView.IsViewSelected)
                    WeekView.OnViewDeselected();
                else if (IsMultiCalendar && _WeekViews.Count > 0 && _WeekViews[0].IsViewSelected)
                {
                    foreach (var view in _WeekViews)
                    {
                        view.OnViewDeselected();
                    }
                }
            }
            if (this.SelectedView != eCalendarView.Month)
            {
                if (!IsMultiCalendar && this.MonthView != null && MonthView.IsViewSelected)
                    MonthView.OnViewDeselected();
                else if (IsMultiCalendar && _MonthViews.Count > 0 && _MonthViews[0].IsViewSelected)
                {
                    foreach (var view in _MonthViews)
                    {
                        view.OnViewDeselected();
                    }
                }
            }

            if (this.SelectedView != eCalendarView.Timeline)
            {
                if (!IsMultiCalendar && this.TimelineView != null && TimelineView.IsViewSelected)
                    TimelineView.OnViewDeselected();
                else if (IsMultiCalendar && _TimelineViews.Count > 0 && _TimelineViews[0].IsViewSelected)
                {
                    foreach (var view in _TimelineViews)
                    {
                        view.OnViewDeselected();
                    }
                }
            }

            // Only one of the four selection blocks below applies, the one for SelectedView. Each
            // calls OnViewSelected only on views that are not already selected.
            if (this.SelectedView == eCalendarView.Day)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _DayViews)
                    {
                        if (!view.IsViewSelected)
                            view.OnViewSelected();
                    }
                }
                else if (this.DayView != null && !DayView.IsViewSelected)
                    DayView.OnViewSelected();
            }
            if (this.SelectedView == eCalendarView.Week)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _WeekViews)
                    {
                        if (!view.IsViewSelected)
                            view.OnViewSelected();
                    }
                }
                else if (this.WeekView != null && !WeekView.IsViewSelected)
                    WeekView.OnViewSelected();
            }
            if (this.SelectedView == eCalendarView.Month)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _MonthViews)
                    {
                        if (!view.IsViewSelected)
                            view.OnViewSelected();
                    }
                }
                else if (this.MonthView != null && !MonthView.IsViewSelected)
                    MonthView.OnViewSelected();
            }
            if (this.SelectedView == eCalendarView.Timeline)
            {
                // Connector updates are resumed before the timeline views are selected and the
                // scroll bar is sized.
                if (_CondensedViewConnector != null) _CondensedViewConnector.UpdateSuspended = false;

                if (IsMultiCalendar)
                {
                    foreach (var view in _TimelineViews)
                    {
                        if (!view.IsViewSelected)
                            view.OnViewSelected();
                    }
                }
                else if (this.TimelineView != null && !TimelineView.IsViewSelected)
                    TimelineView.OnViewSelected();

                UpdateTimelineScrollBar();
            }
            else
            {
                // For every other view, connector updates stay suspended, so a range change while
                // the timeline is hidden sets the range without resuming them.
                if (_CondensedViewConnector != null) _CondensedViewConnector.UpdateSuspended = true;
            }
        }

        /// <summary>
        /// User tab clicks become SelectedView changes. The date navigator switches its mode for
        /// Day, Week and Month, and keeps its previous mode when Timeline is chosen.
        /// </summary>
        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedView = GetSelectedViewFromIndex(_TabControl.SelectedIndex);
            if (_DateNavigator != null)
            {
                if (this.SelectedView == eCalendarView.Day)
                    _DateNavigator.NavigationType = eDateNavigationType.Day;
                else if (this.SelectedView == eCalendarView.Month)
                    _DateNavigator.NavigationType = eDateNavigationType.Month;
                else if (this.SelectedView == eCalendarView.Week)
                    _DateNavigator.NavigationType = eDateNavigationType.Week;
            }
        }

        /// <summary>
        /// Maps a tab index to a view. Any index other than 0, 1 or 2, including -1 for no
        /// selection, gives Timeline.
        /// </summary>
        private eCalendarView GetSelectedViewFromIndex(int i)
        {
            if (i == 0)
                return eCalendarView.Day;
            else if (i == 1)
                return eCalendarView.Week;
            else if (i == 2)
                return eCalendarView.Month;
            else
                return eCalendarView.Timeline;
        }

        /// <summary>
        /// Gets the currently selected View tab for the control.
        /// </summary>
        private int SelectedViewIndex
        {
            // Inverse of GetSelectedViewFromIndex. Timeline, and any other value such as None,
            // gives 3.
            get
            {
                if (this.SelectedView == eCalendarView.Day)
                    return 0;
                else if (this.SelectedView == eCalendarView.Week)
                    return 1;
                else if (this.SelectedView == eCalendarView.Month)
                    return 2;
                return 3;
            }
        }

        /// <summary>
        /// Gets associated AppointmentView object that was created to represent Appointment object.
        /// </summary>
        /// <param name="appointment">Appointment object for which to find AppointmentView.</param>
        /// <returns></returns>
        public AppointmentView GetAppointmentView(Appointment appointment)
        {
            // In multi-calendar mode returns the first AppointmentView found among the per-owner
            // views of the selected kind, or null when none has one. If no multi branch matches
            // the selected kind, the search falls through to the template views below.
            if (IsMultiCalendar)
            {
                if (this.SelectedView == eCalendarView.Day && MultiCalendarDayViews != null)
                {
                    foreach (WeekCalendarView dayView in MultiCalendarDayViews)
                    {
                        var appView = dayView.GetAppointmentView(appointment);
                        if (appView != null)
                        {
                            return appView;
                        }
                    }
                    return null;
                }
                else if (this.SelectedView == eCalendarView.Week && MultiCalendarWeekViews != null)
                {
                    foreach (WeekCalendarView weekView in MultiCalendarWeekViews)
                    {
                        var appView = weekView.GetAppointmentView(appointment);
                        if (appView != null)
                        {
                            return appView;
                        }
                    }
                    return null;
                }
                else if (this.SelectedView == eCalendarView.Month && MultiCalendarMonthViews != null)
                {
                    foreach (MonthCalendarView monthView in MultiCalendarMonthViews)
                    {
                        var appView = monthView.GetAppointmentView(appointment);
                        if (appView != null)
                        {
                            return appView;
                        }
                    }
                    return null;
                }
                else if (this.SelectedView == eCalendarView.Timeline && MultiCalendarTimelineViews != null)
                {
                    foreach (TimelineCalendarView timelineView in MultiCalendarTimelineViews)
                    {
                        var appView = timelineView.GetAppointmentView(appointment);
                        if (appView != null)
                        {
                            return appView;
                        }
                    }
                    return null;
                }
            }
            // Single mode: asks only the template view of the selected kind; with that view
            // missing the result is null.
            if (this.SelectedView == eCalendarView.Day && this.DayView != null)
                return this.DayView.GetAppointmentView(appointment);
            if (this.SelectedView == eCalendarView.Week && this.WeekView != null)
                return this.WeekView.GetAppointmentView(appointment);
            if (this.SelectedView == eCalendarView.Month && this.MonthView != null)
                return this.MonthView.GetAppointmentView(appointment);
            if (this.SelectedView == eCalendarView.Timeline && this.TimelineView != null)
                return this.TimelineView.GetAppointmentView(appointment);
            return null;
        }

        /// <summary>
        /// Synchronizes SelectedAppointments
        /// </summary>
        public void UpdateSelectedAppointments()
        {
            // Assigns a fresh snapshot to the read-only property. In multi-calendar mode each
            // snapshot is a new collection object, so the property's change callback runs on every
            // refresh.
            this.SelectedAppointments = SelectedAppointmentsInternal;
        }

        private ReadOnlyCollection<AppointmentView> SelectedAppointmentsInternal
        {
            get
            {
                // Multi mode concatenates each owner view's selection in owner order into a new
                // collection. Single mode returns the template view's own collection.
                if (IsMultiCalendar)
                {
                    if (this.SelectedView == eCalendarView.Day && MultiCalendarDayViews != null)
                    {
                        List<AppointmentView> result = new List<AppointmentView>();
                        foreach (WeekCalendarView dayView in MultiCalendarDayViews)
                        {
                            result.AddRange(dayView.SelectedAppointments);
                        }
                        return new ReadOnlyCollection<AppointmentView>(result);
                    }
                    else if (this.SelectedView == eCalendarView.Week && MultiCalendarWeekViews != null)
                    {
                        List<AppointmentView> result = new List<AppointmentView>();
                        foreach (WeekCalendarView weekView in MultiCalendarWeekViews)
                        {
                            result.AddRange(weekView.SelectedAppointments);
                        }
                        return new ReadOnlyCollection<AppointmentView>(result);
                    }
                    else if (this.SelectedView == eCalendarView.Month && MultiCalendarMonthViews != null)
                    {
                        List<AppointmentView> result = new List<AppointmentView>();
                        foreach (MonthCalendarView monthView in MultiCalendarMonthViews)
                        {
                            result.AddRange(monthView.SelectedAppointments);
                        }
                        return new ReadOnlyCollection<AppointmentView>(result);
                    }
                    else if (this.SelectedView == eCalendarView.Timeline && MultiCalendarTimelineViews != null)
                    {
                        List<AppointmentView> result = new List<AppointmentView>();
                        foreach (TimelineCalendarView timelineView in MultiCalendarTimelineViews)
                        {
                            result.AddRange(timelineView.SelectedAppointments);
                        }
                        return new ReadOnlyCollection<AppointmentView>(result);
                    }
                }
                else
                {
                    if (this.SelectedView == eCalendarView.Day && this.DayView != null)
                        return this.DayView.SelectedAppointments;
                    if (this.SelectedView == eCalendarView.Week && this.WeekView != null)
                        return this.WeekView.SelectedAppointments;
                    if (this.SelectedView == eCalendarView.Month && this.MonthView != null)
                        return this.MonthView.SelectedAppointments;
                    if (this.SelectedView == eCalendarView.Timeline && this.TimelineView != null)
                        return this.TimelineView.SelectedAppointments;
                }
                // With no matching view the result is an empty collection, never null, so callers
                // can read Count directly.
                return new ReadOnlyCollection<AppointmentView>(new List<AppointmentView>());
            }
        }

        /// <summary>
        /// Shows the appointments for the specified date.
        /// </summary>
        /// <param name="date">The date to show.</param>
        public void ShowDate(DateTime date)
        {
            // Day only sets DayViewDate, and its changed handler syncs the other views. The other
            // kinds move their range only when the date lies outside it, and do not set
            // DayViewDate themselves.
            if (this.SelectedView == eCalendarView.Day)
            {
                this.DayViewDate = date;
                return;
            }
            if (this.SelectedView == eCalendarView.Week)
            {
                if (date < this.WeekViewStartDate || date > this.WeekViewEndDate)
                {
                    WeekViewStartDate = DateHelper.GetDateForDayOfWeek(date, DateHelper.GetFirstDayOfWeek());
                    WeekViewEndDate = WeekViewStartDate.AddDays(6);
                }
            }
            if (this.SelectedView == eCalendarView.Month)
            {
                if (date < MonthViewStartDate || date > MonthViewEndDate)
                {
                    // Any time of day in date is kept. Example: 17 March 15:00 gives 1 March 15:00
                    // to 1 April 14:59.
                    MonthViewStartDate = date.AddDays(-(date.Day - 1));
                    MonthViewEndDate = MonthViewStartDate.AddMonths(1).AddMinutes(-1);
                }
            }
            if (this.SelectedView == eCalendarView.Timeline)
            {
                if (date < TimelineViewStartDate || (this.TimelineView != null && date > this.TimelineView.ViewEndDate))
                {
                    // The condensed range keeps its length but shifts so the date falls inside.
                    // Example: 720 hours -> half = 720 - 360 = 360 h, start = date - 360 h, end =
                    // start + 720 h.
                    if (CondensedViewStartDate > date || CondensedViewEndDate < date)
                    {
                        TimeSpan newDuration = new TimeSpan();
                        newDuration = CondensedViewEndDate.Subtract(CondensedViewStartDate);
                        // Math.Round rounds halves to even, so an odd range is split unevenly.
                        // Example: a 25-hour range gives round(12.5) = 12, so half = 13 hours,
                        // start = date minus 13 hours and end = date plus 12 hours.
                        TimeSpan half = newDuration.Subtract(new TimeSpan((int)Math.Round(newDuration.TotalHours / 2), 0, 0));
                        CondensedViewStartDate = date.Subtract(half);
                        CondensedViewEndDate = CondensedViewStartDate.Add(newDuration);
                    }
                    // The timeline then starts exactly at date, time of day included.
                    TimelineViewStartDate = date;
                }
            }
        }

        /// <summary>
        /// Converts a time of day to a vertical offset in slot slices: whole hours times slots per
        /// hour, plus the whole slots elapsed in the minute part. Example with 30-minute slots:
        /// 9:45 gives 9 * 2 + 45 / 30 = 19 slices, the integer division dropping the extra 15
        /// minutes, times ScheduleSettings.TimeSlotSliceHeight. Only Day and Week are handled;
        /// other selected views are ignored.
        /// </summary>
        private void ScrollToTimeInternal(int hour, int minute)
        {
            // Scroll to the desired position
            double verticalOffset = hour * ScheduleSettings.TimeSlotSliceHeight * (60 / this.TimeSlotDuration) +
                                    ScheduleSettings.TimeSlotSliceHeight * ((int)(minute / this.TimeSlotDuration));

            if (this.SelectedView == eCalendarView.Day)
            {
                if (IsMultiCalendar)
                {
                    // With auto-sized owners the last day view is scrolled, being the one given a
                    // visible scroll bar. With a fixed ViewSize the template's shared
                    // PART_DayScrollViewer is scrolled instead, if present.
                    if (Double.IsNaN(this.ViewSize))
                    {
                        WeekCalendarView view = _DayViews[_DayViews.Count - 1];
                        if (view.AppointmentScrollViewer != null)
                            view.AppointmentScrollViewer.ScrollToVerticalOffset(verticalOffset);
                    }
                    else
                    {
                        ScrollViewer element = GetTemplateChild("PART_DayScrollViewer") as ScrollViewer;
                        if (element != null)
                            element.ScrollToVerticalOffset(verticalOffset);
                    }
                }
                else
                {
                    // Single mode needs the template view. Without it the call throws
                    // InvalidOperationException instead of silently doing nothing.
                    if (this.DayView == null)
                        throw new InvalidOperationException("DayView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                    if (this.DayView.AppointmentScrollViewer != null)
                        this.DayView.AppointmentScrollViewer.ScrollToVerticalOffset(verticalOffset);
                }
            }
            else if (this.SelectedView == eCalendarView.Week)
            {
                if (IsMultiCalendar)
                {
                    if (Double.IsNaN(this.ViewSize))
                    {
                        WeekCalendarView view = _WeekViews[_DayViews.Count - 1];
                        if (view.AppointmentScrollViewer != null)
                            view.AppointmentScrollViewer.ScrollToVerticalOffset(verticalOffset);
                    }
                    else
                    {
                        ScrollViewer element = GetTemplateChild("PART_WeekScrollViewer") as ScrollViewer;
                        if (element != null)
                            element.ScrollToVerticalOffset(verticalOffset);
                    }
                }
                else
                {
                    if (this.WeekView == null)
                        throw new InvalidOperationException("WeekView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                    if (this.WeekView.AppointmentScrollViewer != null)
                        this.WeekView.AppointmentScrollViewer.ScrollToVerticalOffset(verticalOffset);
                }
            }
        }
        /// <summary>
        /// Scrolls the calendar view to the specified time
        /// </summary>
        /// <param name="hour">Hour to scroll to.</param>
        /// <param name="minute">Minute to scroll to.</param>
        public void ScrollToTime(int hour, int minute)
        {
            // Deferred at Background priority, which the Dispatcher runs after layout and render
            // work, so the scroll viewers have their extent when the offset is applied. The call
            // returns before any scrolling happens, and exceptions from ScrollToTimeInternal
            // surface on the Dispatcher rather than in the caller.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ScrollToTimeInternal(hour, minute)));
        }

        /// <summary>
        /// Ensures that specified appointment is visible in calendar view.
        /// </summary>
        /// <param name="appointment">Appointment to bring into view.</param>
        public void EnsureVisible(Appointment appointment)
        {
            // Day: DayViewDate is set to the appointment's StartTime, time of day included, and a
            // timed appointment is scrolled to its start hour, minutes ignored. Example with
            // 30-minute slots: a 14:20 start gives 14 * 2 = 28 slices. In multi mode this happens
            // only when some owner view shows the appointment's owner, and then the last day view
            // is scrolled.
            if (this.SelectedView == eCalendarView.Day)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _DayViews)
                    {
                        if (view.DisplayedOwnerKey == appointment.OwnerKey)
                        {
                            if (this.DayViewDate != appointment.StartTime)
                                this.DayViewDate = appointment.StartTime;
                            WeekCalendarView v = _DayViews[_DayViews.Count - 1];
                            if (!appointment.IsMultiDayOrAllDayEvent && v.AppointmentScrollViewer != null)
                            {
                                v.AppointmentScrollViewer.ScrollToVerticalOffset(appointment.StartTime.Hour *
                                                               ScheduleSettings.TimeSlotSliceHeight *
                                                               (60 / this.TimeSlotDuration));
                            }
                            break;
                        }
                    }
                }
                else
                {
                    if (this.DayView == null)
                        throw new InvalidOperationException("DayView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                    else if (this.DayViewDate != appointment.StartTime)
                        this.DayViewDate = appointment.StartTime;

                    if (!appointment.IsMultiDayOrAllDayEvent && this.DayView.AppointmentScrollViewer != null)
                    {
                        this.DayView.AppointmentScrollViewer.ScrollToVerticalOffset(appointment.StartTime.Hour *
                                                                                    ScheduleSettings.TimeSlotSliceHeight *
                                                                                    (60 / this.TimeSlotDuration));
                    }
                }
                return;
            }
            if (this.SelectedView == eCalendarView.Week)
            {
                // The existing week length is kept when moving to the appointment's week. Six days
                // are used when either bound is MinValue.
                if (appointment.StartTime < WeekViewStartDate ||
                    appointment.StartTime > WeekViewEndDate)
                {
                    var duration = TimeSpan.FromDays(6);
                    if (WeekViewStartDate != DateTime.MinValue && WeekViewEndDate != DateTime.MinValue)
                        duration = this.WeekViewEndDate.Subtract(this.WeekViewStartDate);
                    this.WeekViewStartDate = DateHelper.GetDateForDayOfWeek(appointment.StartTime,
                                                                            DateHelper.GetFirstDayOfWeek());
                    this.WeekViewEndDate = this.WeekViewStartDate.Add(duration);
                }
                if (IsMultiCalendar)
                {
                    foreach (var view in _WeekViews)
                    {
                        if (view.DisplayedOwnerKey == appointment.OwnerKey)
                        {
                            WeekCalendarView v = _WeekViews[_DayViews.Count - 1];

                            if (!appointment.IsMultiDayOrAllDayEvent && v.AppointmentScrollViewer != null)
                            {
                                v.AppointmentScrollViewer.ScrollToVerticalOffset(appointment.StartTime.Hour *
                                                                               ScheduleSettings.TimeSlotSliceHeight *
                                                                               (60 / this.TimeSlotDuration));
                            }
                            break;
                        }
                    }
                }
                else
                if (this.WeekView == null)
                    throw new InvalidOperationException("WeekView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                else 
                if (!appointment.IsMultiDayOrAllDayEvent && this.WeekView.AppointmentScrollViewer != null)
                {
                    this.WeekView.AppointmentScrollViewer.ScrollToVerticalOffset(appointment.StartTime.Hour *
                                                                                ScheduleSettings.TimeSlotSliceHeight *
                                                                                (60 / this.TimeSlotDuration));
                }
                return;
            }
            if (this.SelectedView == eCalendarView.Month)
            {
                // Only the month range moves; month view does not scroll. The null check applies
                // only in single mode, so in multi mode the range moves even without per-owner
                // views.
                if (!IsMultiCalendar && this.MonthView == null)
                    throw new InvalidOperationException("MonthView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                if (appointment.StartTime < MonthViewStartDate ||
                    appointment.StartTime > MonthViewEndDate)
                {
                    MonthViewStartDate = appointment.StartTime.AddDays(
                         -(appointment.StartTime.Day - 1));
                    MonthViewEndDate = MonthViewStartDate.AddMonths(1).AddMinutes(-1);
                }
                return;
            }
            // The timeline start goes to midnight of the appointment's start date when that start
            // lies outside the visible range.
            if (this.SelectedView == eCalendarView.Timeline)
            {
                if (!IsMultiCalendar && this.TimelineView == null)
                    throw new InvalidOperationException("TimelineView is not available. This could be due to control template not being loaded yet. Call this method after template has been loaded.");
                if (appointment.StartTime < TimelineViewStartDate ||
                    (this.TimelineView != null && this.TimelineView.ViewEndDate < appointment.StartTime))
                {
                    TimelineViewStartDate = appointment.StartTime.Date;
                }
            }
        }

        /// <summary>
        /// Called when the ItemsSource property is changed
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // When the enums in the xaml aren't unique, the first
            // container is never generated. Regenerating the
            // containers works around the problem.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Regeneration runs only for Reset with an ItemsSource set. RemoveAll drops all
                // containers; each item then gets a new container, generated from position (-1, 0)
                // forward until GenerateNext stops returning a UIElement.
                if (this.ItemsSource != null)
                {
                    IItemContainerGenerator generator = base.ItemContainerGenerator;
                    generator.RemoveAll();
                    using (generator.StartAt(new GeneratorPosition(-1, 0), GeneratorDirection.Forward))
                    {
                        UIElement child;
                        while ((child = generator.GenerateNext() as UIElement) != null)
                            generator.PrepareItemContainer(child);
                    }
                }
            }


            // Changes are forwarded only to views of the selected kind: each per-owner view in
            // multi mode, or the single template view.
            if (this.SelectedView == eCalendarView.Day)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _DayViews)
                    {
                        view.OnCustomItemsChanged(e);
                    }

                }
                else if (this.DayView != null)
                    this.DayView.OnCustomItemsChanged(e);

            }
            else if (this.SelectedView == eCalendarView.Week)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _WeekViews)
                    {
                        view.OnCustomItemsChanged(e);
                    }

                }
                else if (this.WeekView != null)
                    this.WeekView.OnCustomItemsChanged(e);
            }
            else if (this.SelectedView == eCalendarView.Month)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _MonthViews)
                    {
                        view.OnCustomItemsChanged(e);
                    }

                }
                else if (this.MonthView != null)
                    this.MonthView.OnCustomItemsChanged(e);
            }
            else if (this.SelectedView == eCalendarView.Timeline)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in _TimelineViews)
                    {
                        view.OnCustomItemsChanged(e);
                    }

                }
                else if (this.TimelineView != null)
                    this.TimelineView.OnCustomItemsChanged(e);
            }
            // The base ItemsControl handling runs last, after the views have seen the change.
            base.OnItemsChanged(e);
        }

        /// <summary>
        /// Model notifications are posted to the Dispatcher, so the routed event and the reminder
        /// window are handled on the UI thread. The event arguments travel as the callback's state.
        /// </summary>
        private void ModelReminderNotification(object sender, ReminderEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(FireReminderNotifications), e);
        }

        private object FireReminderNotifications(object arg)
        {
            ReminderEventArgs e = (ReminderEventArgs)arg;
            OnAppointmentReminder(e.Reminder);
            // The routed event fires for every reminder. The window is used only when
            // AutoPopupReminderDialog is on and the reminder has an appointment; an open window is
            // reused and collects further reminders.
            if (AutoPopupReminderDialog && e.Reminder.Appointment != null)
            {
                SetupReminderWindow();
                _ReminderWindow.ReminderControl.Reminders.Add(e.Reminder);
                _ReminderWindow.Show();
            }
            return null;
        }

        private void ModelAppointmentStartTimeReached(object sender, AppointmentEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(FireAppointmentStartTimeReachedNotifications), e);
        }

        private object FireAppointmentStartTimeReachedNotifications(object arg)
        {
            AppointmentEventArgs e = (AppointmentEventArgs)arg;
            OnAppointmentStartTimeReached(e.Appointment);
            return null;
        }

        /// <summary>
        /// Closes reminder dialog window.
        /// </summary>
        public void CloseReminderWindow()
        {
            // Clears the field before calling Close. ReminderWindowClosed, raised by Close,
            // therefore sees null and skips its cleanup, so the command bindings are cleared here
            // instead. With no window open, the call does nothing.
            ReminderWindow w = _ReminderWindow;
            _ReminderWindow = null;
            if (w != null)
            {
                w.Close();
                w.CommandBindings.Clear();
                w = null;
            }
        }

        private void SetupReminderWindow()
        {
            // At most one reminder window exists at a time; later reminders are added to the open
            // one.
            if (_ReminderWindow != null) return;

            _ReminderWindow = new ReminderWindow();
            _ReminderWindow.Closed += ReminderWindowClosed;
            // The four reminder commands are bound on the window. Snooze and Open Item use the
            // same availability check as Dismiss, which needs a ReminderView selected in the list.
            _ReminderWindow.CommandBindings.Add(new
                CommandBinding(ReminderControl.DismissAllCommand, ExecuteDismissAll, CanExecuteDismissAll));
            _ReminderWindow.CommandBindings.Add(new
                CommandBinding(ReminderControl.DismissCommand, ExecuteDismiss, CanExecuteDismiss));
            _ReminderWindow.CommandBindings.Add(new
                CommandBinding(ReminderControl.SnoozeCommand, ExecuteSnooze, CanExecuteDismiss));
            _ReminderWindow.CommandBindings.Add(new
                CommandBinding(ReminderControl.OpenItemCommand, ExecuteOpenItem, CanExecuteDismiss));
        }

        /// <summary>
        /// Runs when the window closes by other means than CloseReminderWindow. It forgets the
        /// window and drops its handler and command bindings, so the next reminder creates a new
        /// window.
        /// </summary>
        private void ReminderWindowClosed(object sender, EventArgs e)
        {
            Window w = _ReminderWindow;
            _ReminderWindow = null;
            if (w != null)
            {
                w.Closed -= ReminderWindowClosed;
                w.CommandBindings.Clear();
            }
        }

        /// <summary>
        /// Deactivates every reminder, empties the list and closes the window. The loop runs over
        /// an array copy of the reminder collection, not the collection itself.
        /// </summary>
        private void ExecuteDismissAll(object sender, ExecutedRoutedEventArgs e)
        {
            Reminder[] items = new Reminder[_ReminderWindow.ReminderControl.Reminders.Count];
            _ReminderWindow.ReminderControl.Reminders.CopyTo(items, 0);
            foreach (Reminder r in items)
            {
                r.IsActive = false;
            }
            _ReminderWindow.ReminderControl.Reminders.Clear();
            CloseReminderWindow();
        }
        private void CanExecuteDismissAll(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_ReminderWindow != null && _ReminderWindow.ReminderControl != null && _ReminderWindow.ReminderControl.Reminders.Count > 0)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }
        /// <summary>
        /// Deactivates and removes only the reminder selected in the list. The window closes when
        /// the last one is gone.
        /// </summary>
        private void ExecuteDismiss(object sender, ExecutedRoutedEventArgs e)
        {
            if (_ReminderWindow.ReminderControl.RemindersListView.SelectedItem is ReminderView)
            {
                ReminderView item = (ReminderView)_ReminderWindow.ReminderControl.RemindersListView.SelectedItem;
                Reminder r = item.Reminder;
                r.IsActive = false;
                _ReminderWindow.ReminderControl.Reminders.Remove(r);
                if (_ReminderWindow.ReminderControl.Reminders.Count == 0)
                {
                    CloseReminderWindow();
                }
            }
        }
        private void CanExecuteDismiss(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_ReminderWindow != null && _ReminderWindow.ReminderControl != null && _ReminderWindow.ReminderControl.Reminders.Count > 0 && _ReminderWindow.ReminderControl.RemindersListView != null &&
                _ReminderWindow.ReminderControl.RemindersListView.SelectedItem is ReminderView)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }
        /// <summary>
        /// Requires the command parameter to be a SnoozeInterval. The reminder is snoozed until now
        /// plus that interval (a 5-minute interval at 10:00 gives 10:05) and removed from the
        /// window, which closes when empty.
        /// </summary>
        private void ExecuteSnooze(object sender, ExecutedRoutedEventArgs e)
        {
            if (_ReminderWindow.ReminderControl.RemindersListView.SelectedItem is ReminderView && e.Parameter is SnoozeInterval)
            {
                ReminderView item = (ReminderView)_ReminderWindow.ReminderControl.RemindersListView.SelectedItem;
                Reminder r = item.Reminder;
                SnoozeInterval interval = e.Parameter as SnoozeInterval;
                r.Snooze(DateTime.Now.Add(interval.Interval));
                _ReminderWindow.ReminderControl.Reminders.Remove(r);
                if (_ReminderWindow.ReminderControl.Reminders.Count == 0)
                {
                    CloseReminderWindow();
                }
            }
        }
        /// <summary>
        /// Raises OpenAppointment for the selected reminder's appointment and leaves the reminder
        /// in the list.
        /// </summary>
        private void ExecuteOpenItem(object sender, ExecutedRoutedEventArgs e)
        {
            if (_ReminderWindow.ReminderControl.RemindersListView.SelectedItem is ReminderView)
            {
                ReminderView item = (ReminderView)_ReminderWindow.ReminderControl.RemindersListView.SelectedItem;
                Reminder r = item.Reminder;
                OnOpenAppointment(r.Appointment);
            }
        }

        /// <summary>
        /// Created on first access once a model is set, from the current condensed range and
        /// whether owners are displayed. It stays null while CalendarModel is null. Later range and
        /// owner changes reach the existing instance through UpdateCondensedConnector and
        /// UpdateMultiCalendarControls.
        /// </summary>
        internal CondensedViewConnector CondensedViewConnector
        {
            get
            {
                if (_CondensedViewConnector == null && this.CalendarModel != null)
                {
                    _CondensedViewConnector = new CondensedViewConnector(this.CalendarModel, this.CondensedViewStartDate, this.CondensedViewEndDate, this,
                                                                         this.DisplayedOwners != null && this.DisplayedOwners.Count > 0);
                }
                return _CondensedViewConnector;
            }
        }

        /// <summary>
        /// Passes the condensed range on only when both bounds are set and end is after start; an
        /// invalid pair is skipped. Example: a page move sets the end first, so the pair (old
        /// start, new end) goes through if that end is after the old start, and the final pair
        /// follows when the start is set.
        /// </summary>
        private void UpdateCondensedConnector()
        {
            if (_CondensedViewConnector != null && this.CondensedViewStartDate != DateTime.MinValue && this.CondensedViewEndDate != DateTime.MinValue &&
                this.CondensedViewEndDate > this.CondensedViewStartDate)
            {
                _CondensedViewConnector.SetViewRange(this.CondensedViewStartDate, this.CondensedViewEndDate);
            }
        }

        /// <summary>
        /// Updates the timeline scroll bar when the size of the control changes.
        /// </summary>
        /// <param name="sizeInfo">Details of the size change.</param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // A width change alters how many hours fit on screen, so the scroll bar's LargeChange
            // is recomputed before the base handling.
            UpdateTimelineScrollBar();
            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// Gets whether are currently moving appointment with drag & drop operation.
        /// </summary>
        public bool IsPeformingAppointmentDrag
        {
            // Looks only at the first selected appointment: true when its selection adorner exists
            // and reports a drag in progress.
            get 
            {
                if (this.SelectedAppointments == null || this.SelectedAppointments.Count == 0)
                    return false;
                AppointmentView view = this.SelectedAppointments[0];
                if (view.AppointmentSelectionAdorner != null && view.AppointmentSelectionAdorner.IsDragInProgress)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Stops any appointment drag drop operation that is in progress. Use the argument to control whether changes should be cancelled.
        /// </summary>
        /// <param name="cancelChanges">Whether the changes made by the drag operation are cancelled.</param>
        public void EndAppointmentDrag(bool cancelChanges)
        {
            // Acts only on a drag of the first selected appointment. Cancelling calls
            // StopDragDropOperation on its adorner; otherwise the view releases mouse capture.
            if (this.SelectedAppointments.Count == 0)
                return;
            AppointmentView view = this.SelectedAppointments[0];
            if (view.AppointmentSelectionAdorner == null || !view.AppointmentSelectionAdorner.IsDragInProgress)
                return;
            if (cancelChanges)
                view.AppointmentSelectionAdorner.StopDragDropOperation();
            else
                view.ReleaseMouseCapture();
        }
        /// <summary>
        /// Rebuilds the per-owner views from DisplayedOwners. With no owners it dismantles them;
        /// otherwise it sizes the lists to the owner count and then sets each view's owner key,
        /// name, colour, ruler, scroll bar and size.
        /// </summary>
        private void UpdateMultiCalendarControls()
        {
            // The connector groups by owner exactly when owners are displayed.
            if (_CondensedViewConnector != null)
                _CondensedViewConnector.CategorizeByOwner = (this.DisplayedOwners != null && this.DisplayedOwners.Count > 0);

            // No owners: every per-owner view loses its bindings and leaves its panel, and all
            // four lists are emptied.
            if (this.DisplayedOwners == null || this.DisplayedOwners.Count == 0)
            {
                foreach (var view in _DayViews)
                {
                    BindingOperations.ClearAllBindings(view);
                    if (_MultiDayViewPanel != null)
                    {
                        _MultiDayViewPanel.Children.Remove(view);
                    }
                }
                foreach (var view in _WeekViews)
                {
                    BindingOperations.ClearAllBindings(view);
                    if (_MultiWeekViewPanel != null)
                    {
                        _MultiWeekViewPanel.Children.Remove(view);
                    }
                }
                foreach (var view in _MonthViews)
                {
                    BindingOperations.ClearAllBindings(view);
                    if (_MultiMonthViewPanel != null)
                    {
                        _MultiMonthViewPanel.Children.Remove(view);
                    }
                }
                foreach (var view in _TimelineViews)
                {
                    BindingOperations.ClearAllBindings(view);
                    if (_MultiTimelineViewPanel != null)
                    {
                        _MultiTimelineViewPanel.Children.Remove(view);
                    }
                }
                _DayViews.Clear();
                _WeekViews.Clear();
                _MonthViews.Clear();
                _TimelineViews.Clear();
            }
            else
            {
                // Without any multi panel from the template, no views are created.
                if (_MultiDayViewPanel == null && _MultiMonthViewPanel == null && _MultiWeekViewPanel == null && _MultiTimelineViewPanel == null)
                    return;

                // After this call every list holds one view per owner, so index i below is valid
                // for all four lists.
                SyncViewsCount();

                {
                    int lastIndex = this.DisplayedOwners.Count - 1;
                    var model = this.CalendarModel;
                    int colorIndex = 1;
                    // Automatic owner colours cycle through the eCalendarColor values, which
                    // Enum.GetValues returns sorted by underlying value. colorIndex starts at 1
                    // and is advanced before each use; after the last index it restarts at 1.
                    // Example with 5 values: successive automatic owners get indices 2, 3, 4, 1,
                    // 2. Owners with a fixed colour do not advance the counter.
                    eCalendarColor[] colors = (eCalendarColor[])Enum.GetValues(typeof(eCalendarColor));
                    for (int i = 0; i <= lastIndex; i++)
                    {
                        string dn = DisplayedOwners[i];
                        eCalendarColor c = eCalendarColor.Automatic;
                        if (model != null)
                        {
                            // When the model knows the owner, its ColorScheme (if not Automatic)
                            // is cast to eCalendarColor, and a non-empty DisplayName replaces the
                            // key as the shown name.
                            Owner owner = model.Owners[DisplayedOwners[i]];
                            if (owner != null)
                            {
                                if (owner.ColorScheme != eOwnerColor.Automatic)
                                    c = (eCalendarColor)owner.ColorScheme;
                                if (!String.IsNullOrEmpty(owner.DisplayName))
                                    dn = owner.DisplayName;

                            }
                        }

                        if (c == eCalendarColor.Automatic)
                        {
                            if (colorIndex >= colors.Length - 1)
                                colorIndex = 1;
                            else
                                colorIndex++;
                            c = colors[colorIndex];
                        }

                        double viewSize = this.ViewSize;

                        var day = _DayViews[i];
                        day.DisplayedOwnerKey = DisplayedOwners[i];
                        day.OwnerName = dn;
                        // Only the first owner's day view shows the time ruler, and only the last
                        // may show a vertical scroll bar.
                        day.TimeRulerVisibility = (i == 0 ? Visibility.Visible : Visibility.Collapsed);
                        day.VerticalScrollBarVisibility = (i == lastIndex && !this.IsMultiScrollableCalendar ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden);
                        day.ParentView = this;
                        day.CalendarColor = c;
                        if (Double.IsNaN(viewSize))
                            day.ClearValue(WidthProperty);
                        else
                            day.Width = viewSize;

                        var week = _WeekViews[i];
                        week.DisplayedOwnerKey = DisplayedOwners[i];
                        week.OwnerName = dn;
                        week.TimeRulerVisibility = (i == 0 ? Visibility.Visible : Visibility.Collapsed);
                        week.VerticalScrollBarVisibility = (i == lastIndex && !this.IsMultiScrollableCalendar ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden);
                        week.ParentView = this;
                        week.CalendarColor = c;
                        if (Double.IsNaN(viewSize))
                            week.ClearValue(WidthProperty);
                        else
                            week.Width = viewSize;

                        _MonthViews[i].DisplayedOwnerKey = DisplayedOwners[i];
                        _MonthViews[i].OwnerName = dn;
                        _MonthViews[i].ParentView = this;
                        _MonthViews[i].CalendarColor = c;
                        if (Double.IsNaN(viewSize))
                            _MonthViews[i].ClearValue(WidthProperty);
                        else
                            _MonthViews[i].Width = viewSize;

                        var timeline = _TimelineViews[i];
                        timeline.DisplayedOwnerKey = DisplayedOwners[i];
                        timeline.OwnerName = dn;
                        timeline.ParentView = this;
                        timeline.CalendarColor = c;
                        // Timeline views take ViewSize as MinHeight; NaN clears it.
                        if (Double.IsNaN(viewSize))
                            timeline.ClearValue(MinHeightProperty);
                        else
                            timeline.MinHeight = viewSize;
                    }
                }
            }
        }

        /// <summary>
        /// Grows or shrinks each of the four lists to DisplayedOwners.Count independently. Surplus
        /// views come off the end, leave their panel if they are its child, and have their bound
        /// properties cleared. New views are appended and added to the panel when it exists.
        /// Example: 3 views and 5 owners append two; 5 views and 2 owners remove the last three.
        /// </summary>
        private void SyncViewsCount()
        {
            if (this.DisplayedOwners.Count < _DayViews.Count)
            {
                // Remove exceeding views
                while (this.DisplayedOwners.Count != _DayViews.Count)
                {
                    var view = _DayViews[_DayViews.Count - 1];
                    _DayViews.Remove(view);
                    if (_MultiDayViewPanel != null && view.Parent == _MultiDayViewPanel)
                    {
                        _MultiDayViewPanel.Children.Remove(view);
                    }
                    ClearWeekCalendarDayView(view);
                }
            }
            else if (this.DisplayedOwners.Count > _DayViews.Count)
            {
                while (this.DisplayedOwners.Count != _DayViews.Count)
                {
                    var view = CreateWeekCalendarDayView();
                    _DayViews.Add(view);
                    if (_MultiDayViewPanel != null)
                        _MultiDayViewPanel.Children.Add(view);
                }
            }

            if (this.DisplayedOwners.Count < _WeekViews.Count)
            {
                // Remove exceeding views
                while (this.DisplayedOwners.Count != _WeekViews.Count)
                {
                    var view = _WeekViews[_WeekViews.Count - 1];
                    _WeekViews.Remove(view);
                    if (_MultiWeekViewPanel != null && view.Parent == _MultiWeekViewPanel)
                    {
                        _MultiWeekViewPanel.Children.Remove(view);
                    }
                    ClearWeekCalendarWeekView(view);
                }
            }
            else if (this.DisplayedOwners.Count > _WeekViews.Count)
            {
                while (this.DisplayedOwners.Count != _WeekViews.Count)
                {
                    var view = CreateWeekCalendarWeekView();
                    _WeekViews.Add(view);
                    if (_MultiWeekViewPanel != null)
                        _MultiWeekViewPanel.Children.Add(view);
                }
            }

            if (this.DisplayedOwners.Count < _MonthViews.Count)
            {
                // Remove exceeding views
                while (this.DisplayedOwners.Count != _MonthViews.Count)
                {
                    var view = _MonthViews[_MonthViews.Count - 1];
                    _MonthViews.Remove(view);
                    if (_MultiMonthViewPanel != null && view.Parent == _MultiMonthViewPanel)
                    {
                        _MultiMonthViewPanel.Children.Remove(view);
                    }
                    ClearMonthCalendarView(view);
                }
            }
            else if (this.DisplayedOwners.Count > _MonthViews.Count)
            {
                while (this.DisplayedOwners.Count != _MonthViews.Count)
                {
                    var view = CreateMonthCalendarView();
                    _MonthViews.Add(view);
                    if (_MultiMonthViewPanel != null)
                        _MultiMonthViewPanel.Children.Add(view);
                }
            }

            if (this.DisplayedOwners.Count < _TimelineViews.Count)
            {
                // Remove exceeding views
                while (this.DisplayedOwners.Count != _TimelineViews.Count)
                {
                    var view = _TimelineViews[_TimelineViews.Count - 1];
                    _TimelineViews.Remove(view);
                    if (_MultiTimelineViewPanel != null && view.Parent == _MultiTimelineViewPanel)
                    {
                        _MultiTimelineViewPanel.Children.Remove(view);
                    }
                    ClearTimelineCalendarView(view);
                }
            }
            else if (this.DisplayedOwners.Count > _TimelineViews.Count)
            {
                while (this.DisplayedOwners.Count != _TimelineViews.Count)
                {
                    var view = CreateTimelineCalendarView();
                    _TimelineViews.Add(view);
                    if (_MultiTimelineViewPanel != null)
                        _MultiTimelineViewPanel.Children.Add(view);
                }
            }
        }

        /// <summary>
        /// ClearValue on a bound property also removes its binding, so these calls detach the view
        /// from the properties that CreateWeekCalendarDayView bound.
        /// </summary>
        private void ClearWeekCalendarDayView(WeekCalendarView view)
        {
            view.ClearValue(WeekCalendarView.CalendarModelProperty);
            view.ClearValue(WeekCalendarView.StartDateProperty);
            view.ClearValue(WeekCalendarView.DateSelectionStartProperty);
            view.ClearValue(WeekCalendarView.DateSelectionEndProperty);
            view.ClearValue(WeekCalendarView.CalendarContextMenuProperty);
            view.ClearValue(WeekCalendarView.CurrentTimeMarkerVisibilityProperty);
            view.ClearValue(WeekCalendarView.AllDayPanelVisibilityProperty);
        }

        /// <summary>
        /// A per-owner day view, flagged IsDayView and bound to DayViewDate, so all owners show the
        /// same day. Selection bounds are two-way so a range chosen in one owner's view is shared;
        /// the other properties flow one way from this control.
        /// </summary>
        private WeekCalendarView CreateWeekCalendarDayView()
        {
            var view = new WeekCalendarView();
            view.OwnerHeaderVisibility = Visibility.Visible;
            view.IsDayView = true;
            CreateBinding(view, WeekCalendarView.CalendarModelProperty, "CalendarModel", this, BindingMode.OneWay);

            CreateBinding(view, WeekCalendarView.StartDateProperty, "DayViewDate", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.DateSelectionStartProperty, "DateSelectionStart", this, BindingMode.TwoWay);
            CreateBinding(view, WeekCalendarView.DateSelectionEndProperty, "DateSelectionEnd", this, BindingMode.TwoWay);
            CreateBinding(view, WeekCalendarView.CalendarContextMenuProperty, "CalendarContextMenu", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.CurrentTimeMarkerVisibilityProperty, "CurrentTimeMarkerVisibility", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.AllDayPanelVisibilityProperty, "AllDayPanelVisibility", this, BindingMode.OneWay);


            return view;
        }

        private void ClearWeekCalendarWeekView(WeekCalendarView view)
        {
            view.ClearValue(WeekCalendarView.CalendarModelProperty);
            view.ClearValue(WeekCalendarView.StartDateProperty);
            view.ClearValue(WeekCalendarView.EndDateProperty);
            view.ClearValue(WeekCalendarView.DateSelectionStartProperty);
            view.ClearValue(WeekCalendarView.DateSelectionEndProperty);
            view.ClearValue(WeekCalendarView.CalendarContextMenuProperty);
            view.ClearValue(WeekCalendarView.CurrentTimeMarkerVisibilityProperty);
            view.ClearValue(WeekCalendarView.AllDayPanelVisibilityProperty);
        }

        /// <summary>
        /// Like the day view, but its range is bound to WeekViewStartDate and WeekViewEndDate.
        /// </summary>
        private WeekCalendarView CreateWeekCalendarWeekView()
        {
            var view = new WeekCalendarView();
            view.OwnerHeaderVisibility = Visibility.Visible;
            CreateBinding(view, WeekCalendarView.CalendarModelProperty, "CalendarModel", this, BindingMode.OneWay);

            CreateBinding(view, WeekCalendarView.StartDateProperty, "WeekViewStartDate", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.EndDateProperty, "WeekViewEndDate", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.DateSelectionStartProperty, "DateSelectionStart", this, BindingMode.TwoWay);
            CreateBinding(view, WeekCalendarView.DateSelectionEndProperty, "DateSelectionEnd", this, BindingMode.TwoWay);
            CreateBinding(view, WeekCalendarView.CalendarContextMenuProperty, "CalendarContextMenu", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.CurrentTimeMarkerVisibilityProperty, "CurrentTimeMarkerVisibility", this, BindingMode.OneWay);
            CreateBinding(view, WeekCalendarView.AllDayPanelVisibilityProperty, "AllDayPanelVisibility", this, BindingMode.OneWay);

            return view;
        }

        private void ClearMonthCalendarView(MonthCalendarView view)
        {
            view.ClearValue(MonthCalendarView.CalendarModelProperty);
            view.ClearValue(MonthCalendarView.StartDateProperty);
            view.ClearValue(MonthCalendarView.EndDateProperty);
            view.ClearValue(MonthCalendarView.DateSelectionStartProperty);
            view.ClearValue(MonthCalendarView.DateSelectionEndProperty);
            view.ClearValue(MonthCalendarView.CalendarContextMenuProperty);
        }

        /// <summary>
        /// Month views get no marker or all-day bindings, only model, range, selection and context
        /// menu.
        /// </summary>
        private MonthCalendarView CreateMonthCalendarView()
        {
            var view = new MonthCalendarView();
            view.OwnerHeaderVisibility = Visibility.Visible;
            CreateBinding(view, MonthCalendarView.CalendarModelProperty, "CalendarModel", this, BindingMode.OneWay);
            CreateBinding(view, MonthCalendarView.StartDateProperty, "MonthViewStartDate", this, BindingMode.OneWay);
            CreateBinding(view, MonthCalendarView.EndDateProperty, "MonthViewEndDate", this, BindingMode.OneWay);
            CreateBinding(view, MonthCalendarView.DateSelectionStartProperty, "DateSelectionStart", this, BindingMode.TwoWay);
            CreateBinding(view, MonthCalendarView.DateSelectionEndProperty, "DateSelectionEnd", this, BindingMode.TwoWay);
            CreateBinding(view, MonthCalendarView.CalendarContextMenuProperty, "CalendarContextMenu", this, BindingMode.OneWay);

            return view;
        }

        /// <summary>
        /// Clears every property that CreateTimelineCalendarView binds, including the two-way start
        /// date, so a removed view stops writing back into this control.
        /// </summary>
        private void ClearTimelineCalendarView(TimelineCalendarView view)
        {
            view.ClearValue(TimelineCalendarView.PeriodDurationMinutesProperty);
            view.ClearValue(TimelineCalendarView.PeriodWidthProperty);
            view.ClearValue(TimelineCalendarView.ViewStartDateProperty);
            view.ClearValue(TimelineCalendarView.CondensedViewStartDateProperty);
            view.ClearValue(TimelineCalendarView.CondensedViewEndDateProperty);
            view.ClearValue(TimelineCalendarView.DateSelectionStartProperty);
            view.ClearValue(TimelineCalendarView.DateSelectionEndProperty);
            view.ClearValue(TimelineCalendarView.CalendarContextMenuProperty);
            view.ClearValue(TimelineCalendarView.CalendarModelProperty);
            view.ClearValue(TimelineCalendarView.CondensedTimelineHeightProperty);
        }

        /// <summary>
        /// Per-owner timeline: its own ruler is collapsed and a bottom border of 1 sets rows apart.
        /// TimelineViewStartDate is bound two way, so a start date changed in any owner's timeline
        /// is written back here and reaches all the others.
        /// </summary>
        private TimelineCalendarView CreateTimelineCalendarView()
        {
            var view = new TimelineCalendarView();
            view.OwnerHeaderVisibility = Visibility.Visible;
            view.RulerVisibility = Visibility.Collapsed;
            view.BorderThickness = new Thickness(0, 0, 0, 1);
            
            CreateBinding(view, TimelineCalendarView.PeriodDurationMinutesProperty, "TimelinePeriodDurationMinutes", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.PeriodWidthProperty, "TimelinePeriodWidth", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.ViewStartDateProperty, "TimelineViewStartDate", this, BindingMode.TwoWay);
            CreateBinding(view, TimelineCalendarView.CondensedViewStartDateProperty, "CondensedViewStartDate", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.CondensedViewEndDateProperty, "CondensedViewEndDate", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.DateSelectionStartProperty, "DateSelectionStart", this, BindingMode.TwoWay);
            CreateBinding(view, TimelineCalendarView.DateSelectionEndProperty, "DateSelectionEnd", this, BindingMode.TwoWay);
            CreateBinding(view, TimelineCalendarView.CalendarContextMenuProperty, "CalendarContextMenu", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.CalendarModelProperty, "CalendarModel", this, BindingMode.OneWay);
            CreateBinding(view, TimelineCalendarView.CondensedTimelineHeightProperty, "CondensedTimelineHeight", this, BindingMode.OneWay);

            return view;
        }

        private static void CreateBinding(DependencyObject target, DependencyProperty targetProperty, string sourcePropertyName, object sourceObject)
        {
            CreateBinding(target, targetProperty, sourcePropertyName, sourceObject, BindingMode.Default);
        }
        /// <summary>
        /// Binds by property name with this control as explicit Source, so the binding does not
        /// depend on the view's DataContext.
        /// </summary>
        private static void CreateBinding(DependencyObject target, DependencyProperty targetProperty, string sourcePropertyName, object sourceObject, BindingMode mode)
        {
            Binding b = new Binding(sourcePropertyName);
            b.Source = sourceObject;
            b.Mode = mode;
            BindingOperations.SetBinding(target, targetProperty, b);
        }

        private static void OnHandleWeekViewAllDayScrollChanged(object sender, RoutedEventArgs e)
        {
            CalendarView w = sender as CalendarView;
            if (w != null)
                w.HandleWeekViewAllDayScrollChanged(e);
        }
        /// <summary>
        /// In multi mode, keeps the all-day areas of per-owner views at one vertical offset. Each
        /// view except the last in its list is scrolled to the offset of the view that raised the
        /// event. The event is marked handled even when the vertical change is zero.
        /// </summary>
        private void HandleWeekViewAllDayScrollChanged(RoutedEventArgs e)
        {
            if (!IsMultiCalendar || e.Handled) return;
            ScrollWrapperEventArgs ev = (ScrollWrapperEventArgs)e;
            if (ev.ScrollChanged.VerticalChange != 0)
            {
                WeekCalendarView view = (WeekCalendarView)e.OriginalSource;
                double r = ev.ScrollChanged.VerticalOffset;
                if (_DayViews.Contains(view))
                {
                    if (_DayViews.Count > 1)
                    {
                        for (int i = 0; i < _DayViews.Count - 1; i++)
                        {
                            _DayViews[i].AllDayScrollViewer.ScrollToVerticalOffset(r);
                        }
                    }
                }
                else if (_WeekViews.Contains(view))
                {
                    if (_WeekViews.Count > 1)
                    {
                        for (int i = 0; i < _WeekViews.Count - 1; i++)
                        {
                            _WeekViews[i].AllDayScrollViewer.ScrollToVerticalOffset(r);
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private static void OnHandleWeekViewAppointmentScrollChanged(object sender, RoutedEventArgs e)
        {
            CalendarView w = sender as CalendarView;
            if (w != null)
                w.HandleWeekViewAppointmentScrollChanged(e);
        }
        /// <summary>
        /// True while HandleWeekViewAppointmentScrollChanged is scrolling sibling views; nested
        /// events that arrive meanwhile are ignored.
        /// </summary>
        private bool _IsScrolling;
        /// <summary>
        /// Scrolls every other view of the same group to the offset of the view that scrolled; a
        /// group with one view is left alone. Day and week groups are told apart by which list
        /// contains the source, and the try/finally clears the guard even if scrolling throws.
        /// </summary>
        private void HandleWeekViewAppointmentScrollChanged(RoutedEventArgs e)
        {
            if (!IsMultiCalendar || e.Handled || _IsScrolling) return;
            _IsScrolling = true;
            try
            {
                ScrollWrapperEventArgs ev = (ScrollWrapperEventArgs)e;
                if (ev.ScrollChanged.VerticalChange != 0)
                {
                    WeekCalendarView view = (WeekCalendarView)e.OriginalSource;
                    double r = ev.ScrollChanged.VerticalOffset;
                    if (_DayViews.Contains(view))
                    {
                        if (_DayViews.Count > 1)
                        {
                            for (int i = 0; i < _DayViews.Count; i++)
                            {
                                if (!ReferenceEquals(_DayViews[i], view))
                                    _DayViews[i].AppointmentScrollViewer.ScrollToVerticalOffset(r);
                            }
                        }
                    }
                    else if (_WeekViews.Contains(view))
                    {
                        if (_WeekViews.Count > 1)
                        {
                            for (int i = 0; i < _WeekViews.Count; i++)
                            {
                                if (!ReferenceEquals(_WeekViews[i], view))
                                    _WeekViews[i].AppointmentScrollViewer.ScrollToVerticalOffset(r);
                            }
                        }
                    }
                }
                e.Handled = true;
            }
            finally
            {
                _IsScrolling = false;
            }
        }

        /// <summary>
        /// Gets the collection of WeekCalendarView in MultiCalendar mode representing the day views.
        /// </summary>
        public ReadOnlyCollection<WeekCalendarView> MultiCalendarDayViews
        {
            // Creates one read-only wrapper around the live list on first access.
            // ReadOnlyCollection does not copy, so later additions and removals show through the
            // same object.
            get
            {
                if (_MultiCalendarDayViews == null)
                    _MultiCalendarDayViews = new ReadOnlyCollection<WeekCalendarView>(_DayViews);
                return _MultiCalendarDayViews;
            }
        }

        /// <summary>
        /// Gets the collection of WeekCalendarView in MultiCalendar mode representing the Week views.
        /// </summary>
        public ReadOnlyCollection<WeekCalendarView> MultiCalendarWeekViews
        {
            get
            {
                if (_MultiCalendarWeekViews == null)
                    _MultiCalendarWeekViews = new ReadOnlyCollection<WeekCalendarView>(_WeekViews);
                return _MultiCalendarWeekViews;
            }
        }

        /// <summary>
        /// Gets the collection of MonthCalendarView in MultiCalendar mode representing the Month views.
        /// </summary>
        public ReadOnlyCollection<MonthCalendarView> MultiCalendarMonthViews
        {
            get
            {
                if (_MultiCalendarMonthViews == null)
                    _MultiCalendarMonthViews = new ReadOnlyCollection<MonthCalendarView>(_MonthViews);
                return _MultiCalendarMonthViews;
            }
        }

        /// <summary>
        /// Gets the collection of TimelineCalendarView in MultiCalendar mode representing the Timeline views.
        /// </summary>
        public ReadOnlyCollection<TimelineCalendarView> MultiCalendarTimelineViews
        {
            get
            {
                if (_MultiCalendarTimelineViews == null)
                    _MultiCalendarTimelineViews = new ReadOnlyCollection<TimelineCalendarView>(_TimelineViews);
                return _MultiCalendarTimelineViews;
            }
        }

        private ReadOnlyCollection<WeekCalendarView> _MultiCalendarDayViews;
        private ReadOnlyCollection<WeekCalendarView> _MultiCalendarWeekViews;
        private ReadOnlyCollection<MonthCalendarView> _MultiCalendarMonthViews;
        private ReadOnlyCollection<TimelineCalendarView> _MultiCalendarTimelineViews;

        /// <summary>
        /// Maps a colour to a new instance of its theme resource dictionary; each call creates a
        /// new dictionary. Automatic and Blue have none and throw ArgumentOutOfRangeException, as
        /// does any value not listed.
        /// </summary>
        internal static ResourceDictionary GetCalendarColorResource(eCalendarColor newValue)
        {
            if (newValue == eCalendarColor.Automatic || newValue == eCalendarColor.Blue)
                throw new ArgumentOutOfRangeException("Automatic or Blue colors do not have assigned resource.");
            if (newValue == eCalendarColor.Green)
                return new GreenCalendar();
            if (newValue == eCalendarColor.Maroon)
                return new MaroonCalendar();
            if (newValue == eCalendarColor.Steel)
                return new SteelCalendar();
            if (newValue == eCalendarColor.Teal)
                return new TealCalendar();
            if (newValue == eCalendarColor.Purple)
                return new PurpleCalendar();
            if (newValue == eCalendarColor.Olive)
                return new OliveCalendar();
            if (newValue == eCalendarColor.Red)
                return new RedCalendar();
            if (newValue == eCalendarColor.DarkPeach)
                return new DarkPeachCalendar();
            if (newValue == eCalendarColor.DarkSteel)
                return new DarkSteelCalendar();
            if (newValue == eCalendarColor.DarkGreen)
                return new DarkGreenCalendar();
            if (newValue == eCalendarColor.Yellow)
                return new YellowCalendar();
            
            throw new ArgumentOutOfRangeException("Calendar Color not defined '" + newValue.ToString() + ";");
        }

        /// <summary>
        /// Performs hit testing on calendar. Returned result is an object that has all the available component identified by the test on given coordinate client.
        /// </summary>
        /// <param name="clientPoint">The client point in which to perform hit-test.</param>
        /// <returns></returns>
        public CalendarHitTestResult HitTest(Point clientPoint)
        {
            // Converts the client point to screen coordinates once, then into each candidate
            // view's own coordinates. PointToScreen throws InvalidOperationException when the
            // control is not connected to a presentation source. In multi mode the first view
            // whose result is not None wins.
            Point screenPoint = PointToScreen(clientPoint);
            if (this.SelectedView == eCalendarView.Day)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in this._DayViews)
                    {
                        Point pt = view.PointFromScreen(screenPoint);
                        CalendarHitTestResult result = view.HitTest(pt);
                        if (result != CalendarHitTestResult.None)
                            return result;
                    }
                }
                else if (this.DayView != null)
                {
                    Point pt = this.DayView.PointFromScreen(screenPoint);
                    return this.DayView.HitTest(pt);
                }
            }
            else if (this.SelectedView == eCalendarView.Week)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in this._WeekViews)
                    {
                        Point pt = view.PointFromScreen(screenPoint);
                        CalendarHitTestResult result = view.HitTest(pt);
                        if (result != CalendarHitTestResult.None)
                            return result;
                    }
                }
                else if (this.WeekView != null)
                {
                    Point pt = this.WeekView.PointFromScreen(screenPoint);
                    return this.WeekView.HitTest(pt);
                }
            }
            else if (this.SelectedView == eCalendarView.Month)
            {
                if (IsMultiCalendar)
                {
                    foreach (var view in this._MonthViews)
                    {
                        Point pt = view.PointFromScreen(screenPoint);
                        CalendarHitTestResult result = view.HitTest(pt);
                        if (result != CalendarHitTestResult.None)
                            return result;
                    }
                }
                else if (this.MonthView != null)
                {
                    Point pt = this.MonthView.PointFromScreen(screenPoint);
                    return this.MonthView.HitTest(pt);
                }
            }
            else if (this.SelectedView == eCalendarView.Timeline)
            {
                if (IsMultiCalendar)
                {
                    // The shared timeline ruler is tested first, against its own bounds, and
                    // reports a TimelineHeader hit carrying the date from GetDateAt.
                    if (this._TimelineRuler != null)
                    {
                        var pt = this._TimelineRuler.PointFromScreen(screenPoint);
                        Rect r = new Rect(this._TimelineRuler.RenderSize);
                        if (r.Contains(pt))
                        {
                            return new CalendarHitTestResult(eCalendarView.Timeline, "", eCalendarPart.TimelineHeader, this._TimelineRuler.GetDateAt(pt), null);
                        }
                    }

                    foreach (var view in this._TimelineViews)
                    {
                        Point pt = view.PointFromScreen(screenPoint);
                        CalendarHitTestResult result = view.HitTest(pt);
                        if (result != CalendarHitTestResult.None)
                            return result;
                    }
                }
                else if (this.TimelineView != null)
                {
                    Point pt = this.TimelineView.PointFromScreen(screenPoint);
                    return this.TimelineView.HitTest(pt);
                }
            }
            return CalendarHitTestResult.None;
        }

        #region Watermarking



        /// <summary>
        /// Forwards to the virtual instance method, which passes the current LicenseKey to
        /// DateHelper.ValidateLicenseKey on every change.
        /// </summary>
        private static void OnLicenseKeyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var sender = o as CalendarView;
            if (sender != null)
            {
                sender.OnLicenseKeyChanged((string)e.OldValue, (string)e.NewValue);
            }
        }

        protected virtual void OnLicenseKeyChanged(string oldValue, string newValue)
        {
            DateHelper.ValidateLicenseKey(this.LicenseKey);
        }

        /// <summary>
        /// Identifies the LicenseKey dependency property.
        /// </summary>
        public static readonly DependencyProperty LicenseKeyProperty =
            DependencyProperty.Register("LicenseKey", typeof(string), typeof(CalendarView),
                                        new UIPropertyMetadata("", OnLicenseKeyChanged));

        /// <summary>
        /// Gets or sets the License Key used to verify if the control is licensed for use or not. If control is not licensed for use the watermark is shown in control on
        /// controlStyle defined space.
        /// </summary>
        [Browsable(false), DefaultValue("")]
        public string LicenseKey
        {
            // Hidden from the property browser; each assignment that changes the value runs the
            // validation above.
            get { return (string)GetValue(LicenseKeyProperty); }
            set { SetValue(LicenseKeyProperty, value); }
        }

        internal virtual void AppointmentChanged(Appointment appointment)
        {
        }
        #endregion
    }
}
