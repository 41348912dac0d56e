using System;
using System.Windows;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The attached DoubleTouch event: raised on an element touched twice within the system's
    /// double-click time, the touch screen's double-click.
    /// </summary>
    public static class DoubleTouch
    {
        public static readonly RoutedEvent DoubleTouchEvent = EventManager.RegisterRoutedEvent("DoubleTouch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DoubleTouch));

        private static object _lastTouched;
        private static int _lastTouchTime;

        static DoubleTouch()
        {
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.TouchDownEvent, new EventHandler<TouchEventArgs>(OnTouchDown), true);
        }

        public static void AddDoubleTouchHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(element, DoubleTouchEvent, handler);
        }

        public static void RemoveDoubleTouchHandler(DependencyObject element, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(element, DoubleTouchEvent, handler);
        }

        private static void OnTouchDown(object sender, TouchEventArgs e)
        {
            // Every element the touch bubbles through sees it; only the one first touched counts.
            if (e.Source != sender)
                return;

            if (_lastTouched == sender && e.Timestamp - _lastTouchTime <= System.Windows.Forms.SystemInformation.DoubleClickTime)
            {
                _lastTouched = null;
                ((UIElement)sender).RaiseEvent(new RoutedEventArgs(DoubleTouchEvent, sender));
                return;
            }

            _lastTouched = sender;
            _lastTouchTime = e.Timestamp;
        }
    }
}
