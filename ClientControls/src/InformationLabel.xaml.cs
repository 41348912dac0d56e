/*
 * A label control exposing three dependency properties: Text, InformationText and
 * InformationIconAlignment. Each property registers a static change callback that casts the sender
 * and forwards to a protected virtual hook, so derived classes can react by overriding the hook
 * instead of re-registering metadata. The text properties default to empty strings, and the
 * alignment defaults to Dock.Right. Alignment is also coerced, so only Left or Right ever becomes
 * the stored value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for InformationLabel.xaml
    /// </summary>
    public partial class InformationLabel : UserControl
    {
        /// <summary>
        /// The default is an empty string rather than null, so reading Text before any assignment
        /// yields "".
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(InformationLabel),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnTextChanged)));

        public static readonly DependencyProperty InformationTextProperty =
            DependencyProperty.Register("InformationText", typeof(string), typeof(InformationLabel),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnInformationTextChanged)));

        /// <summary>
        /// Coercion runs before the change callback, so the callback only ever sees the coerced
        /// Left or Right value.
        /// </summary>
        public static readonly DependencyProperty InformationIconAlignmentProperty =
            DependencyProperty.Register("InformationIconAlignment", typeof(Dock), typeof(InformationLabel),
            new FrameworkPropertyMetadata(Dock.Right, new PropertyChangedCallback(OnInformationIconAlignmentChanged), new CoerceValueCallback(CoerceInformationIconAlignmentValue)));

        public InformationLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is an empty extension point, called after InformationText's effective value
        /// changes.
        /// </summary>
        protected virtual void OnInformationTextChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        protected virtual void OnTextChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// This bridges the static metadata callback to the virtual instance hook on the control
        /// whose value changed.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InformationLabel)d).OnTextChanged(e);
        }

        public string InformationText
        {
            get { return (string)GetValue(InformationTextProperty); }
            set { SetValue(InformationTextProperty, value); }
        }

        private static void OnInformationTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InformationLabel)d).OnInformationTextChanged(e);
        }

        public Dock InformationIconAlignment
        {
            get { return (Dock)GetValue(InformationIconAlignmentProperty); }
            set { SetValue(InformationIconAlignmentProperty, value); }
        }

        private static void OnInformationIconAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InformationLabel)d).OnInformationIconAlignmentChanged(e);
        }

        protected virtual void OnInformationIconAlignmentChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Top and Bottom are replaced by Right, while Left and Right pass through unchanged. For
        /// example, setting Bottom while the value is already Right leaves the effective value
        /// unchanged, so no change callback is raised.
        /// </summary>
        private static object CoerceInformationIconAlignmentValue(DependencyObject d, object value)
        {
            Dock newValue = (Dock)value;
            if (newValue == Dock.Top || newValue == Dock.Bottom)
            {
                value = Dock.Right;
            }

            return value;
        }
        
    }
}
