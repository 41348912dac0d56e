// Stand-in for the vendor's appointment visual (absent from this commit), written from the calls in
// DevComponents.WpfSchedule: the element the connectors place in the day, week, month and timeline
// panels. Its times are bound to the appointment; selecting it raises Selector.Selected/Unselected
// and shows the AppointmentSelectionAdorner, which moves and resizes it; its tool tip is an
// AppointmentCallout.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public class AppointmentView : Control
    {
        private const FrameworkPropertyMetadataOptions LayoutOptions = FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange;

        public static readonly DependencyProperty AppointmentProperty =
            DependencyProperty.Register("Appointment", typeof(Appointment), typeof(AppointmentView), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SubjectProperty =
            DependencyProperty.Register("Subject", typeof(string), typeof(AppointmentView), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.Register("StartTime", typeof(DateTime?), typeof(AppointmentView), new FrameworkPropertyMetadata(null, LayoutOptions));
        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime", typeof(DateTime?), typeof(AppointmentView), new FrameworkPropertyMetadata(null, LayoutOptions));
        public static readonly DependencyProperty StartTimeInViewProperty =
            DependencyProperty.Register("StartTimeInView", typeof(bool), typeof(AppointmentView), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty EndTimeInViewProperty =
            DependencyProperty.Register("EndTimeInView", typeof(bool), typeof(AppointmentView), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty IsSelectedProperty =
            Selector.IsSelectedProperty.AddOwner(typeof(AppointmentView), new FrameworkPropertyMetadata(false, OnIsSelectedChanged));
        public static readonly DependencyProperty LockedProperty =
            DependencyProperty.Register("Locked", typeof(bool), typeof(AppointmentView), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty CornerRadiusProperty =
            Border.CornerRadiusProperty.AddOwner(typeof(AppointmentView), new FrameworkPropertyMetadata(new CornerRadius(3)));
        public static readonly DependencyProperty TimeSlotDurationProperty =
            CalendarView.TimeSlotDurationProperty.AddOwner(typeof(AppointmentView), new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly RoutedEvent AppointmentChangingEvent =
            EventManager.RegisterRoutedEvent("AppointmentChanging", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AppointmentView));
        public static readonly RoutedEvent AppointmentChangedEvent =
            EventManager.RegisterRoutedEvent("AppointmentChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AppointmentView));
        public static readonly RoutedEvent BeforeAppointmentDragEvent =
            EventManager.RegisterRoutedEvent("BeforeAppointmentDrag", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AppointmentView));

        private AppointmentSelectionAdorner _Adorner;

        static AppointmentView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AppointmentView), new FrameworkPropertyMetadata(typeof(AppointmentView)));
            FocusableProperty.OverrideMetadata(typeof(AppointmentView), new FrameworkPropertyMetadata(true));
        }

        public AppointmentView()
        {
            ToolTip = new AppointmentCallout();
        }

        public Appointment Appointment
        {
            get { return (Appointment)GetValue(AppointmentProperty); }
            set { SetValue(AppointmentProperty, value); }
        }

        public string Subject
        {
            get { return (string)GetValue(SubjectProperty); }
            set { SetValue(SubjectProperty, value); }
        }

        public DateTime? StartTime
        {
            get { return (DateTime?)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }

        public DateTime? EndTime
        {
            get { return (DateTime?)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        /// <summary>False when the appointment starts before the part of the view that shows it.</summary>
        public bool StartTimeInView
        {
            get { return (bool)GetValue(StartTimeInViewProperty); }
            set { SetValue(StartTimeInViewProperty, value); }
        }

        /// <summary>False when the appointment ends after the part of the view that shows it.</summary>
        public bool EndTimeInView
        {
            get { return (bool)GetValue(EndTimeInViewProperty); }
            set { SetValue(EndTimeInViewProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>A locked appointment cannot be moved or resized.</summary>
        public bool Locked
        {
            get { return (bool)GetValue(LockedProperty); }
            set { SetValue(LockedProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public int TimeSlotDuration
        {
            get { return (int)GetValue(TimeSlotDurationProperty); }
            set { SetValue(TimeSlotDurationProperty, value); }
        }

        /// <summary>Set while the selection adorner moves the appointment.</summary>
        public bool IsMoving { get; internal set; }

        /// <summary>True when the times span a day or more or cross midnight.</summary>
        public bool IsAllDayEvent
        {
            get
            {
                if (StartTime == null || EndTime == null || EndTime <= StartTime)
                    return false;
                return EndTime.Value.Subtract(StartTime.Value).TotalDays >= 1 || !DateTimeHelper.IsSameDay(StartTime.Value, EndTime.Value.AddTicks(-1));
            }
        }

        public bool IsAllDayOrMultiDayEvent
        {
            get { return IsAllDayEvent; }
        }

        public AppointmentSelectionAdorner AppointmentSelectionAdorner
        {
            get { return _Adorner; }
        }

        private static void OnIsSelectedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AppointmentView view = (AppointmentView)o;
            view.RefreshSelectionAdorner();
            view.RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? Selector.SelectedEvent : Selector.UnselectedEvent, view));
        }

        /// <summary>Shows the selection adorner over the view while it is selected, removes it otherwise.</summary>
        public void RefreshSelectionAdorner()
        {
            if (_Adorner != null)
            {
                AdornerLayer oldLayer = VisualTreeHelper.GetParent(_Adorner) as AdornerLayer;
                if (oldLayer != null)
                    oldLayer.Remove(_Adorner);
                _Adorner = null;
            }
            AdornerLayer layer = IsSelected ? AdornerLayer.GetAdornerLayer(this) : null;
            if (layer != null)
            {
                _Adorner = new AppointmentSelectionAdorner(this);
                layer.Add(_Adorner);
            }
        }

        /// <summary>Starts moving the appointment with the mouse, as a press on its adorner does.</summary>
        public void StartAppointmentDrag()
        {
            if (_Adorner != null)
                _Adorner.HandleMouseLeftButtonDown(true);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Focus();
            IsSelected = true;
            StartAppointmentDrag();
            e.Handled = true;
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>In a day or week hour panel the view is as tall as its duration, and at least one time slot.</summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);
            if (Parent is HourViewPanel && StartTime != null && EndTime != null)
            {
                double slots = EndTime.Value.Subtract(StartTime.Value).TotalMinutes / TimeSlotDuration;
                size.Height = Math.Max(1, slots) * ScheduleSettings.TimeSlotSliceHeight;
            }
            return size;
        }

        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            AppointmentCallout callout = ToolTip as AppointmentCallout;
            Appointment appointment = Appointment;
            if (callout != null && appointment != null)
            {
                callout.Subject = appointment.Subject;
                callout.Description = appointment.Description;
                callout.StartEndTime = appointment.StartTime.ToShortTimeString() + " - " + appointment.EndTime.ToShortTimeString();
                callout.AppointmentBounds = new Rect(PointToScreen(new Point()), RenderSize);
            }
            base.OnToolTipOpening(e);
        }

        public void InvokeAppointmentChanging(AppointmentChangingRoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        public void InvokeAppointmentChanged(AppointmentChangedRoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        public void InvokeAppointmentChanged(eAppointmentChangeType changeType)
        {
            RaiseEvent(new AppointmentChangedRoutedEventArgs(AppointmentChangedEvent, changeType));
        }

        public void InvokeBeforeAppointmentDrag(CancelableRoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        public override string ToString()
        {
            return Appointment != null ? Appointment.Subject : base.ToString();
        }
    }
}
