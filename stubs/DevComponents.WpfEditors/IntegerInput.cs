// Stand-in for the vendor's integer editor (not served by any registry), written from its callers
// (MelsaFen): a text box whose Value is an integer kept within MinValue..MaxValue, or null when
// the box is empty; ValueChanged is raised when Value changes.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevComponents.WpfEditors
{
    public class IntegerInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int?), typeof(IntegerInput),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int), typeof(IntegerInput), new FrameworkPropertyMetadata(int.MinValue, OnRangeChanged));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(IntegerInput), new FrameworkPropertyMetadata(int.MaxValue, OnRangeChanged));
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(IntegerInput));

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static object CoerceValue(DependencyObject o, object value)
        {
            IntegerInput input = (IntegerInput)o;
            if (value == null)
                return null;
            return Math.Max(input.MinValue, Math.Min(input.MaxValue, (int)value));
        }

        private static void OnRangeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            o.CoerceValue(ValueProperty);
        }

        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            IntegerInput input = (IntegerInput)o;
            string text = e.NewValue == null ? "" : ((int)e.NewValue).ToString(CultureInfo.CurrentCulture);
            if (input.Text != text)
                input.Text = text;
            input.RaiseEvent(new RoutedEventArgs(ValueChangedEvent, input));
        }

        /// <summary>Only digits and a leading minus sign can be typed.</summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            foreach (char c in e.Text)
                if (!char.IsDigit(c) && c != '-')
                    e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        /// <summary>The typed text becomes the Value when the box loses focus or Enter is pressed.</summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            CommitText();
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                CommitText();
            base.OnKeyDown(e);
        }

        private void CommitText()
        {
            int value;
            if (String.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value))
                Value = value;
            // The box shows the value as coerced, or the former value after text that is no number.
            Text = Value == null ? "" : Value.Value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
