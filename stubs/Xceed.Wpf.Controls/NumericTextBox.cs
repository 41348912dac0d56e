// Stand-in for Xceed's NumericTextBox (Xceed.Wpf.Controls), written from its callers in
// ClientControls (the contract fee and allocation editors): a WPF TextBox that parses its text as a
// number in the current culture into Value, as a ValueDataType (decimal unless set), and shows a
// Value that is set from code or a binding.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Controls
{
    public class NumericTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(NumericTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty ValueDataTypeProperty = DependencyProperty.Register(
            "ValueDataType", typeof(Type), typeof(NumericTextBox), new FrameworkPropertyMetadata(typeof(decimal)));

        private bool _isParsing;
        private bool _isShowingValue;

        /// <summary>The parsed number, as a ValueDataType; null while the text is empty or not a number.</summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Type ValueDataType
        {
            get { return (Type)GetValue(ValueDataTypeProperty); }
            set { SetValue(ValueDataTypeProperty, value); }
        }

        /// <summary>True when there is text that isn't a number of the ValueDataType.</summary>
        public bool HasParsingError { get; private set; }

        /// <summary>True on a parsing error or when a binding's validation fails.</summary>
        public bool HasValidationError
        {
            get { return HasParsingError || Validation.GetHasError(this); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            object value = null;
            HasParsingError = Text.Length > 0 && !TryParse(Text, out value);
            // Text that shows a Value set from code or a binding leaves that Value as it is.
            if (!_isShowingValue)
            {
                _isParsing = true;
                try
                {
                    Value = value;
                }
                finally
                {
                    _isParsing = false;
                }
            }
            base.OnTextChanged(e);
        }

        private bool TryParse(string text, out object value)
        {
            value = null;
            decimal number;
            if (!decimal.TryParse(text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out number))
            {
                return false;
            }
            try
            {
                value = Convert.ChangeType(number, ValueDataType, CultureInfo.CurrentCulture);
            }
            catch (OverflowException)
            {
                return false;
            }
            // A whole-number type takes no fraction: "2.5" is no int.
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture) == number;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (NumericTextBox)d;
            if (!textBox._isParsing)
            {
                textBox._isShowingValue = true;
                try
                {
                    textBox.Text = Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
                }
                finally
                {
                    textBox._isShowingValue = false;
                }
            }
        }
    }
}
