/*
 * User control with a single Text dependency property, empty by default, for its XAML to use; the
 * code-behind only initializes the component and wraps that property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.SignIn
{
    /// <summary>
    /// Interaction logic for SignInPointAnimationControl.xaml
    /// </summary>
    public partial class SignInPointAnimationControl : UserControl
    {
        public static readonly DependencyProperty TextProperty = 
            DependencyProperty.Register("Text", typeof(string), typeof(SignInPointAnimationControl), new FrameworkPropertyMetadata(string.Empty));

        public SignInPointAnimationControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads as empty rather than null until a caller assigns a value.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }
    }
}
