using System;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Adds, removes and raises routed events on any element that can carry them (UIElement or
    /// ContentElement); other targets are ignored.
    /// </summary>
    public static class RoutedEventHelper
    {
        public static void AddHandler(DependencyObject element, RoutedEvent routedEvent, Delegate handler)
        {
            if (element is UIElement)
                (element as UIElement).AddHandler(routedEvent, handler);
            else if (element is ContentElement)
                (element as ContentElement).AddHandler(routedEvent, handler);
        }

        public static void RemoveHandler(DependencyObject element, RoutedEvent routedEvent, Delegate handler)
        {
            if (element is UIElement)
                (element as UIElement).RemoveHandler(routedEvent, handler);
            else if (element is ContentElement)
                (element as ContentElement).RemoveHandler(routedEvent, handler);
        }

        public static void RaiseEvent(DependencyObject target, RoutedEventArgs args)
        {
            if (target is UIElement)
                (target as UIElement).RaiseEvent(args);
            else if (target is ContentElement)
                (target as ContentElement).RaiseEvent(args);
        }
    }
}
