/*
 * Code-behind for a wallpaper drawn in its XAML; the constructor only loads that markup, and
 * WallpaperContainer creates it for RobotBackground.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.Wallpapers
{
    /// <summary>
    /// Interaction logic for RobotBackground.xaml
    /// </summary>
    public partial class RobotBackground : UserControl
    {
        public RobotBackground()
        {
            InitializeComponent();
        }
    }
}
