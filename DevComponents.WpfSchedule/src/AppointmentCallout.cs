using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents the callout displayed under appointments on the Schedule component.
    /// </summary>
    [DesignTimeVisible(false)]
    public class AppointmentCallout : ToolTip
    {
        /// <summary>
        /// Overriding the default style key makes the control pick up its own themed style instead
        /// of the plain ToolTip template.
        /// </summary>
        static AppointmentCallout()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(AppointmentCallout), new FrameworkPropertyMetadata(typeof(AppointmentCallout)));
        }

        /// <summary>
        /// Identifies the <see cref="Subject"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SubjectProperty =
            DependencyProperty.Register("Subject", typeof(string), typeof(AppointmentCallout),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the subject of the appointment that this callout represents.
        /// </summary>
        public string Subject
        {
            get
            {
                return (string)GetValue(SubjectProperty);
            }

            set
            {
                SetValue(SubjectProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="Description"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(AppointmentCallout),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the description of the appointment that this callout represents.
        /// </summary>
        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }

            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="StartEndTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartEndTimeProperty =
            DependencyProperty.Register("StartEndTime", typeof(string), typeof(AppointmentCallout),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the start and end time of the appointment.
        /// </summary>
        public string StartEndTime
        {
            get
            {
                return (string)GetValue(StartEndTimeProperty);
            }

            set
            {
                SetValue(StartEndTimeProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="CategoryColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CategoryColorProperty =
            DependencyProperty.Register("CategoryColor", typeof(string), typeof(AppointmentCallout),
            new FrameworkPropertyMetadata(string.Empty, OnCategoryColorChanged));

        /// <summary>
        /// This static callback forwards to the virtual instance method, so derived callouts can
        /// override what happens when the category changes.
        /// </summary>
        private static void OnCategoryColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AppointmentCallout appointmentCallout = o as AppointmentCallout;

            if (appointmentCallout != null)
            {
                appointmentCallout.OnCategoryColorChanged((string)e.OldValue, (string)e.NewValue);
            }
        }
        /// <summary>
        /// Called when value of CategoryColor property is changed.
        /// </summary>
        /// <param name="oldValue">Old property value.</param>
        /// <param name="newValue">New property value.</param>
        protected virtual void OnCategoryColorChanged(string oldValue, string newValue)
        {
            // A null or empty category falls back to the "Default" keys, so both brushes always
            // resolve to some resource.
            string color = "Default";
            if (!string.IsNullOrEmpty(newValue))
                color = newValue;
            // SetResourceReference keeps the brushes live. They follow theme or dictionary changes
            // of these component resource keys without the category being set again. The key is
            // built as ScheduleColors.Appointment + color + "Background".
            this.SetResourceReference(AppointmentBackgroundProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.Appointment + color + "Background"));
            // The border key is built the same way as the background key. A category name needs
            // both its Background and Border resources to be defined.
            this.SetResourceReference(AppointmentBorderBrushProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.Appointment + color + "Border"));
        }

        /// <summary>
        /// Gets/sets the appointment category color name.
        /// </summary>
        public string CategoryColor
        {
            get
            {
                return (string)GetValue(CategoryColorProperty);
            }

            set
            {
                SetValue(CategoryColorProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="AppointmentBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentBorderBrushProperty =
            DependencyProperty.Register("AppointmentBorderBrush", typeof(Brush), typeof(AppointmentCallout),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the border brush for representing appointment.
        /// </summary>
        public Brush AppointmentBorderBrush
        {
            get
            {
                return (Brush)GetValue(AppointmentBorderBrushProperty);
            }

            set
            {
                SetValue(AppointmentBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="AppointmentBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentBackgroundProperty =
            DependencyProperty.Register("AppointmentBackground", typeof(Brush), typeof(AppointmentCallout),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the background of the representing appointment.
        /// </summary>
        public Brush AppointmentBackground
        {
            get
            {
                return (Brush)GetValue(AppointmentBackgroundProperty);
            }

            set
            {
                SetValue(AppointmentBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="CalloutPlacement"/> dependency property.
        /// </summary>

        public static readonly DependencyProperty CalloutPlacementProperty =
            DependencyProperty.Register("CalloutPlacement", typeof(Dock), typeof(AppointmentCallout),
            new UIPropertyMetadata(Dock.Right));

        /// <summary>
        /// Gets/sets the value indicating whether callout is placed at left or right of the appointment.
        /// </summary>
        public Dock CalloutPlacement
        {
            get
            {
                return (Dock)GetValue(CalloutPlacementProperty);
            }
            set
            {
                SetValue(CalloutPlacementProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="AppointmentBounds"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentBoundsProperty =
            DependencyProperty.Register("AppointmentBounds", typeof(Rect), typeof(AppointmentCallout),
                                        new UIPropertyMetadata(default(Rect), OnAppointmentBoundsChanged));

        /// <summary>
        /// Bounds are expected in screen coordinates, because they are compared directly against
        /// the screen bounds in UpdateOffset.
        /// </summary>
        private static void OnAppointmentBoundsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AppointmentCallout appointmentCallout = o as AppointmentCallout;

            if (appointmentCallout != null)
            {
                appointmentCallout.OnAppointmentBoundsChanged((Rect)e.OldValue, (Rect)e.NewValue);
            }
        }

        /// <summary>
        /// Called when AppointmentBounds property value is changed.
        /// </summary>
        /// <param name="oldValue">Old property value.</param>
        /// <param name="newValue">New property value.</param>
        protected virtual void OnAppointmentBoundsChanged(Rect oldValue, Rect newValue)
        {
            // Moving or resizing the appointment changes both the centring offset and the edge
            // test, so the offset is recomputed.
            UpdateOffset();
        }

        /// <summary>
        /// Gets/sets the bounds of the related appointment.
        /// </summary>
        public Rect AppointmentBounds
        {
            get
            {
                return (Rect)GetValue(AppointmentBoundsProperty);
            }

            set
            {
                SetValue(AppointmentBoundsProperty, value);
            }
        }

        /// <summary>
        /// Called when size of callout is changed.
        /// </summary>
        /// <param name="sizeInfo">Size changed information.</param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // In WPF, when size of ToolTip/Callout changes, ToolTip.VerticalChange is effected after the new size has been
            // rendered. This can happen after the ToolTip removed from the visual tree.
            // This cause the ToolTip being rendered with a wrong vertical offset.
            UpdateOffset();

            // The offset is updated before the base call runs, so the new size is used in the same
            // layout pass.
            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// This recomputes ToolTip.VerticalOffset from the callout height and the appointment
        /// bounds. It runs on every size or bounds change, so it must stay cheap and must not
        /// depend on call order.
        /// </summary>
        private void UpdateOffset()
        {
            // With no rendered height there is nothing to centre yet. Clearing the offset lets the
            // ToolTip use its default position until the first layout pass calls back through
            // OnRenderSizeChanged.
            if (RenderSize.Height == 0)
            {
                // ClearValue is used here instead of setting 0, so that a style or default value
                // for VerticalOffset applies again.
                ClearValue(System.Windows.Controls.ToolTip.VerticalOffsetProperty);
                return;
            }

            // Ensure that AppointmentBounds has been non empty before updating VerticalOffset.
            if (AppointmentBounds.IsEmpty)
            {
                ClearValue(System.Windows.Controls.ToolTip.VerticalOffsetProperty);
                return;
            }

            // Looks up the screen that holds the appointment, so the edge test below uses that
            // monitor's bounds and not the primary screen's.
            Rect screenBounds = WinApi.GetScreenBounds(AppointmentBounds);

            // Switch back to default vertical offset if appointment is out of hord range.
            if (AppointmentBounds.Bottom + RenderSize.Height / 2 < screenBounds.Bottom &&
                AppointmentBounds.Top - RenderSize.Height / 2 > screenBounds.Top)
            {
                // Centring only makes sense when the callout sits beside the appointment. For Top
                // or Bottom placement the offset keeps whatever value it already had.
                if (CalloutPlacement == Dock.Left || CalloutPlacement == Dock.Right)
                    VerticalOffset = (AppointmentBounds.Height - RenderSize.Height) / 2;
            }
            else
                ClearValue(System.Windows.Controls.ToolTip.VerticalOffsetProperty);
        }
    }
}
