/*
 * A DockPanel that exposes a read-only IsPressed dependency property. It is true while the pointer
 * is over the panel and the left button is held. Each mouse enter, leave, left-down and left-up
 * override recomputes the value from the current IsMouseOver and Mouse.LeftButton state, instead
 * of counting events. Changes pass from the static callback to the virtual instance
 * OnIsPressedChanged, which subclasses may override. The private key means only this class and
 * derived classes can set the value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    class NotificationContainerPanel : DockPanel
    {
        /// <summary>
        /// Registered read-only with a default of false, and with a callback for every change.
        /// </summary>
        private static readonly DependencyPropertyKey IsPressedPropertyKey = DependencyProperty.RegisterReadOnly("IsPressed", typeof(bool), typeof(NotificationContainerPanel),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsPressedChanged)));

        public static readonly DependencyProperty IsPressedProperty = IsPressedPropertyKey.DependencyProperty;

        protected virtual void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateIsPressed();
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateIsPressed();
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            UpdateIsPressed();
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            UpdateIsPressed();
        }

        private void UpdateIsPressed()
        {
            // For example, pressing inside and dragging out sets false on leave. Re-entering with
            // the button still held sets true again.
            SetIsPressed(IsMouseOver && System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed);
        }

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
        }

        protected void SetIsPressed(bool value)
        {
            SetValue(IsPressedPropertyKey, value);
        }

        /// <summary>
        /// Forwards the change to the instance overload so derived panels can react.
        /// </summary>
        private static void OnIsPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NotificationContainerPanel)d).OnIsPressedChanged(e);
        }
    }
}
