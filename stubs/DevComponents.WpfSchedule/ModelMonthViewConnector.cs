// Stand-in for the vendor's connector between the model and a MonthCalendarView (absent from this
// commit), written from MonthCalendarView's calls in DevComponents.WpfSchedule and after the
// pattern of its ModelWeekViewConnector: each week part of the month view gets one AppointmentView
// per visible appointment of its week, and custom items go to the week they start in.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    internal class ModelMonthViewConnector : ModelViewConnector
    {
        private readonly CalendarModel _Model;
        private readonly MonthCalendarView _MonthView;
        private bool _IsConnected;

        public ModelMonthViewConnector(CalendarModel model, MonthCalendarView monthView)
        {
            _Model = model;
            _MonthView = monthView;
        }

        public override bool IsConnected
        {
            get { return _IsConnected; }
        }

        public override void Connect()
        {
            if (_IsConnected)
                Disconnect();
            _Model.PropertyChanged += ModelPropertyChanged;
            _Model.SubPropertyChanged += ModelSubPropertyChanged;
            LoadData();
            _IsConnected = true;
        }

        public override void Disconnect()
        {
            if (!_IsConnected)
                return;
            foreach (MonthWeekPart part in _MonthView.WeekParts)
            {
                foreach (AppointmentView view in GetAppointmentViews(part))
                    RemoveView(part, view);
            }
            RemoveCustomItemsFromView();
            _Model.PropertyChanged -= ModelPropertyChanged;
            _Model.SubPropertyChanged -= ModelSubPropertyChanged;
            _IsConnected = false;
        }

        private void LoadData()
        {
            foreach (MonthWeekPart part in _MonthView.WeekParts)
            {
                List<Appointment> appointments = new List<Appointment>();
                DateTime start = part.FirstDayOfWeek.Date;
                for (DateTime date = start; date < start.AddDays(7); date = date.AddDays(1))
                {
                    foreach (Appointment appointment in _Model.GetDay(date).Appointments)
                        if (IsAppointmentVisible(appointment) && !appointments.Contains(appointment))
                            appointments.Add(appointment);
                }
                // Views of appointments still in the week are kept; the others are let go.
                List<AppointmentView> views = GetAppointmentViews(part);
                foreach (AppointmentView view in views)
                {
                    if (appointments.Contains(view.Appointment))
                        appointments.Remove(view.Appointment);
                    else
                        RemoveView(part, view);
                }
                foreach (Appointment appointment in appointments)
                    part.Children.Add(CreateAppointmentView(appointment));
            }
            UpdateCustomItems();
        }

        private static List<AppointmentView> GetAppointmentViews(Panel panel)
        {
            List<AppointmentView> views = new List<AppointmentView>();
            foreach (UIElement element in panel.Children)
                if (element is AppointmentView)
                    views.Add((AppointmentView)element);
            return views;
        }

        private void RemoveView(MonthWeekPart part, AppointmentView view)
        {
            if (view.IsSelected)
                _MonthView.Deselect(view);
            part.Children.Remove(view);
            ClearViewBindings(view);
            view.Appointment = null;
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CalendarModel.AppointmentsPropertyName && _MonthView.IsViewSelected)
                LoadData();
        }

        private void ModelSubPropertyChanged(object sender, SubPropertyChangedEventArgs e)
        {
            Owner owner = e.Source as Owner;
            if (owner != null && owner.Key == _MonthView.DisplayedOwnerKey && e.PropertyChangedArgs.PropertyName == Owner.DisplayNamePropertyName)
                _MonthView.OwnerName = String.IsNullOrEmpty(owner.DisplayName) ? owner.Key : owner.DisplayName;
            else if (e.Source is Appointment && _MonthView.IsViewSelected &&
                (e.PropertyChangedArgs.PropertyName == Appointment.OwnerKeyPropertyName || e.PropertyChangedArgs.PropertyName == Appointment.VisiblePropertyName))
                LoadData();
        }

        protected override void OnDisplayOwnerChanged(string oldOwner, string newOwner)
        {
            if (_IsConnected)
                LoadData();
        }

        #region Custom items
        public override void RemoveCustomItemsFromView()
        {
            foreach (MonthWeekPart part in _MonthView.WeekParts)
            {
                List<UIElement> items = new List<UIElement>();
                foreach (UIElement element in part.Children)
                    if (!(element is AppointmentView))
                        items.Add(element);
                foreach (UIElement element in items)
                {
                    if (Selector.GetIsSelected(element))
                        Selector.SetIsSelected(element, false);
                    part.Children.Remove(element);
                    CalendarView.SetParentView(element, eCalendarView.None);
                }
            }
        }

        public override void UpdateCustomItems()
        {
            RemoveCustomItemsFromView();
            ItemsControl itemsControl = GetCustomItemsControl();
            for (int i = 0; i < itemsControl.Items.Count; i++)
            {
                UIElement element = itemsControl.Items[i] as UIElement ?? itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as UIElement;
                if (element != null)
                    UpdateCustomItem(element);
            }
        }

        public override void UpdateCustomItem(UIElement element)
        {
            Panel parent = VisualTreeHelper.GetParent(element) as Panel;
            if (parent != null)
                parent.Children.Remove(element);
            else if (VisualTreeHelper.GetParent(element) != null)
                return;
            CalendarView.SetParentView(element, eCalendarView.None);
            foreach (MonthWeekPart part in _MonthView.WeekParts)
            {
                DateTime start = part.FirstDayOfWeek.Date;
                if (IsElementInView(element, start, start.AddDays(7)))
                {
                    part.Children.Add(element);
                    CalendarView.SetParentView(element, eCalendarView.Month);
                    return;
                }
            }
        }

        public override eCalendarView GetView()
        {
            return eCalendarView.Month;
        }

        protected override ItemsControl GetCustomItemsControl()
        {
            return _MonthView.ParentView ?? (ItemsControl)_MonthView;
        }
        #endregion
    }
}
