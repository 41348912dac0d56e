/*
 * Shows the running assembly's version in an about window and sets the window icon from the
 * application resources, ignoring any failure. The close button simply closes the window.
 */
#pragma warning disable 1591

namespace MelsaFen
{

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for frmAbout.xaml
    /// </summary>
    public partial class frmAbout : Window
    {
        private readonly DispatcherTimer intervalTimer = new DispatcherTimer();

        public frmAbout()
        {
            InitializeComponent();                     
            // Reads the version of the executing assembly, so the text matches the build that is
            // running.
            txtVersion.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            try
            {
                ////Set form icon
                BitmapFrame frame = BitmapFrame.Create(Application.GetResourceStream(new Uri("pack://application:,,,/images/MelsaFenIcon.ico")).Stream);
                this.Icon = frame;
            }
            catch (Exception) { }
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
