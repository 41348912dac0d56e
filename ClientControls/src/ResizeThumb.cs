/*
 * Lets this thumb resize another element's width as the user drags it. The static constructor
 * registers the target-element and direction dependency properties, and each instance subscribes
 * to its own DragDelta event. Each drag step turns the horizontal change into a signed delta, adds
 * it to the target's ActualWidth and clamps the result to the target's MinWidth and MaxWidth. Both
 * property-change callbacks forward to virtual hooks that subclasses can override.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class ResizeThumb : Thumb
    {
        #region Construction
        static ResizeThumb() {
            // Defaults to null, so dragging does nothing until a target element is assigned.
            ResizeElementProperty = DependencyProperty.Register("ResizeElement", typeof(FrameworkElement), typeof(ResizeThumb), new FrameworkPropertyMetadata(null, OnResizeElementChanged));
            // Defaults to Left, meaning dragging leftward widens the target.
            SizeIncreaseDirectionProperty = DependencyProperty.Register("SizeIncreaseDirection", typeof(SizeIncreaseDirection), typeof(ResizeThumb), new FrameworkPropertyMetadata(SizeIncreaseDirection.Left, OnSizeIncreaseDirectionChanged));

            // Lets a theme style keyed on the ResizeThumb type apply to this control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeThumb), new FrameworkPropertyMetadata(typeof(ResizeThumb)));
            
        }
        public ResizeThumb() { DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta); }
        #endregion
        #region ResizeElement Property
        public static readonly DependencyProperty ResizeElementProperty;
        public FrameworkElement ResizeElement
        {
            get { return (FrameworkElement)GetValue(ResizeElementProperty); }
            set { SetValue(ResizeElementProperty, value); }
        }
        // optional event handler hook
        protected virtual void OnResizeElementChanged(DependencyPropertyChangedEventArgs e) { }
        // common static handler for property changes
        private static void OnResizeElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { ((ResizeThumb)d).OnResizeElementChanged(e); }

        public static readonly DependencyProperty SizeIncreaseDirectionProperty;
        public SizeIncreaseDirection SizeIncreaseDirection
        {
            get { return (SizeIncreaseDirection)GetValue(SizeIncreaseDirectionProperty); }
            set { SetValue(SizeIncreaseDirectionProperty, value); }
        }
        // optional event handler hook
        protected virtual void OnSizeIncreaseDirectionChanged(DependencyPropertyChangedEventArgs e) { }
        // common static handler for property changes
        private static void OnSizeIncreaseDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { ((ResizeThumb)d).OnSizeIncreaseDirectionChanged(e); }
        #endregion
        #region Handler
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (ResizeElement == null) return;
            double MaxWidth = ResizeElement.MaxWidth == double.NaN ? double.MaxValue : ResizeElement.MaxWidth;
            double MinWidth = ResizeElement.MinWidth == double.NaN ? 0 : ResizeElement.MinWidth;
            // With Left, a drag of -10 pixels becomes +10 and widens the target. Any other
            // direction uses the change as it is, so dragging right widens.
            double delta = e.HorizontalChange * (SizeIncreaseDirection == SizeIncreaseDirection.Left ? -1 : 1);
            // Starts from ActualWidth because Width may be NaN under automatic sizing. For
            // example, ActualWidth 200, delta 10 and MaxWidth 250 give a Width of 210.
            ResizeElement.Width = Math.Max(MinWidth, Math.Min(MaxWidth, ResizeElement.ActualWidth + delta));
        }
        #endregion
    }
}
