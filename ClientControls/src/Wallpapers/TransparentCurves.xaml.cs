/*
 * Code-behind for a wallpaper whose appearance comes from its XAML; the constructor only loads
 * that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.Wallpapers
{
    /// <summary>
    /// Interaction logic for TransparentCurves.xaml
    /// </summary>
    public partial class TransparentCurves : UserControl
    {
        public TransparentCurves()
        {
            InitializeComponent();
        }
    }
}
