/*
 * Code-behind for a wallpaper drawn in its XAML; the constructor only loads that markup, and
 * WallpaperContainer creates it for DecorativeSwirls.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.Wallpapers
{
    /// <summary>
    /// Interaction logic for DecorativeSwirls.xaml
    /// </summary>
    public partial class DecorativeSwirls : UserControl
    {
        public DecorativeSwirls()
        {
            InitializeComponent();
        }
    }
}
