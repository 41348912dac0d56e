/*
 * Keeps a timeline view's panel in step with a calendar model. Connect subscribes to the model's
 * change events and calls LoadData, which walks each day from the view's start date to its end
 * date, places an AppointmentView for each visible appointment on the TimelinePanel, and then
 * places custom items taken from an ItemsControl. Later model events either rebuild everything
 * through RefreshData or add and remove single views. RefreshData revisits the days that LoadData
 * stored in _Days. Disconnect undoes all of this: it clears the panel, forgets the days, removes
 * the custom items and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;
using Day = DevComponents.WpfSchedule.Model.Day;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Manages the connection between Model and View. This is a view-dependent implementation.
    /// </summary>
    internal class TimelineViewConnector : ModelViewConnector
    {
        #region Private members

        private CalendarModel _Model;
        private TimelineCalendarView _TimelineView;
        private bool _IsConnected;

        /// <summary>
        /// Days loaded by LoadData and revisited by RefreshData; only Disconnect empties the list.
        /// </summary>
        private List<Day> _Days = new List<Day>();
        #endregion

        #region Constructor


        /// <summary>
        /// Defines a view dependent connector between a Model and view.
        /// </summary>
        /// <param name="model">Model to connect. Cannot be null.</param>
        /// <param name="timelineView">Timeline view to connect. Cannot be null.</param>
        public TimelineViewConnector(CalendarModel model, TimelineCalendarView timelineView)
        {
            // Neither argument is checked here; VerifyModel throws later, in Connect or
            // Disconnect, if either is null.
            _Model = model;
            _TimelineView = timelineView;
        }
        #endregion

        #region Public methods


        /// <summary>
        /// Connects the Model with the view.
        /// </summary>
        public override void Connect()
        {
            VerifyModel();
            // Reconnecting first runs Disconnect, which unsubscribes the handlers and clears
            // _Days, so handlers are not attached twice and days are not listed twice.
            if (_IsConnected)
                Disconnect();

            _Model.PropertyChanged += ModelPropertyChanged;
            _Model.SubPropertyChanged += ModelSubPropertyChanged;

            LoadData();

            _IsConnected = true;
        }

        public override bool IsConnected
        {
            get { return _IsConnected; }
        }

        private void LoadData()
        {
            TimelinePanel timelinePanel = _TimelineView.TimelinePanel;

            UpdateWorkDayDetails(timelinePanel);

            DateTime viewStart = _TimelineView.ViewStartDate;
            DateTime viewEnd = _TimelineView.ViewEndDate;

            // Starting from the date part means a view that begins mid-afternoon on day D still
            // loads day D; the loop then runs while the date is before viewEnd, so an end at
            // midnight two days later loads D and D+1 only.
            DateTime time = viewStart.Date;

            // Views that fall outside the new range are taken off the panel and kept as a cache,
            // so that UpdateTimeline can reuse any that match an appointment instead of creating
            // new ones.
            List<AppointmentView> cachedViews = RemoveOutdatedViews(timelinePanel, viewStart, viewEnd);
            while (time < viewEnd)
            {
                Day day = _Model.GetDay(time);
                _Days.Add(day);

                UpdateTimeline(day, timelinePanel, cachedViews);

                time = time.AddDays(1);
            }

            // Custom items are placed after the appointment views, once the panel has its
            // appointments.
            UpdateCustomItems();
        }

        public override void RemoveCustomItemsFromView()
        {
            RemoveCustomItemsFromPanel(_TimelineView.TimelinePanel);
        }

        /// <summary>
        /// Removes every non-appointment child and resets its parent view to None. Children are
        /// collected first because removing from Children while enumerating it would throw.
        /// </summary>
        private void RemoveCustomItemsFromPanel(Panel panel)
        {
            List<UIElement> removeElements = new List<UIElement>();
            foreach (UIElement child in panel.Children)
            {
                if (!(child is AppointmentView))
                {
                    removeElements.Add(child);
                }
            }
            foreach (var element in removeElements)
            {
                panel.Children.Remove(element);
                CalendarView.SetParentView(element, eCalendarView.None);
            }
        }

        public override void UpdateCustomItems()
        {
            this.UpdateCustomItems(GetCustomItemsControl(), _TimelineView.TimelinePanel);
        }

        /// <summary>
        /// Takes one of three paths. With ItemsSource or ItemTemplate set, it reuses existing
        /// containers when they are already generated, and otherwise regenerates them. Without
        /// either, it treats each item that is itself a UIElement as the child. In each path only
        /// elements that IsElementInView accepts for the view's range are added.
        /// </summary>
        private void UpdateCustomItems(ItemsControl itemsControl, Panel viewPanel)
        {
            RemoveCustomItemsFromPanel(viewPanel);

            eCalendarView view = GetView();
            DateTime start = _TimelineView.ViewStartDate;
            DateTime end = _TimelineView.ViewEndDate;

            // NOTE: accessing the Items property causes the Items's ItemCollection to be created
            ItemCollection items = itemsControl.Items; 

            if (itemsControl.ItemsSource != null || itemsControl.ItemTemplate != null)
            {
                if (itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    for (int index = 0; index < itemsControl.Items.Count; index++)
                    {
                        UIElement child = itemsControl.ItemContainerGenerator.ContainerFromIndex(index) as UIElement;
                        if (child != null)
                        {
                            // A WPF element can have only one visual parent, so a container still
                            // held by an HourViewPanel is detached before it can be added here.
                            var parent = VisualTreeHelper.GetParent(child);
                            if (parent != null && parent is HourViewPanel)
                            {
                                ((HourViewPanel)parent).Children.Remove(child);
                            }


                            if (this.IsElementInView(child, start, end) == true)
                            {
                                viewPanel.Children.Add(child);
                                CalendarView.SetParentView(child, view);
                            }
                        }
                    }
                }
                else
                {
                    IItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
                    if (generator != null)
                    {
                        // RemoveAll discards any earlier containers. Position (-1, 0) moving
                        // forward starts before the first item, so GenerateNext walks through
                        // every item.
                        generator.RemoveAll();
                        using (generator.StartAt(new GeneratorPosition(-1, 0), GeneratorDirection.Forward))
                        {
                            UIElement child;
                            while ((child = generator.GenerateNext() as UIElement) != null)
                            {
                                if (this.IsElementInView(child, start, end) == true)
                                {
                                    // Only containers that will be shown are prepared and added;
                                    // the others are generated but left unused.
                                    generator.PrepareItemContainer(child);
                                    viewPanel.Children.Add(child);
                                    CalendarView.SetParentView(child, view);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Items that are not UIElements have no container on this path and are skipped.
                foreach (object item in itemsControl.Items)
                {
                    var child = item as UIElement;
                    if (child != null)
                    {
                        if (this.IsElementInView(child, start, end))
                        {
                            viewPanel.Children.Add(child);
                            CalendarView.SetParentView(child, view);
                        }
                    }
                }
            }
        }

        protected override ItemsControl GetCustomItemsControl()
        {
            // When the timeline is hosted in a parent CalendarView, custom items come from that
            // parent; otherwise they come from the timeline view itself.
            return _TimelineView.ParentView ?? (ItemsControl)_TimelineView;
        }

        /// <summary>
        /// Re-places one custom element. Out of range, it leaves a Panel parent and its parent view
        /// becomes None. In range, it leaves any Panel parent and is added to the TimelinePanel. If
        /// it sits under a parent that is not a Panel, it is left untouched.
        /// </summary>
        public override void UpdateCustomItem(UIElement element)
        {
            DateTime start = _TimelineView.ViewStartDate;
            DateTime end = _TimelineView.ViewEndDate;
            var parent = VisualTreeHelper.GetParent(element);
            eCalendarView view = GetView();

            if (this.IsElementInView(element, start, end) == false)
            {
                if (parent is Panel) ((Panel)parent).Children.Remove(element);
                CalendarView.SetParentView(element, eCalendarView.None);
            }
            else
            {
                Panel panel = parent as Panel;
                if (panel != null)
                {
                    panel.Children.Remove(element);
                }
                else if (parent != null)
                    return;

                _TimelineView.TimelinePanel.Children.Add(element);

                CalendarView.SetParentView(element, view);
            }
        }

        public override eCalendarView GetView()
        {
            return eCalendarView.Timeline;
        }

        /// <summary>
        /// Dispatches on the kind of change. A WorkDay change rebuilds the work-day table. A
        /// display-name change on the shown owner updates OwnerName, falling back to the key when
        /// the name is empty. OwnerKey and Visible changes add or remove single views, and only
        /// while the view is selected.
        /// </summary>
        private void ModelSubPropertyChanged(object sender, SubPropertyChangedEventArgs e)
        {
            if (e.Source is WorkDay)
            {
                UpdateWorkDayDetails(_TimelineView.TimelinePanel);
            }
            else if (e.Source is Owner && e.PropertyChangedArgs.PropertyName == Model.Owner.DisplayNamePropertyName)
            {
                Owner o = (Owner)e.Source;
                if (o.Key == _TimelineView.DisplayedOwnerKey)
                    _TimelineView.OwnerName = String.IsNullOrEmpty(o.DisplayName) ? o.Key : o.DisplayName;
            }
            // Either a new Appointment has a valid OwnerKey, or an old
            // Appointment has moved to another owner
            else if (e.PropertyChangedArgs.PropertyName == Appointment.OwnerKeyPropertyName)
            {
                if (!_TimelineView.IsViewSelected)
                    return;

                Appointment appointment = e.Source as Appointment;
                // The appointment now belongs to the shown owner. An existing view that already
                // sits in a panel is taken out and re-added only if the appointment is visible and
                // overlaps the view range; if no such view exists, nothing is added here.
                if (appointment.OwnerKey == _TimelineView.DisplayedOwnerKey)
                {
                    AppointmentView view = _TimelineView.ParentView.GetAppointmentView(appointment);
                    if (view != null && view.Parent is Panel)
                    {
                        // Remove the view from the display, then check if we need to
                        // add it back
                        ((Panel)view.Parent).Children.Remove(view);

                        DateTime viewStart = _TimelineView.ViewStartDate;
                        DateTime viewEnd = _TimelineView.ViewEndDate;
                        if (IsAppointmentVisible(appointment) && DateHelper.TimePeriodsOverlap(viewStart, viewEnd, appointment.LocalStartTime, appointment.LocalEndTime))
                            _TimelineView.TimelinePanel.Children.Add(view);
                    }
                }
                else if (!String.IsNullOrEmpty(_TimelineView.DisplayedOwnerKey) && !IsOwnerShownByParentView(appointment.OwnerKey))
                {
                    // Moved away from the displayed owner: taken off this timeline. When a column
                    // of the multi-calendar shows the new owner, its connector moves the view over.
                    AppointmentView view = _TimelineView.GetAppointmentView(appointment);
                    if (view != null)
                        _TimelineView.TimelinePanel.Children.Remove(view);
                }
            }
            else if (e.PropertyChangedArgs.PropertyName == Appointment.VisiblePropertyName)
            {
                if (!_TimelineView.IsViewSelected)
                    return;

                Appointment appointment = e.Source as Appointment;
                if (appointment.OwnerKey == _TimelineView.DisplayedOwnerKey)
                {
                    // Turning visible creates a new view, but only when the appointment's local
                    // times overlap the view range.
                    if (appointment.Visible)
                    {
                        // Was invisible, but now shows

                        // Add new element if appropriate
                        DateTime viewStart = _TimelineView.ViewStartDate;
                        DateTime viewEnd = _TimelineView.ViewEndDate;
                        if (IsAppointmentVisible(appointment) && DateHelper.TimePeriodsOverlap(viewStart, viewEnd, appointment.LocalStartTime, appointment.LocalEndTime))
                        {
                            AppointmentView view = CreateAppointmentView(appointment);
                            _TimelineView.TimelinePanel.Children.Add(view);
                        }
                    }
                    else
                    {
                        // Was visible, but is now hidden
                        AppointmentView view = _TimelineView.ParentView.GetAppointmentView(appointment);
                        // Remove element if currently displayed
                        if (view != null && view.Parent is Panel)
                        {
                            ((Panel)view.Parent).Children.Remove(view);
                            ClearViewBindings(view);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whether a column of the parent multi-calendar shows the owner.
        /// </summary>
        private bool IsOwnerShownByParentView(string ownerKey)
        {
            // Returns false when there is no parent view or the parent is not a multi-calendar, so
            // in those cases the view is taken off this timeline.
            CalendarView parentView = _TimelineView.ParentView;
            return parentView != null && parentView.IsMultiCalendar && parentView.DisplayedOwners.Contains(ownerKey);
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to the appointments collection triggers a full refresh; a change to the
            // work days only rebuilds the work-day table.
            if (e.PropertyName == CalendarModel.AppointmentsPropertyName)
            {
                RefreshData();
            }
            else if (e.PropertyName == CalendarModel.WorkDaysPropertyName)
                UpdateWorkDayDetails(_TimelineView.TimelinePanel);
        }

        /// <summary>
        /// Does nothing while the view is not selected. It reuses the days stored by LoadData
        /// rather than recomputing the range. Cached views that no day reclaims end up in
        /// ClearViews, which unbinds them and deselects them.
        /// </summary>
        private void RefreshData()
        {
            if (!_TimelineView.IsViewSelected)
                return;

            UpdateWorkDayDetails(_TimelineView.TimelinePanel);

            List<AppointmentView> cachedViews = RemoveOutdatedViews(_TimelineView.TimelinePanel, _TimelineView.ViewStartDate,
                                                                    _TimelineView.ViewEndDate);

            foreach (Day day in _Days)
            {
                UpdateDayView(day, cachedViews);
            }

            ClearViews(cachedViews);
        }

        private void UpdateDayView(Day day, List<AppointmentView> cachedViews)
        {
            TimelinePanel timelinePanel = _TimelineView.TimelinePanel;
            // The panel is required; a missing panel throws instead of silently skipping the day.
            if (timelinePanel == null)
                throw new NullReferenceException(
                    "TimelineCalendarView.TimelinePanel returns null for date that should be valid.");

            UpdateTimeline(day, timelinePanel, cachedViews);
        }

        private void UpdateTimeline(Day day, TimelinePanel timelinePanel, List<AppointmentView> cachedViews)
        {
            // Need to get a view for each appointment and add it to the children of the timelinePanel
            DateTime viewStart = _TimelineView.ViewStartDate;

            // An appointment that spans several days is listed under each of them. Suppose the
            // view starts at midnight on day 1 and an appointment runs from 22:00 on day 1 to
            // 02:00 on day 2. It is handled with day 1 and skipped with day 2, because it started
            // before day 2 but not before the view start.
            foreach (Appointment apt in day.Appointments)
            {
                // Skip appointments that started on an earlier day inside the view;
                // they were already handled with that day
                if (apt.StartTime < day.DayDate && viewStart <= apt.StartTime)
                    continue;

                if (!IsAppointmentVisible(apt))
                    continue;

                AppointmentView view = GetAppointmentView(apt, timelinePanel, cachedViews);
                // Only views without a parent are added, so a view that is already in a panel is
                // not added a second time; adding it again would throw.
                if (view.Parent == null)
                    timelinePanel.Children.Add(view);
            }
        }

        /// <summary>
        /// Searches the cache by reference to the appointment. A match is removed from the cache so
        /// that ClearViews does not later unbind a view that is back in use; if nothing matches,
        /// the base class supplies the view.
        /// </summary>
        protected virtual AppointmentView GetAppointmentView(Appointment appointment, Panel parentPanel, List<AppointmentView> cachedViews)
        {
            foreach (AppointmentView cached in cachedViews)
            {
                if (cached.Appointment == appointment)
                {
                    cachedViews.Remove(cached);
                    return cached;
                }
            }

            return base.GetAppointmentView(appointment, parentPanel);
        }

        private void UpdateWorkDayDetails(TimelinePanel timelinePanel)
        {
            // Rebuilds the panel's work-day table from scratch. It uses the model-wide work days
            // unless the displayed owner exists and defines at least one work day of its own.
            timelinePanel.WorkDays.Clear();

            WorkDayCollection workDays = _Model.WorkDays;
            if (!String.IsNullOrEmpty(DisplayOwnerKey) && _Model.Owners[DisplayOwnerKey] != null)
            {
                Owner owner = _Model.Owners[DisplayOwnerKey];
                if (owner.WorkDays.Count > 0)
                    workDays = owner.WorkDays;
            }
            foreach (WorkDay workDay in workDays)
            {
                // Each entry is keyed by its DayOfWeek and is a new WorkDay copy, so the panel
                // does not hold the model's WorkDay objects.
                timelinePanel.WorkDays.Add(workDay.DayOfWeek, new WorkDay(workDay.DayOfWeek, workDay.WorkStartTime, workDay.WorkEndTime));
            }
        }

        /// <summary>
        /// A view is treated as outdated when both its start and end fall before viewStart, when it
        /// starts after viewEnd, when its appointment is not visible, or when its appointment has
        /// no Calendar. Take a range starting at 08:00: a 06:00–07:00 view is removed, while one
        /// ending exactly at 08:00 is kept.
        /// </summary>
        private List<AppointmentView> RemoveOutdatedViews(Panel viewPanel, DateTime viewStart, DateTime viewEnd)
        {
            List<AppointmentView> removed = new List<AppointmentView>(viewPanel.Children.Count);

            foreach (UIElement child in viewPanel.Children)
            {
                AppointmentView view = child as AppointmentView;
                if (view != null && ((view.StartTime < viewStart && view.EndTime < viewStart) ||
                    view.StartTime > viewEnd || !IsAppointmentVisible(view.Appointment) || view.Appointment.Calendar == null))
                {
                    // either the appointment will not be found again by id (because it was
                    // deleted) or we want a new copy of the appointment
                    removed.Add(view);
                }
            }

            foreach (AppointmentView view in removed)
                viewPanel.Children.Remove(view);

            return removed;
        }

        /// <summary>
        /// Accepts null. Each view has its bindings cleared and its Appointment set to null, and is
        /// deselected if it was selected.
        /// </summary>
        private void ClearViews(IList<AppointmentView> views)
        {
            if (views == null)
                return;

            foreach (AppointmentView view in views)
            {
                BindingOperations.ClearAllBindings(view);
                view.Appointment = null;
                if (view.IsSelected)
                    _TimelineView.Deselect(view);
            }
        }

        /// <summary>
        /// Removes and unbinds only AppointmentViews, leaving custom items for
        /// RemoveCustomItemsFromView. Unlike ClearViews, it does not deselect.
        /// </summary>
        private static void ClearTimelinePanel(TimelinePanel timelinePanel)
        {
            if (timelinePanel.Children.Count == 0)
                return;

            List<AppointmentView> removed = new List<AppointmentView>(timelinePanel.Children.Count);

            foreach (UIElement child in timelinePanel.Children)
            {
                AppointmentView view = child as AppointmentView;
                if (view != null)
                {
                    BindingOperations.ClearAllBindings(view);
                    view.Appointment = null;
                    removed.Add(view);
                }
            }

            foreach (AppointmentView view in removed)
                timelinePanel.Children.Remove(view);
        }

        #endregion

        #region Utility

        private void VerifyModel()
        {
            if (_Model == null)
                throw new NullReferenceException("CalendarModel must be set on connector.");

            if (_TimelineView == null)
                throw new NullReferenceException("TimelineCalendarView must be set on connector.");
        }
        #endregion

        public override void Disconnect()
        {
            // Still throws for a missing model or view, even when the connector is not connected.
            VerifyModel();

            if (!_IsConnected)
                return;

            ClearTimelinePanel(_TimelineView.TimelinePanel);

            _Days.Clear();
            RemoveCustomItemsFromView();

            _Model.PropertyChanged -= ModelPropertyChanged;
            _Model.SubPropertyChanged -= ModelSubPropertyChanged;
            _IsConnected = false;
        }

        /// <summary>
        /// RefreshData picks up the new owner through UpdateWorkDayDetails, and it returns early
        /// when the view is not selected.
        /// </summary>
        protected override void OnDisplayOwnerChanged(string oldOwner, string newOwner)
        {
            if (_IsConnected)
                RefreshData();
        }
    }
}
