// Part of the stand-in for the vendor's schedule views (absent from this commit): the members that
// the day/week view (WeekCalendarView) and the timeline view (TimelineCalendarView) share, written
// from CalendarView's calls in DevComponents.WpfSchedule and after the pattern of its
// MonthCalendarView. While the view is selected and has a model, a connector fills its panels from
// the model.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public abstract class ConnectedCalendarView : CalendarViewSelection
    {
        private ModelViewConnector _Connector;

        public static readonly DependencyProperty CalendarModelProperty =
            DependencyProperty.Register("CalendarModel", typeof(CalendarModel), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null, (o, e) => ((ConnectedCalendarView)o).UpdateView()));
        public static readonly DependencyProperty DateSelectionStartProperty =
            DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null, OnDateSelectionChanged));
        public static readonly DependencyProperty DateSelectionEndProperty =
            DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null, OnDateSelectionChanged));
        public static readonly DependencyProperty CalendarContextMenuProperty =
            DependencyProperty.Register("CalendarContextMenu", typeof(ContextMenu), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty DisplayedOwnerKeyProperty =
            DependencyProperty.Register("DisplayedOwnerKey", typeof(string), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null, OnDisplayedOwnerKeyChanged));
        public static readonly DependencyProperty OwnerNameProperty =
            DependencyProperty.Register("OwnerName", typeof(object), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty OwnerHeaderVisibilityProperty =
            DependencyProperty.Register("OwnerHeaderVisibility", typeof(Visibility), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty CalendarColorProperty =
            DependencyProperty.Register("CalendarColor", typeof(eCalendarColor), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(eCalendarColor.Automatic, OnCalendarColorChanged));
        private static readonly DependencyPropertyKey IsViewSelectedPropertyKey =
            DependencyProperty.RegisterReadOnly("IsViewSelected", typeof(bool), typeof(ConnectedCalendarView), new FrameworkPropertyMetadata(true, (o, e) => ((ConnectedCalendarView)o).UpdateView()));
        public static readonly DependencyProperty IsViewSelectedProperty = IsViewSelectedPropertyKey.DependencyProperty;

        public CalendarModel CalendarModel
        {
            get { return (CalendarModel)GetValue(CalendarModelProperty); }
            set { SetValue(CalendarModelProperty, value); }
        }

        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        public ContextMenu CalendarContextMenu
        {
            get { return (ContextMenu)GetValue(CalendarContextMenuProperty); }
            set { SetValue(CalendarContextMenuProperty, value); }
        }

        /// <summary>The owner whose appointments the view shows in multi-calendar mode.</summary>
        public string DisplayedOwnerKey
        {
            get { return (string)GetValue(DisplayedOwnerKeyProperty); }
            set { SetValue(DisplayedOwnerKeyProperty, value); }
        }

        public object OwnerName
        {
            get { return GetValue(OwnerNameProperty); }
            set { SetValue(OwnerNameProperty, value); }
        }

        public Visibility OwnerHeaderVisibility
        {
            get { return (Visibility)GetValue(OwnerHeaderVisibilityProperty); }
            set { SetValue(OwnerHeaderVisibilityProperty, value); }
        }

        public eCalendarColor CalendarColor
        {
            get { return (eCalendarColor)GetValue(CalendarColorProperty); }
            set { SetValue(CalendarColorProperty, value); }
        }

        public bool IsViewSelected
        {
            get { return (bool)GetValue(IsViewSelectedProperty); }
            internal set { SetValue(IsViewSelectedPropertyKey, value); }
        }

        /// <summary>The CalendarView that hosts this view, or null.</summary>
        public CalendarView ParentView { get; internal set; }

        internal void OnViewSelected()
        {
            IsViewSelected = true;
        }

        internal void OnViewDeselected()
        {
            IsViewSelected = false;
        }

        private static void OnDisplayedOwnerKeyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ConnectedCalendarView view = (ConnectedCalendarView)o;
            if (view._Connector != null)
                view._Connector.DisplayOwnerKey = (string)e.NewValue;
        }

        private static void OnCalendarColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ConnectedCalendarView view = (ConnectedCalendarView)o;
            eCalendarColor oldValue = (eCalendarColor)e.OldValue, newValue = (eCalendarColor)e.NewValue;
            if (oldValue != eCalendarColor.Automatic && oldValue != eCalendarColor.Blue)
                view.Resources.MergedDictionaries.Clear();
            if (newValue != eCalendarColor.Automatic && newValue != eCalendarColor.Blue)
                view.Resources.MergedDictionaries.Add(CalendarView.GetCalendarColorResource(newValue));
        }

        private static void OnDateSelectionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
                ((ConnectedCalendarView)o).OnDateSelectionChanged();
        }

        /// <summary>Selects the time from the anchor to the time, each end widened to its whole slot.</summary>
        protected void SelectTimeRange(DateTime anchor, DateTime time, int slotMinutes)
        {
            DateTime start = anchor < time ? anchor : time, end = anchor < time ? time : anchor;
            DateSelectionStart = start;
            DateSelectionEnd = end.AddMinutes(slotMinutes);
        }

        /// <summary>The connector that fills the view, or null when the view cannot show the model yet.</summary>
        protected abstract ModelViewConnector CreateConnector();

        /// <summary>The panels that hold the view's appointment views.</summary>
        protected abstract IEnumerable<Panel> GetAppointmentPanels();

        /// <summary>Disconnects the old connector and connects a new one while the view is selected.</summary>
        protected void UpdateView()
        {
            if (_Connector != null)
            {
                _Connector.Disconnect();
                _Connector = null;
            }
            if (!IsViewSelected || CalendarModel == null)
                return;
            _Connector = CreateConnector();
            if (_Connector == null)
                return;
            _Connector.DisplayOwnerKey = DisplayedOwnerKey;
            _Connector.Connect();
        }

        public AppointmentView GetAppointmentView(Appointment appointment)
        {
            foreach (Panel panel in GetAppointmentPanels())
            {
                foreach (UIElement element in panel.Children)
                {
                    AppointmentView view = element as AppointmentView;
                    if (view != null && ReferenceEquals(view.Appointment, appointment))
                        return view;
                }
            }
            return null;
        }

        internal void UpdateCustomItem(UIElement element)
        {
            if (_Connector != null && _Connector.IsConnected)
                _Connector.UpdateCustomItem(element);
        }

        internal void OnCustomItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_Connector != null && _Connector.IsConnected)
                _Connector.OnCustomItemsChanged(e);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            OnCustomItemsChanged(e);
            base.OnItemsChanged(e);
        }

        protected override void OnHandleItemTimeChanged(RoutedEventArgs e)
        {
            UIElement element = e.Source as UIElement;
            if (!e.Handled && HasItems && element != null && _Connector != null && _Connector.IsConnected)
            {
                _Connector.UpdateCustomItem(element);
                e.Handled = true;
            }
            base.OnHandleItemTimeChanged(e);
        }
    }
}
