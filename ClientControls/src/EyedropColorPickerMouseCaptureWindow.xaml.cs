/*
 * Full-screen click target for the eyedropper. Pressing Escape releases mouse capture and closes
 * it without a pick, so GetColor returns null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class EyedropColorPickerMouseCaptureWindow : Window
    {

        public EyedropColorPickerMouseCaptureWindow() : base()
        {
            this.InitializeComponent();

            this.PreviewKeyUp += WindowMouseCapture_PreviewKeyUp;
        }

        private void WindowMouseCapture_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Mouse.Capture(null);
                this.Close();
            }
        }
    }
}
