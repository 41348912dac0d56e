/*
 * Keeps a week or single-day calendar view in step with a calendar model. Connect subscribes to
 * the model's change events, then fills one hour panel per displayed date with appointment views,
 * fills the multi-day strip, and places custom items from an items control. On each update, views
 * that no longer fit are pulled out of their panels and kept as a cache; a cached view is reused
 * if its appointment turns up again, and the leftovers are unbound. _Days and _HourViewPanels are
 * filled together by LoadData, used by later refreshes and work-day styling, and emptied by
 * Disconnect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DevComponents.WpfSchedule.Model;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Connector between a CalendarModel and a WeekCalendarView; it is driven through Connect,
    /// Disconnect and the custom-item overrides, and afterwards by model events.
    /// </summary>
    internal class ModelWeekViewConnector : ModelViewConnector
    {
        #region Private variables

        /// <summary>
        /// Source of days, appointments, work days and owners; VerifyModel throws if it is null
        /// when Connect or Disconnect runs.
        /// </summary>
        private CalendarModel _Model;
        /// <summary>
        /// Set only at the end of Connect and reset by Disconnect; RefreshData is triggered from an
        /// owner change only while this is true.
        /// </summary>
        private bool _IsConnected;        
        private WeekCalendarView _WeekView;

        /// <summary>
        /// Parallel to _HourViewPanels: entry i of each comes from the same displayed date, added
        /// in DisplayedDates order by LoadData.
        /// </summary>
        private List<Day> _Days = new List<Day>();
        private List<HourViewPanel> _HourViewPanels = new List<HourViewPanel>();

        #endregion

        #region Constructor
        
        /// <summary>
        /// No argument checks here; a null model or view is reported later by VerifyModel.
        /// </summary>
        public ModelWeekViewConnector(CalendarModel model, WeekCalendarView weekView)
        {
            _Model = model;
            _WeekView = weekView;
        }
        
        #endregion

        #region Public methods
        
        /// <summary>
        /// Disconnecting first matters: without it the handlers would be attached twice and
        /// LoadData would append a second copy of every day and panel to the lists.
        /// </summary>
        public override void Connect()
        {
            // Verify connect
            VerifyModel();

            // If we are already connected, disconnect first
            if (_IsConnected)
                this.Disconnect();

            // The same instance methods are unsubscribed in Disconnect; delegates to the same
            // method on the same target compare equal, so the -= there removes these.
            _Model.PropertyChanged += new PropertyChangedEventHandler(this.ModelPropertyChanged);
            _Model.SubPropertyChanged += new SubPropertyChangedEventHandler(this.ModelSubPropertyChanged);

            LoadData();

            _IsConnected = true;
        }

        public override bool IsConnected
        {
            get { return _IsConnected; }
        }

        /// <summary>
        /// For each displayed date, this finds its hour panel and model Day, records both, and
        /// pulls out views that no longer belong. It then adds views for the day's single-day
        /// visible appointments and unbinds whatever cached views were not reused. Multi-day and
        /// all-day appointments are handled once for all days, after the loop.
        /// </summary>
        private void LoadData()
        {
            Panel multiDayViewPanel = _WeekView.MultiDayViewPanel;

            foreach (DateTime date in _WeekView.DisplayedDates)
            {
                // Every displayed date must have a panel; a missing one aborts loading with an
                // exception.
                HourViewPanel hourPanel = _WeekView.GetHourViewPanelForDate(date);
                if (hourPanel == null)
                    throw new NullReferenceException("WeekCalenderView.GetHourViewPanelForDate returns null for date that should be valid.");

                Day day = _Model.GetDay(date);

                _Days.Add(day);
                _HourViewPanels.Add(hourPanel);

                List<AppointmentView> cachedViews = RemoveOutdatedViews(hourPanel, day.Appointments);
                UpdateDayView(day, hourPanel, cachedViews);
                ClearViews(cachedViews);
            }
            if (multiDayViewPanel != null)
            {
                // Add multi day appointments to multi day line
                UpdateMultiDayView(multiDayViewPanel);
            }
            // Custom items are placed after the appointments, so each hour panel already holds its
            // appointment views.
            UpdateCustomItems();
        }

        /// <summary>
        /// Everything in a panel that is not an AppointmentView counts as a custom item and is
        /// removed.
        /// </summary>
        public override void RemoveCustomItemsFromView()
        {
            foreach (HourViewPanel hourPanel in _HourViewPanels)
                RemoveCustomItemsFromPanel(hourPanel);

            if (_WeekView.MultiDayViewPanel != null)
                RemoveCustomItemsFromPanel(_WeekView.MultiDayViewPanel);
        }

        /// <summary>
        /// Collects first and removes afterwards, because removing children while enumerating
        /// Children would invalidate the enumeration.
        /// </summary>
        private void RemoveCustomItemsFromPanel(Panel panel)
        {
            List<UIElement> elementsToRemove = new List<UIElement>();
            foreach (UIElement element in panel.Children)
            {
                if (element is AppointmentView)
                    continue;

                // Remove custom item from the end, this way we won't disturb the iteration
                elementsToRemove.Add(element);
            }
            foreach (UIElement elementRemove in elementsToRemove)
            {
                // Deselected before removal, so a detached element does not stay marked as
                // selected.
                if (Selector.GetIsSelected(elementRemove))
                    Selector.SetIsSelected(elementRemove, false);

                panel.Children.Remove(elementRemove);
                // Resetting the parent view marks the element as no longer shown by any calendar
                // view.
                CalendarView.SetParentView(elementRemove, eCalendarView.None);
            }
        }

        #region Custom Items

        public override void UpdateCustomItems()
        {
            UpdateCustomItems(GetCustomItemsControl(), _WeekView.MultiDayViewPanel);
        }

        /// <summary>
        /// This first takes every custom item out of this view's panels, then re-adds those in the
        /// displayed range. It gets the items in one of three ways: from containers already
        /// generated, by regenerating all containers, or directly from Items when there is no
        /// generator. An all-day item goes to the multi-day strip. Any other item goes to the panel
        /// whose date equals the date part of its start time; if no panel shows that date, the item
        /// is not placed.
        /// </summary>
        private void UpdateCustomItems(ItemsControl itemsControl, Panel multiDayViewPanel)
        {
            // Remove custom item views from parent panels
            Dictionary<DateTime, HourViewPanel> hourPanels = new Dictionary<DateTime,HourViewPanel>(_HourViewPanels.Count);
            foreach (HourViewPanel hourPanel in _HourViewPanels)
            {
                RemoveCustomItemsFromPanel(hourPanel);
                // Keyed by date only, so each hour panel must show a distinct date; a duplicate
                // date makes Add throw.
                hourPanels.Add(hourPanel.DisplayedDate.Date, hourPanel);
            }
            if (multiDayViewPanel != null)
                RemoveCustomItemsFromPanel(multiDayViewPanel);

            // With no dates there is no range to test, and the indexing below would fail.
            if (_WeekView.DisplayedDates.Count == 0)
                return;

            // Half-open range of whole days. For example, dates Mon 3 to Sun 9 give start = 3rd
            // 00:00 and end = 10th 00:00.
            DateTime start = _WeekView.DisplayedDates[0].Date;
            DateTime end = _WeekView.DisplayedDates[_WeekView.DisplayedDates.Count - 1].Date.AddDays(1);

            eCalendarView calendarView = GetView();

            // A generator is used only when items come from ItemsSource or an ItemTemplate;
            // otherwise the items themselves are expected to be UIElements.
            ItemContainerGenerator generator = itemsControl.Items != null && (itemsControl.ItemsSource != null || itemsControl.ItemTemplate != null) ? itemsControl.ItemContainerGenerator : null;
            // Once containers exist, they are reused by index instead of being generated again.
            if (generator != null && generator.Status == GeneratorStatus.ContainersGenerated)
            {
                // Iterate over all generated items
                for (int index = 0; index < itemsControl.Items.Count; index++)
                {
                    // ContainerFromIndex gives null for items without a container, such as
                    // virtualized ones; those are skipped.
                    UIElement element = generator.ContainerFromIndex(index) as UIElement;
                    if (element == null)
                        continue;
                    if (!this.IsElementInView(element, start, end))
                        continue;

                    // Remove from parent
                    DependencyObject parent = VisualTreeHelper.GetParent(element);
                    // This connector's panels were emptied above, so this detaches an element
                    // still sitting in some other HourViewPanel. A UIElement can have only one
                    // visual parent when it is added to another panel.
                    if (parent != null && parent is HourViewPanel)
                        ((HourViewPanel)parent).Children.Remove(element);

                    // Add to new parent
                    if (CalendarView.GetIsAllDayEvent(element))
                    {
                        // Without a multi-day strip, all-day items are left out.
                        if (multiDayViewPanel == null)
                            continue;
                        multiDayViewPanel.Children.Add(element);
                        CalendarView.SetParentView(element, calendarView);
                    }
                    else
                    {
                        HourViewPanel panel = null;
                        // Nullable Value: an element that is not all-day must have a start time
                        // set, or this throws.
                        if (hourPanels.TryGetValue(CalendarView.GetStartTime(element).Value.Date, out panel))
                        {
                            panel.Children.Add(element);
                            CalendarView.SetParentView(element, calendarView);
                        }
                    }
                }
            }
            else
            {
                if (generator != null)
                {
                    // Generation calls like RemoveAll, StartAt and GenerateNext are explicit
                    // IItemContainerGenerator members, so the generator is used through the
                    // interface. The session started with GeneratorPosition(-1, 0) going forward
                    // begins before the first item, and the using block ends it.
                    IItemContainerGenerator containerGenerator = generator;

                    // Force full generation of items from the ItemsControl, since GetItemsContainerGenerator().GenerateNext() will not remember state from last call
                    // This will remove all items that have been already generated
                    containerGenerator.RemoveAll();

                    // Generate containers from ItemsControl
                    using (containerGenerator.StartAt(new GeneratorPosition(-1, 0), GeneratorDirection.Forward))
                    {
                        UIElement element;

                        // Loops until GenerateNext returns null at the end of the items or returns
                        // a container that is not a UIElement.
                        while ((element = containerGenerator.GenerateNext() as UIElement) != null)
                        {
                            // Out-of-range containers are generated but neither prepared nor
                            // placed; only in-range ones get the item style through
                            // PrepareItemContainer.
                            if (!this.IsElementInView(element, start, end))
                                continue;

                            // Prepare with custom style
                            containerGenerator.PrepareItemContainer(element);

                            // Add to parent
                            if (CalendarView.GetIsAllDayEvent(element))
                            {
                                if (multiDayViewPanel == null)
                                    continue;
                                multiDayViewPanel.Children.Add(element);
                                CalendarView.SetParentView(element, calendarView);
                            }
                            else
                            {
                                HourViewPanel panel = null;
                                if (hourPanels.TryGetValue(CalendarView.GetStartTime(element).Value.Date, out panel))
                                {
                                    panel.Children.Add(element);
                                    CalendarView.SetParentView(element, calendarView);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Iterate over ItemsControl items for regular items control (no template)
                    UIElement element;
                    // Items that are not UIElements cannot be placed without a generator, so they
                    // are skipped.
                    foreach (object item in itemsControl.Items)
                    {
                        element = item as UIElement;
                        if (element == null)
                            continue;
                        if (!this.IsElementInView(element, start, end))
                            continue;

                        if (CalendarView.GetIsAllDayEvent(element))
                        {
                            if (multiDayViewPanel == null)
                                continue;
                            multiDayViewPanel.Children.Add(element);
                            CalendarView.SetParentView(element, calendarView);
                        }
                        else
                        {
                            HourViewPanel panel = null;
                            if (hourPanels.TryGetValue(CalendarView.GetStartTime(element).Value.Date, out panel))
                            {
                                panel.Children.Add(element);
                                CalendarView.SetParentView(element, calendarView);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the week view is hosted in a parent view, custom items come from the parent's
        /// Items; otherwise they come from the week view's own Items.
        /// </summary>
        protected override ItemsControl GetCustomItemsControl()
        {
            if (_WeekView.ParentView != null)
                return _WeekView.ParentView;
            else
                return _WeekView;
        }

        /// <summary>
        /// Re-homes one custom item. The range is the same whole-day range as the bulk update, and
        /// DisplayedDates must not be empty because index 0 is read. An element outside the range
        /// is deselected, detached and marked as having no parent view. One inside the range is
        /// moved to the strip or to the hour panel for its start date.
        /// </summary>
        public override void UpdateCustomItem(UIElement element)
        {
            DateTime start = _WeekView.DisplayedDates[0].Date;
            DateTime end = _WeekView.DisplayedDates[_WeekView.DisplayedDates.Count - 1].Date.AddDays(1);

            DependencyObject oldParent = VisualTreeHelper.GetParent(element);
            eCalendarView calendarView = GetView();

            if (!IsElementInView(element, start, end))
            {
                Panel panel = oldParent as Panel;
                if (Selector.GetIsSelected(element))
                    Selector.SetIsSelected(element, false);
                if (panel != null)
                    panel.Children.Remove(element);
                CalendarView.SetParentView(element, eCalendarView.None);
                return;
            }

            // Look for parent
            Panel oldParentPanel = oldParent as Panel;
            // Only a direct Panel parent can be detached here; an element with any other parent is
            // left untouched.
            if (oldParentPanel != null)
                oldParentPanel.Children.Remove(element);
            else if (oldParent != null)
                return; // Not direct child of panel, so odd situation that we will not handle

            // Attach to new parent
            if (CalendarView.GetIsAllDayEvent(element))
            {
                _WeekView.MultiDayViewPanel.Children.Add(element);
                CalendarView.SetParentView(element, calendarView);
            }
            else
            {
                DateTime startDate = CalendarView.GetStartTime(element).Value.Date;
                // If no panel shows the start date, the element stays detached.
                foreach (HourViewPanel hourPanel in _HourViewPanels)
                {
                    if (hourPanel.DisplayedDate.Date == startDate)
                    {
                        hourPanel.Children.Add(element);
                        CalendarView.SetParentView(element, calendarView);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// More than one displayed date counts as a week, so zero or one date reports Day.
        /// </summary>
        public override eCalendarView GetView()
        {
            if (_WeekView.DisplayedDates.Count > 1)
                return eCalendarView.Week;
            else
                return eCalendarView.Day;
        }

        #endregion

        #endregion
        
        #region Private Implementation

        #region Multi day / full day events UI generation

        /// <summary>
        /// Gathers every visible multi-day or all-day appointment from all days' lists into one
        /// list. An appointment can then be collected more than once, but the Parent check below
        /// skips a view that is already attached. Views of appointments still in the list are kept
        /// because multi-day removal is turned off for this call.
        /// </summary>
        private void UpdateMultiDayView(Panel mutliDayViewPanel)
        {
            List<Appointment> oveflowAppointments = new List<Appointment>();
            foreach (Day day in _Days)
            {
                foreach (Appointment appointment in day.Appointments)
                {
                    if (appointment.IsMultiDayOrAllDayEvent && IsAppointmentVisible(appointment))
                        oveflowAppointments.Add(appointment);
                }
            }

            if (oveflowAppointments.Count == 0)
            {
                // Clears every child of the strip, custom items included, without unbinding
                // appointment views.
                mutliDayViewPanel.Children.Clear();
                return;
            }

            List<AppointmentView> cachedViews = RemoveOutdatedViews(mutliDayViewPanel, oveflowAppointments, false);

            foreach (Appointment appointment in oveflowAppointments)
            {
                if (!IsAppointmentVisible(appointment))
                    continue;

                // Checks cachedViews first; a view taken from the cache is no longer there for a
                // later duplicate.
                AppointmentView view = GetAppointmentView(appointment, mutliDayViewPanel, cachedViews);
                if (view.Parent == null)
                    mutliDayViewPanel.Children.Add(view);
            }

            // Cleanup if anything is left
            ClearViews(cachedViews);
        }

        #endregion

        #region Event handlers & Data Update and refresh code

        /// <summary>
        /// Ignored while the view is not selected. Work-day changes restyle every panel. An owner
        /// rename updates the shown name, falling back to the key when the display name is empty.
        /// An appointment whose owner key or visibility changes is added to or removed from the
        /// panel for its local start date.
        /// </summary>
        void ModelSubPropertyChanged(object sender, SubPropertyChangedEventArgs e)
        {
            if (!_WeekView.IsViewSelected)
                return;

            #region Update Work Day details

            // Work day changed
            if (e.Source is WorkDay)
            {
                // Work Days changed - update it here
                foreach (HourViewPanel hourPanel in _HourViewPanels)
                    UpdateWorkDayDetails(hourPanel, hourPanel.DisplayedDate.DayOfWeek); // Base work day
                return;
            }

            #endregion

            #region Refresh Owner Details - like owner display name

            // Only the display-name property of the owner currently shown matters here.
            if (e.Source is Owner && e.PropertyChangedArgs.PropertyName == Owner.DisplayNamePropertyName)
            {
                Owner owner = (Owner)e.Source;
                if (owner.Key == _WeekView.DisplayedOwnerKey)
                    _WeekView.OwnerName = String.IsNullOrEmpty(owner.DisplayName) ? owner.Key : owner.DisplayName;
                return;
            }

            #endregion

            // Appointment Owner Changed - Need to regenerate the view
            if (e.PropertyChangedArgs.PropertyName == Appointment.OwnerKeyPropertyName)
            {
                // An owner-key change is assumed to come from an Appointment.
                Appointment appointment = e.Source as Appointment;

                // Owner key changed, update view accordingly
                if (appointment.OwnerKey == _WeekView.DisplayedOwnerKey)
                {
                    // Moved to this view, show it
                    AppointmentView view = FindAppointmentView(appointment);
                    // Only an existing view in a panel is moved; with no view found, nothing is
                    // shown.
                    if (view != null && view.Parent is Panel)
                    {
                        // Remove from Parent
                        ((Panel)view.Parent).Children.Remove(view);

                        // Add it to proper day hour panel if it is in date range
                        if (IsAppointmentVisible(appointment))
                        {
                            // Same whole-day range as elsewhere; for example, Mon 3 to Sun 9 gives
                            // 3rd 00:00 up to 10th 00:00.
                            DateTime start = _WeekView.DisplayedDates[0].Date;
                            DateTime end = _WeekView.DisplayedDates[_WeekView.DisplayedDates.Count - 1].Date.AddDays(1);

                            if (DateHelper.TimePeriodsOverlap(start, end, appointment.LocalStartTime, appointment.LocalEndTime))
                            {
                                // Figure out which day we can nest the appointment
                                DateTime appointmentStart = appointment.LocalStartTime.Date;
                                // The view is placed by start date only. An appointment that
                                // starts before the first displayed date but overlaps the range
                                // matches no panel and stays removed.
                                foreach (HourViewPanel hourPanel in _HourViewPanels)
                                {
                                    if (hourPanel.DisplayedDate.Date == appointmentStart)
                                    {
                                        hourPanel.Children.Add(view);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (e.PropertyChangedArgs.PropertyName == Appointment.VisiblePropertyName)
            {
                // Visibility changes apply only to appointments of the owner currently shown.
                Appointment appointment = e.Source as Appointment;

                // Visibility changed, update view accordingly
                if (appointment.OwnerKey == _WeekView.DisplayedOwnerKey)
                {
                    if (appointment.Visible)
                    {
                        if (IsAppointmentVisible(appointment))
                        {
                            DateTime start = _WeekView.DisplayedDates[0].Date;
                            DateTime end = _WeekView.DisplayedDates[_WeekView.DisplayedDates.Count - 1].Date.AddDays(1);

                            // Add it to proper day hour panel if it is in date range
                            if (DateHelper.TimePeriodsOverlap(start, end, appointment.LocalStartTime, appointment.LocalEndTime))
                            {
                                // Figure out which day we can nest the appointment
                                DateTime appointmentStart = appointment.LocalStartTime.Date;
                                // The view is created before any matching panel is found; if none
                                // matches, it is never attached.
                                AppointmentView view = CreateAppointmentView(appointment);
                                foreach (HourViewPanel hourPanel in _HourViewPanels)
                                {
                                    if (hourPanel.DisplayedDate.Date == appointmentStart)
                                    {
                                        hourPanel.Children.Add(view);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Remove it
                        AppointmentView view = FindAppointmentView(appointment);
                        // A view must be selected-off before removal so the view does not keep a
                        // detached item selected.
                        if (view != null && view.Parent is Panel)
                        {
                            // Remove from Parent
                            view.IsSelected = false;
                            ((Panel)view.Parent).Children.Remove(view);

                            // Since we will not need this AppointmentView anymore, immediately remove bindings
                            ClearViewBindings(view);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes to the appointment collection and to the display time zone trigger a full
        /// refresh. Work-day settings only restyle the panels, and this branch runs even when the
        /// view is not selected.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CalendarModel.AppointmentsPropertyName)
            {
                // Appointment collection property changed - need to refresh UI
                RefreshData();
            }
            else if (e.PropertyName == CalendarModel.DisplayTimeZonePropertyName)
            {
                // Display time zone changed - need to refresh UI
                RefreshData();
            }
            else if (e.PropertyName == CalendarModel.WorkDaysPropertyName || e.PropertyName == CalendarModel.CalendarWorkDaysPropertyName)
            {
                foreach (HourViewPanel hourPanel in _HourViewPanels)
                    UpdateWorkDayDetails(hourPanel, hourPanel.DisplayedDate.DayOfWeek);
            }
        }

        /// <summary>
        /// Unlike LoadData, this pools the removed views of all days into one cache before any day
        /// is rebuilt. For example, if an appointment moves from Monday to Tuesday, Monday's panel
        /// gives up its view, and Tuesday's update finds that view in the pool and reuses it.
        /// Custom items are not re-placed here.
        /// </summary>
        private void RefreshData()
        {
            if (!_WeekView.IsViewSelected)
                return;
            List<AppointmentView> cachedViews = new List<AppointmentView>();
            foreach (Day day in _Days)
                cachedViews.AddRange(RemoveOutdatedViews(_WeekView.GetHourViewPanelForDate(day.DayDate), day.Appointments));
            foreach (Day day in _Days)
                UpdateDayView(day, cachedViews);
            // Only views that no day claimed remain, and they are unbound.
            ClearViews(cachedViews);

            // Add multi day appointments to multi day line
            Panel multiDayViewPanel = _WeekView.MultiDayViewPanel;
            if (multiDayViewPanel != null)
                UpdateMultiDayView(multiDayViewPanel);
        }

        /// <summary>
        /// Looks the panel up again by date, with the same rule as LoadData: a missing panel
        /// throws.
        /// </summary>
        private void UpdateDayView(Day day, List<AppointmentView> cachedViews)
        {
            HourViewPanel hourPanel = _WeekView.GetHourViewPanelForDate(day.DayDate);
            if (hourPanel == null)
                throw new NullReferenceException("WeekCalenderView.GetHourViewPanelForDate returns null for date that should be valid.");
            this.UpdateDayView(day, hourPanel, cachedViews);
        }

        /// <summary>
        /// Restyles the panel for the day first, then adds the visible single-day appointments.
        /// Multi-day and all-day appointments belong to the strip.
        /// </summary>
        private void UpdateDayView(Day day, HourViewPanel hourPanel, List<AppointmentView> cachedViews)
        {
            this.UpdateWorkDayDetails(hourPanel, day.DayDate.DayOfWeek);

            foreach (Appointment appointment in day.Appointments)
            {
                if (appointment.IsMultiDayOrAllDayEvent || !IsAppointmentVisible(appointment))
                    continue;
                AppointmentView view = GetAppointmentView(appointment, hourPanel, cachedViews);
                // A view that already has a parent is still in this panel, so it is not added
                // again.
                if (view.Parent == null)
                    hourPanel.Children.Add(view);
            }
        }

        /// <summary>
        /// Uses a linear search of the cache by appointment reference, and falls back to the base
        /// lookup when no cached view matches.
        /// </summary>
        protected virtual AppointmentView GetAppointmentView(Appointment appointment, Panel parentPanel, List<AppointmentView> cachedViews)
        {
            // Find pre-existing one
            foreach (AppointmentView view in cachedViews)
            {
                if (view.Appointment == appointment)
                {
                    // Removing inside the foreach is harmless because the method returns right
                    // away, before the enumerator moves again.
                    cachedViews.Remove(view);
                    return view;
                }
            }
            // Create new one
            return base.GetAppointmentView(appointment, parentPanel);
        }

        /// <summary>
        /// Work hours are chosen in this order: the shown owner's calendar day for the date, then
        /// the model's calendar day, then the owner's weekly day if the owner has any weekly days,
        /// then the model's weekly day. For example, if an owner has weekly days only for Mon to
        /// Fri and no calendar days apply, Saturday gets null and is styled as a non-work day even
        /// when the model lists Saturday.
        /// </summary>
        private void UpdateWorkDayDetails(HourViewPanel hourPanel, DayOfWeek dayOfWeek)
        {
            CalendarWorkDay calendarWorkDay = _Model.CalendarWorkDays[hourPanel.DisplayedDate];
            CalendarWorkDay ownerCalendarWorkDay = null;
            BaseWorkDay workDay = _Model.WorkDays[dayOfWeek];
            // The owner lookup needs both a non-empty key and an owner entry in the model.
            if (!String.IsNullOrEmpty(this.DisplayOwnerKey) && _Model.Owners[this.DisplayOwnerKey] != null)
            {
                Owner owner = _Model.Owners[this.DisplayOwnerKey];
                ownerCalendarWorkDay = owner.CalendarWorkDays[hourPanel.DisplayedDate];
                if (owner.WorkDays.Count > 0)
                    workDay = owner.WorkDays[dayOfWeek];
            }

            // Owner's calendar work day trumps model's calendar work day which trumps base work days
            if (ownerCalendarWorkDay != null)
                workDay = ownerCalendarWorkDay;
            else if (calendarWorkDay != null)
                workDay = calendarWorkDay;

            if (workDay == null)
            {
                // A resource reference is resolved dynamically, so a style swapped in the
                // resources later also applies. The work times keep their earlier values on a
                // non-work day.
                hourPanel.SetResourceReference(Control.StyleProperty, new ComponentResourceKey(typeof(HourViewPanel), "NonWorkDayWeekHourViewStyle"));
            }
            else
            {
                hourPanel.SetResourceReference(Control.StyleProperty, new ComponentResourceKey(typeof(HourViewPanel), "WorkDayWeekHourViewStyle"));
                // Only hour and minute are carried over, so 08:30:45 becomes 8, 30.
                hourPanel.WorkTimeStart = new WorkHour(workDay.WorkStartTime.Hour, workDay.WorkStartTime.Minute);
                hourPanel.WorkTimeEnd = new WorkHour(workDay.WorkEndTime.Hour, workDay.WorkEndTime.Minute);
            }
        }

        /// <summary>
        /// A view is pulled out if its appointment is missing from the list or is not visible. It
        /// is also pulled out if it is multi-day or all-day, unless alwaysRemoveMultiDayEvents is
        /// false. The removed views are returned as a reuse cache; views of other element types
        /// stay in place.
        /// </summary>
        private List<AppointmentView> RemoveOutdatedViews(Panel viewPanel, IList<Appointment> appointments, bool alwaysRemoveMultiDayEvents = true)
        {
            List<AppointmentView> cachedViews = new List<AppointmentView>(viewPanel.Children.Count);
            AppointmentView appointmentView;
            foreach (UIElement element in viewPanel.Children)
            {
                appointmentView = element as AppointmentView;
                if (appointmentView == null)
                    continue;
                // Contains is a linear scan of the list for each view.
                if (!appointments.Contains(appointmentView.Appointment) || ((appointmentView.Appointment.IsMultiDayOrAllDayEvent && alwaysRemoveMultiDayEvents) || !IsAppointmentVisible(appointmentView.Appointment)))
                    cachedViews.Add(appointmentView);
            }
            // Removal happens in a second pass so the Children enumeration above is not disturbed.
            foreach (AppointmentView view in cachedViews)
                viewPanel.Children.Remove(view);
            return cachedViews;
        }

        /// <summary>
        /// Tolerates a null list. Each view loses its bindings and appointment, and a selected view
        /// is deselected through the week view.
        /// </summary>
        private void ClearViews(IList<AppointmentView> views)
        {
            if (views == null)
                return;
            foreach (AppointmentView view in views)
            {
                // Clear bindings
                BindingOperations.ClearAllBindings(view);
                // Nulling the appointment means GetAppointmentView can no longer match this view
                // to any appointment.
                view.Appointment = null;

                // Remove if selected
                if (view.IsSelected)
                    _WeekView.Deselect(view);
            }
        }

        /// <summary>
        /// A static full clear used on Disconnect. It unbinds and removes every appointment view,
        /// and leaves custom items for RemoveCustomItemsFromView.
        /// </summary>
        private static void ClearHourViewPanel(HourViewPanel hourPanel)
        {
            if (hourPanel.Children.Count == 0)
                return;

            List<AppointmentView> cachedViews = new List<AppointmentView>(hourPanel.Children.Count);
            AppointmentView appointmentView;
            foreach (UIElement element in hourPanel.Children)
            {
                appointmentView = element as AppointmentView;
                if (appointmentView == null)
                    continue;

                // Clear bindings
                BindingOperations.ClearAllBindings(appointmentView);
                appointmentView.Appointment = null;

                cachedViews.Add(appointmentView);
            }
            // Deselects by setting IsSelected directly, since a static method has no week view to
            // call Deselect on.
            foreach (AppointmentView view in cachedViews)
            {
                if (view.IsSelected)
                    view.IsSelected = false;
                hourPanel.Children.Remove(view);
            }
        }
        #endregion

        /// <summary>
        /// Finds the appointment's view through the parent view, or in this view's own panels when
        /// the week view is shown on its own.
        /// </summary>
        private AppointmentView FindAppointmentView(Appointment appointment)
        {
            if (_WeekView.ParentView != null)
                return _WeekView.ParentView.GetAppointmentView(appointment);
            return _WeekView.GetAppointmentView(appointment);
        }

        /// <summary>
        /// Both references are required; a missing one is reported as a NullReferenceException with
        /// a message.
        /// </summary>
        private void VerifyModel()
        {
            if (_Model == null)
                throw new NullReferenceException("CalendarModel must be set on connector.");
            if (_WeekView == null)
                throw new NullReferenceException("WeekCalendarView must be set on connector.");
        }

        /// <summary>
        /// The panels are cleared while _HourViewPanels is still filled. RemoveCustomItemsFromView
        /// also walks that list, so it must run before the list is cleared. After that the handlers
        /// are detached.
        /// </summary>
        public override void Disconnect()
        {
            VerifyModel();
            if (!_IsConnected)
                return;

            foreach (HourViewPanel hourPanel in _HourViewPanels)
                ClearHourViewPanel(hourPanel);
            _Days.Clear();
            RemoveCustomItemsFromView();
            _HourViewPanels.Clear();

            _Model.PropertyChanged -= new PropertyChangedEventHandler(this.ModelPropertyChanged);
            _Model.SubPropertyChanged -= new SubPropertyChangedEventHandler(this.ModelSubPropertyChanged);

            _IsConnected = false;
        }

        /// <summary>
        /// Changing the owner can change which appointments and work days apply, so a connected
        /// connector rebuilds. RefreshData still does nothing while the view is not selected.
        /// </summary>
        protected override void OnDisplayOwnerChanged(string oldOwner, string newOwner)
        {
            // Refresh the data
            if (_IsConnected)
                RefreshData();
        }

        #endregion
    }
}
