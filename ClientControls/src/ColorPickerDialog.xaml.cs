using System.Windows;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Picks a colour with red, green and blue sliders or from the screen (EyedropColorPicker).
    /// StartingColor sets the first colour; after OK, SelectedColor holds the choice.
    /// </summary>
    public partial class ColorPickerDialog : Window
    {
        private Color _selectedColor = Colors.White;

        public ColorPickerDialog()
        {
            InitializeComponent();
            ShowColor(_selectedColor);
        }

        public Color StartingColor
        {
            get { return _selectedColor; }
            set { ShowColor(value); }
        }

        public Color SelectedColor
        {
            get { return _selectedColor; }
        }

        private void ShowColor(Color color)
        {
            sldRed.Value = color.R;
            sldGreen.Value = color.G;
            sldBlue.Value = color.B;
            _selectedColor = color;
            rectPreview.Fill = new SolidColorBrush(color);
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The sliders are created in order, so the first ones fire before the others exist.
            if (sldRed == null || sldGreen == null || sldBlue == null)
                return;

            _selectedColor = Color.FromRgb((byte)sldRed.Value, (byte)sldGreen.Value, (byte)sldBlue.Value);
            rectPreview.Fill = new SolidColorBrush(_selectedColor);
        }

        private void Eyedrop_Click(object sender, RoutedEventArgs e)
        {
            Color? picked = new EyedropColorPicker().GetColor();
            if (picked.HasValue)
            {
                ShowColor(picked.Value);
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
