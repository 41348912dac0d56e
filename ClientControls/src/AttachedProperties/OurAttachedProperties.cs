/*
 * Attached properties set in XAML that hook static event handlers onto any element.
 * UseTouchKeyboard calls TouchScreenHelper to show the on-screen keyboard on keyboard focus, and
 * to close it when focus moves to an element without the flag. AutoSelectText selects all of a
 * TextBox's text when it gains focus, unless that TextBox has PreventAutoSelectText set, and makes
 * a first click only focus the box. IsLoading lays a ShadeAdorner over an element and keeps it in
 * a static dictionary so it can be found and removed when the flag is cleared.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.Client.Controls.ClientControls;

namespace Dorvolor.Client.Controls.ClientControls.AttachedProperties
{
    /// <summary>
    /// Container class for attached properties. Shoudl only be used for properties
    /// that cannot be applied to the actual controls/styles using setters. Keeping
    /// this isn't a bad idea for consistency, anyway.
    /// </summary>
    public class OurAttachedProperties
    {
        #region UseTouchKeyboard

        /// <summary>
        /// Shows/hides the touch pad for a control when it is focused.
        /// </summary>
        public static readonly DependencyProperty UseTouchKeyboardProperty =
            DependencyProperty.RegisterAttached("UseTouchKeyboard", typeof(bool), typeof(OurAttachedProperties),
                                                new FrameworkPropertyMetadata(false, OnUseTouchKeyboardChanged));

        /// <summary>
        /// Subscribes when the new value is true and unsubscribes when the old value was true.
        /// Because the callback runs only on a real change, one branch fires per change, so
        /// handlers are not attached twice.
        /// </summary>
        private static void OnUseTouchKeyboardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IInputElement control = d as IInputElement;

            if (control == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                control.GotKeyboardFocus += TouchKeyboardControl_GotKeyboardFocus;
                control.LostKeyboardFocus += TouchKeyboardControl_LostKeyboardFocus;
            }

            if ((bool)e.OldValue)
            {
                control.GotKeyboardFocus -= TouchKeyboardControl_GotKeyboardFocus;
                control.LostKeyboardFocus -= TouchKeyboardControl_LostKeyboardFocus;
            }
        }

        private static void TouchKeyboardControl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TouchScreenHelper.ShowKeyboard();
        }

        private static void TouchKeyboardControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When focus passes directly to another element that also has the flag, the keyboard
            // stays open instead of closing and immediately reopening.
            if (e.NewFocus is DependencyObject && GetUseTouchKeyboard((DependencyObject)e.NewFocus))
            {
                return;
            }

            TouchScreenHelper.CloseKeyboard();
        }

        public static bool GetUseTouchKeyboard(DependencyObject d)
        {
            return (bool)d.GetValue(UseTouchKeyboardProperty);
        }

        public static void SetUseTouchKeyboard(DependencyObject d, bool value)
        {
            d.SetValue(UseTouchKeyboardProperty, value);
        }

        #endregion

        #region AutoSelectText

        /// <summary>
        /// Automatically highlight all text in a textbox when its got focus.
        /// </summary>
        public static readonly DependencyProperty AutoSelectTextProperty =
            DependencyProperty.RegisterAttached("AutoSelectText", typeof(bool), typeof(OurAttachedProperties),
                                                new FrameworkPropertyMetadata(false, OnAutoSelectTextChanged));

        /// <summary>
        /// Targets that are not a FrameworkElement are ignored without error.
        /// </summary>
        private static void OnAutoSelectTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = d as FrameworkElement;

            if (fe == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                fe.GotFocus += AutoSelectControl_GotFocus;
                fe.PreviewMouseLeftButtonDown += AutoSelectControl_PreviewMouseLeftButtonDown;
            }

            if ((bool)e.OldValue)
            {
                fe.GotFocus -= AutoSelectControl_GotFocus;
                fe.PreviewMouseLeftButtonDown -= AutoSelectControl_PreviewMouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Focusing the box and marking the click handled stops the TextBox's own mouse handling.
        /// Otherwise that handling would place the caret and drop the selection made in GotFocus.
        /// Only the first click, while focus is outside the box, is swallowed; later clicks behave
        /// normally.
        /// </summary>
        private static void AutoSelectControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb == null)
            {
                return;
            }

            if (!tb.IsKeyboardFocusWithin)
            {
                tb.Focus();
                e.Handled = true;
            }
        }

        private static void AutoSelectControl_GotFocus(object sender, RoutedEventArgs e)
        {
            DependencyObject element = sender as DependencyObject;

            if (element == null)
            {
                return;
            }

            // HACK TO FIND CONTROL IF THE FOCUSED OBJECT ISNT THE SAME THAN THE ATTATCHED ONE
            DependencyObject owner = FocusManager.GetFocusScope(element);

            if (owner == null)
                return;
            // END HACK

            TextBox tbox = FocusManager.GetFocusedElement(owner) as TextBox;

            // GotFocus bubbles, so sender may be a container holding the TextBox. The TextBox is
            // taken from the focus scope's focused element instead. PreventAutoSelectText is read
            // from that TextBox, not from the element that carries AutoSelectText.
            if (tbox != null && !((bool)tbox.GetValue(PreventAutoSelectTextProperty)))
            {
                // Selects from index 0 across the whole text; for "hello" that is 5 characters.
                tbox.Select(0, tbox.Text.Length);
                return;
            }
        }

        public static bool GetAutoSelectText(DependencyObject d)
        {
            return (bool)d.GetValue(AutoSelectTextProperty);
        }

        public static void SetAutoSelectText(DependencyObject d, bool value)
        {
            d.SetValue(AutoSelectTextProperty, value);
        }

        #endregion

        #region PreventAutoSelect

        /// <summary>
        /// If this value is set to yes, the text will not be auto highlighted
        /// for this control. Useful e.g. for the filter comboboxes on the scheduleview.
        /// </summary>
        public static readonly DependencyProperty PreventAutoSelectTextProperty =
            DependencyProperty.RegisterAttached("PreventAutoSelectText", typeof(bool), typeof(OurAttachedProperties),
                                                new FrameworkPropertyMetadata(false));

        public static bool GetPreventAutoSelectText(DependencyObject d)
        {
            return (bool)d.GetValue(PreventAutoSelectTextProperty);
        }

        public static void SetPreventAutoSelectText(DependencyObject d, bool value)
        {
            d.SetValue(PreventAutoSelectTextProperty, value);
        }

        #endregion

        #region IsLoading

        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.RegisterAttached("IsLoading", typeof(bool), typeof(OurAttachedProperties),
                                                new FrameworkPropertyMetadata(false, OnIsLoadingChanged));

        /// <summary>
        /// Maps each shaded element to its adorner, so RemoveShade can find the exact instance to
        /// take off the adorner layer. An element stays referenced here until its shade is removed.
        /// </summary>
        private static Dictionary<UIElement, ShadeAdorner> _shadedElements = new Dictionary<UIElement, ShadeAdorner>();

        private static void OnIsLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The ContainsKey check stops a second adorner being stacked on an element that is
            // already shaded.
            if ((bool)e.NewValue && d is UIElement && !_shadedElements.ContainsKey(d as UIElement))
            {
                ShadeElement(d as UIElement);
            }

            if (!(bool)e.NewValue && d is UIElement)
            {
                RemoveShade(d as UIElement);
            }
        }

        private static void RemoveShade(UIElement shadedElement)
        {
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(shadedElement);

            // Without an adorner layer the method returns before touching the dictionary, so any
            // entry for the element is kept.
            if (adornerLayer == null)
            {
                return;
            }

            if (_shadedElements.ContainsKey(shadedElement))
            {
                adornerLayer.Remove(_shadedElements[shadedElement]);
                _shadedElements.Remove(shadedElement);
            }
        }

        private static void ShadeElement(UIElement elementToShade)
        {
            // If the element has no adorner layer yet, nothing is shown or recorded. The callback
            // only fires on change, so no shade appears until IsLoading is set false and then true
            // again.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(elementToShade);

            if (adornerLayer == null)
            {
                return;
            }

            ShadeAdorner adorner = new ShadeAdorner(elementToShade);

            adornerLayer.Add(adorner);

            // Uses the indexer, so an existing entry for the element is replaced rather than
            // throwing.
            _shadedElements[elementToShade] = adorner;
        }

        public static bool GetIsLoading(DependencyObject d)
        {
            return (bool)d.GetValue(IsLoadingProperty);
        }

        public static void SetIsLoading(DependencyObject d, bool value)
        {
            d.SetValue(IsLoadingProperty, value);
        }

        #endregion      
    }
}
