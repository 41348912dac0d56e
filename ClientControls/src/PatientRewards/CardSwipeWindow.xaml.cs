/*
 * Modal dialog that reads a swiped reward card into InputText and returns the parsed track data.
 * Pressing Enter parses the text with the ParseRewardCardTrackData extension. A non-blank result
 * replaces InputText and sets DialogResult to true, so callers read InputText once ShowDialog
 * returns true.
 */
using System.Windows;
using System.Windows.Input;

using Dorvolor.DataTypes.ExtensionMethods;


namespace Dorvolor.Client.Controls.ClientControls.PatientRewards
{
    public partial class CardSwipeWindow : Window
    {
        public static readonly DependencyProperty InputTextProperty = DependencyProperty.Register("InputText", typeof(string), typeof(CardSwipeWindow), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CardSwipeWindow), new FrameworkPropertyMetadata(string.Empty));

        public CardSwipeWindow()
        {
            InitializeComponent();

            // Focus is requested again on Loaded, because a focus call made before the window is
            // shown may not take effect.
            Loaded += new RoutedEventHandler(CardSwipe_Loaded);
            txtInputText.Focus();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }

        private void CardSwipe_Loaded(object sender, RoutedEventArgs e)
        {
            txtInputText.Focus();
        }

        private void CardSwipe_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && !string.IsNullOrWhiteSpace(this.InputText))
            {
                string trackData = this.InputText.ParseRewardCardTrackData();
                // A blank parse result leaves the key unhandled, the raw input unchanged and the
                // window open.
                if (string.IsNullOrWhiteSpace(trackData)) return;
                this.InputText = trackData;
                e.Handled = true;
                // Setting DialogResult requires the window to have been opened with ShowDialog,
                // and it closes the window.
                this.DialogResult = true;
            }
        }

        public string InputText
        {
            get
            {
                return (string)GetValue(InputTextProperty);
            }
            set
            {
                SetValue(InputTextProperty, value);
            }
        }

        public string LabelText
        {
            get
            {
                return (string)GetValue(LabelTextProperty);
            }
            set
            {
                SetValue(LabelTextProperty, value);
            }
        }
    }
}
