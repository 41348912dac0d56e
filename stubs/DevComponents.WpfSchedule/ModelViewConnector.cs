// Stand-in for the vendor's base of the model-to-view connectors (absent from this commit), written
// from its subclasses in DevComponents.WpfSchedule (ModelWeekViewConnector, TimelineViewConnector):
// it filters the model's appointments by the displayed owner and creates the bound
// AppointmentViews.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public abstract class ModelViewConnector
    {
        private string _DisplayOwnerKey;

        public abstract void Connect();
        public abstract void Disconnect();
        public abstract bool IsConnected { get; }
        public abstract void RemoveCustomItemsFromView();
        public abstract void UpdateCustomItems();
        public abstract void UpdateCustomItem(UIElement element);
        public abstract eCalendarView GetView();
        protected abstract ItemsControl GetCustomItemsControl();

        /// <summary>The owner whose appointments are shown; null or empty shows every owner.</summary>
        public string DisplayOwnerKey
        {
            get { return _DisplayOwnerKey; }
            set
            {
                if (_DisplayOwnerKey == value)
                    return;
                string oldValue = _DisplayOwnerKey;
                _DisplayOwnerKey = value;
                OnDisplayOwnerChanged(oldValue, value);
            }
        }

        protected virtual void OnDisplayOwnerChanged(string oldOwner, string newOwner)
        {
        }

        /// <summary>Places the custom items of the items control again after they changed.</summary>
        public void OnCustomItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsConnected)
                UpdateCustomItems();
        }

        protected bool IsAppointmentVisible(Appointment appointment)
        {
            return appointment != null && appointment.Visible &&
                (String.IsNullOrEmpty(_DisplayOwnerKey) || appointment.OwnerKey == _DisplayOwnerKey);
        }

        /// <summary>
        /// Whether a custom item's CalendarView.StartTime..EndTime overlaps start..end and the item
        /// belongs to the displayed owner.
        /// </summary>
        protected bool IsElementInView(UIElement element, DateTime start, DateTime end)
        {
            DateTime? itemStart = CalendarView.GetStartTime(element), itemEnd = CalendarView.GetEndTime(element);
            if (itemStart == null || itemEnd == null)
                return false;
            if (!String.IsNullOrEmpty(_DisplayOwnerKey) && CalendarView.GetOwnerKey(element) != _DisplayOwnerKey)
                return false;
            return DateHelper.TimePeriodsOverlap(start, end, itemStart.Value, itemEnd.Value);
        }

        protected virtual AppointmentView GetAppointmentView(Appointment appointment, Panel parentPanel)
        {
            return CreateAppointmentView(appointment);
        }

        /// <summary>Creates a view whose times and subject are bound to the appointment.</summary>
        protected AppointmentView CreateAppointmentView(Appointment appointment)
        {
            AppointmentView view = new AppointmentView();
            view.Appointment = appointment;
            CalendarView.SetParentView(view, GetView());
            Bind(view, AppointmentView.StartTimeProperty, "StartTime", appointment, BindingMode.TwoWay);
            Bind(view, AppointmentView.EndTimeProperty, "EndTime", appointment, BindingMode.TwoWay);
            Bind(view, AppointmentView.SubjectProperty, "Subject", appointment, BindingMode.OneWay);
            return view;
        }

        protected void ClearViewBindings(AppointmentView view)
        {
            BindingOperations.ClearAllBindings(view);
        }

        private static void Bind(DependencyObject target, DependencyProperty property, string path, object source, BindingMode mode)
        {
            BindingOperations.SetBinding(target, property, new Binding(path) { Source = source, Mode = mode });
        }
    }
}
