/*
 * A text box with a placeholder label, built from a control template that must supply a TextBox
 * named PART_TextBox and a TextBlock named PART_Label. OnApplyTemplate finds both parts and wires
 * their focus, text and mouse events. Focus that lands on the outer control or on the label is
 * passed to the inner text box. The label is shown only while the inner box lacks keyboard focus
 * and Text has no content. HasText is recomputed at the same moments, and select-all or effect
 * requests made before the template exists are stored and applied in OnApplyTemplate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class LabeledTextBox : BufferedTextBox
    {
        /// <summary>
        /// Set when SelectAll is called before the template has supplied the inner box;
        /// OnApplyTemplate selects the text if the control or inner box is focused and then clears
        /// the flag.
        /// </summary>
        private bool _selectAllFlag;
        /// <summary>
        /// Separates "never assigned" from "assigned null", so the template's own effect on the
        /// inner box is replaced only after TextBoxEffect has been set.
        /// </summary>
        private bool _isTextBoxEffectOverriden;
        private System.Windows.Media.Effects.Effect _textBoxEffect;
        
        protected TextBlock _label;
        protected TextBox _textBox;

        /// <summary>
        /// The label styling properties take their defaults from the matching UIElement or
        /// TextBlock defaults, so an unstyled label looks like a plain TextBlock.
        /// </summary>
        public static readonly DependencyProperty LabelOpacityProperty = DependencyProperty.Register("LabelOpacity", typeof (double), typeof (LabeledTextBox), new FrameworkPropertyMetadata(UIElement.OpacityProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty AutoSelectTextOnGotFocusProperty = DependencyProperty.Register("AutoSelectTextOnGotFocus", typeof (bool), typeof (LabeledTextBox), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof (string), typeof (LabeledTextBox), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty LabelFontSizeProperty = DependencyProperty.Register("LabelFontSize", typeof (double), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.FontSizeProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelFontFamilyProperty = DependencyProperty.Register("LabelFontFamily", typeof (FontFamily), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.FontFamilyProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelFontWeightProperty = DependencyProperty.Register("LabelFontWeight", typeof (FontWeight), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.FontWeightProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelFontStyleProperty = DependencyProperty.Register("LabelFontStyle", typeof (FontStyle), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.FontStyleProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelForegroundProperty = DependencyProperty.Register("LabelForeground", typeof (Brush), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.ForegroundProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelTextDecorationsProperty = DependencyProperty.Register("LabelTextDecorations", typeof (TextDecorationCollection), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextBlock.TextDecorationsProperty.DefaultMetadata.DefaultValue));
        public static readonly DependencyProperty LabelTextAlignmentProperty = DependencyProperty.Register("LabelTextAlignment", typeof (TextAlignment), typeof (LabeledTextBox), new FrameworkPropertyMetadata(TextAlignment.Left));
        public static readonly DependencyProperty IsClearEnabledProperty = DependencyProperty.Register("IsClearEnabled", typeof (bool), typeof (LabeledTextBox), new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Written by the control itself in UpdateHasText rather than by callers.
        /// </summary>
        public static readonly DependencyProperty HasTextProperty = DependencyProperty.Register("HasText", typeof (bool), typeof (LabeledTextBox), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// False before the template is applied, because _textBox is still null then.
        /// </summary>
        public bool DoesTextBoxHaveKeyboardFocus => _textBox != null && _textBox.IsKeyboardFocused;

        static LabeledTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabeledTextBox), new FrameworkPropertyMetadata(typeof(LabeledTextBox)));
        }

        public LabeledTextBox()
        {
            // Focus given to the outer control is forwarded to the inner text box.
            GotFocus += LabeledTextBox_GotFocus;
        }

        public System.Windows.Media.Effects.Effect TextBoxEffect
        {
            get
            {
                return _textBoxEffect;
            }
            // Assigning after the template is applied only stores the value; it reaches the inner
            // box on the next OnApplyTemplate.
            set
            {
                _isTextBoxEffectOverriden = true;
                _textBoxEffect = value;
            }
        }

        /// <summary>
        /// Attached to PreviewMouseDown, so a click on the placeholder moves focus into the text
        /// box behind it.
        /// </summary>
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetFocusToTextBox();
        }

        private void LabeledTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            SetFocusToTextBox();
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus alone hides the label, so the text check in UpdateLabelVisibility is not
            // needed here.
            _label.Visibility = Visibility.Hidden;
            if (AutoSelectTextOnGotFocus)
            {
                _textBox.SelectAll();
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateLabelVisibility();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateLabelVisibility();
        }

        /// <summary>
        /// Throws if either named part is missing from the template, so every later handler can
        /// rely on _textBox and _label being set.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textBox == null)
            {
                throw new ArgumentNullException("PART_TextBox not found");
            }

            _label = GetTemplateChild("PART_Label") as TextBlock;
            if (_label == null)
            {
                throw new ArgumentNullException("PART_Label not found");
            }

            // These handlers are attached only here, which is why UpdateLabelVisibility and the
            // label field are used only after the template is applied.
            _textBox.GotFocus += TextBox_GotFocus;
            _textBox.LostFocus += TextBox_LostFocus;
            _textBox.TextChanged += TextBox_TextChanged;

            if (_isTextBoxEffectOverriden)
            {
                _textBox.Effect = _textBoxEffect; 
            }

            _label.PreviewMouseDown += Label_MouseDown;

            // Focus is forwarded before the select-all check and the visibility update, so both
            // see the inner box's new focus state.
            if (IsFocused)
            {
                SetFocusToTextBox();
            }
            
            if (IsFocused || _textBox.IsFocused)
            {
                // Text is selected if a deferred SelectAll is pending or auto-select is on; for
                // example, SelectAll called before load with the control focused selects the text
                // once the template arrives.
                if (_selectAllFlag || AutoSelectTextOnGotFocus)
                {
                    SelectAll();
                    _selectAllFlag = false;
                }
            }
            // Sets the initial label state; for example, an unfocused box with empty Text shows
            // the label and HasText becomes false.
            UpdateLabelVisibility();
        }

        protected void SetFocusToTextBox()
        {
            Keyboard.Focus(_textBox);
        }

        protected void UpdateLabelVisibility()
        {
            // Both conditions are read live: the label is hidden if the inner box holds keyboard
            // focus or Text has content, and shown only when neither holds.
            _label.Visibility = Keyboard.FocusedElement == _textBox || Text.HasContent() ? Visibility.Hidden : Visibility.Visible;
            UpdateHasText();
        }

        private void UpdateHasText()
        {
            // Kept in step with the label so templates and bindings can react to HasText.
            HasText = Text.HasContent();
        }

        public void SelectAll()
        {
            // Before the template exists there is nothing to select, so the request is stored for
            // OnApplyTemplate.
            if (_textBox == null)
            {
                _selectAllFlag = true;
                return;
            }

            // Focus is moved first so the selection is visible and TextBox_GotFocus hides the
            // label.
            _textBox.Focus();
            _textBox.SelectAll();
        }

        public double LabelOpacity
        {
            get { return (double) GetValue(LabelOpacityProperty); }
            set { SetValue(LabelOpacityProperty, value); }
        }

        public bool AutoSelectTextOnGotFocus
        {
            get { return (bool) GetValue(AutoSelectTextOnGotFocusProperty); }
            set { SetValue(AutoSelectTextOnGotFocusProperty, value); }
        }

        public string LabelText
        {
            get { return (string) GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public double LabelFontSize
        {
            get { return (double) GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }

        public FontFamily LabelFontFamily
        {
            get { return (FontFamily) GetValue(LabelFontFamilyProperty); }
            set { SetValue(LabelFontFamilyProperty, value); }
        }

        public FontWeight LabelFontWeight
        {
            get { return (FontWeight) GetValue(LabelFontWeightProperty); }
            set { SetValue(LabelFontWeightProperty, value);}
        }

        public FontStyle LabelFontStyle
        {
            get { return (FontStyle) GetValue(LabelFontStyleProperty); }
            set { SetValue(LabelFontStyleProperty, value); }
        }

        public Brush LabelForeground
        {
            get { return (Brush)GetValue(LabelForegroundProperty); }
            set { SetValue(LabelForegroundProperty, value); }
        }

        public TextDecorationCollection LabelTextDecorations
        {
            get { return (TextDecorationCollection)GetValue(LabelTextDecorationsProperty); }
            set { SetValue(LabelTextDecorationsProperty, value); }
        }

        public TextAlignment LabelTextAlignment
        {
            get { return (TextAlignment)GetValue(LabelTextAlignmentProperty); }
            set { SetValue(LabelTextAlignmentProperty, value); }
        }

        public bool IsClearEnabled
        {
            get { return (bool)GetValue(IsClearEnabledProperty); }
            set { SetValue(IsClearEnabledProperty, value); }
        }

        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
            set { SetValue(HasTextProperty, value); }
        }
    }
}
