/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Biometrics.BiometricsGUI {
    public partial class AcquireFingerprintUI : UserControl {
        public AcquireFingerprintUI () {
            InitializeComponent ();
        }
    }
}
