// Stand-in for the vendor's base of the calendar views (absent from this commit), written from its
// subclasses and CalendarView in DevComponents.WpfSchedule: it keeps the list of selected
// AppointmentViews (one at a time unless MultiSelectionEnabled) and the owner selection of a
// multi-calendar column.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DevComponents.WpfSchedule
{
    public class CalendarViewSelection : ItemsControl
    {
        private readonly List<AppointmentView> _Selected = new List<AppointmentView>();

        public static readonly RoutedEvent IsOwnerSelectedChangedEvent =
            EventManager.RegisterRoutedEvent("IsOwnerSelectedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CalendarViewSelection));

        public static readonly DependencyProperty IsOwnerSelectedProperty =
            DependencyProperty.Register("IsOwnerSelected", typeof(bool), typeof(CalendarViewSelection),
                new FrameworkPropertyMetadata(false, (o, e) => ((CalendarViewSelection)o).OnIsOwnerSelectedChanged()));

        static CalendarViewSelection()
        {
            EventManager.RegisterClassHandler(typeof(CalendarViewSelection), Selector.SelectedEvent, new RoutedEventHandler((s, e) => ((CalendarViewSelection)s).HandleSelection(e, true)));
            EventManager.RegisterClassHandler(typeof(CalendarViewSelection), Selector.UnselectedEvent, new RoutedEventHandler((s, e) => ((CalendarViewSelection)s).HandleSelection(e, false)));
            EventManager.RegisterClassHandler(typeof(CalendarViewSelection), CalendarView.ItemTimeChangedEvent, new RoutedEventHandler((s, e) => ((CalendarViewSelection)s).OnHandleItemTimeChanged(e)));
        }

        /// <summary>Runs the static registrations of this class.</summary>
        public static void StaticInit()
        {
        }

        /// <summary>Whether this view's owner is the selected one in multi-calendar mode.</summary>
        public bool IsOwnerSelected
        {
            get { return (bool)GetValue(IsOwnerSelectedProperty); }
            set { SetValue(IsOwnerSelectedProperty, value); }
        }

        protected virtual void OnIsOwnerSelectedChanged()
        {
            RaiseEvent(new RoutedEventArgs(IsOwnerSelectedChangedEvent, this));
        }

        /// <summary>When set, selecting an appointment keeps the others selected.</summary>
        protected bool MultiSelectionEnabled { get; set; }

        public ReadOnlyCollection<AppointmentView> SelectedAppointments
        {
            get { return new ReadOnlyCollection<AppointmentView>(_Selected.ToArray()); }
        }

        internal void Deselect(AppointmentView view)
        {
            view.IsSelected = false;
            _Selected.Remove(view);
        }

        private void HandleSelection(RoutedEventArgs e, bool isSelected)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            if (element != null)
                OnSelectionChanged(element, isSelected);
        }

        protected virtual void OnSelectionChanged(FrameworkElement selectedElement, bool isSelected)
        {
            AppointmentView view = selectedElement as AppointmentView;
            if (view == null)
                return;
            if (!isSelected)
            {
                _Selected.Remove(view);
                return;
            }
            if (!MultiSelectionEnabled)
            {
                foreach (AppointmentView other in _Selected.ToArray())
                    if (!ReferenceEquals(other, view))
                        Deselect(other);
            }
            if (!_Selected.Contains(view))
                _Selected.Add(view);
        }

        /// <summary>A date range selection replaces the appointment selection.</summary>
        protected virtual void OnDateSelectionChanged()
        {
            foreach (AppointmentView view in _Selected.ToArray())
                Deselect(view);
        }

        protected virtual void OnHandleItemTimeChanged(RoutedEventArgs e)
        {
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            IsOwnerSelected = true;
            base.OnPreviewMouseDown(e);
        }
    }
}
