using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Dorvolor.Client.Controls.ClientControls;

namespace Dorvolor.Client.Controls.ClientControls.Primitives
{
    /// <summary>
    /// Colour chooser of the text formatting bars: a ColorPickerDropDown whose picks are reported by
    /// ColorChanged with the colour chosen.
    /// </summary>
    public class ColorTheme : ContentControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorTheme), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public event EventHandler<ColorChangedEventArgs> ColorChanged;

        public ColorTheme()
        {
            var picker = new ColorPickerDropDown();
            picker.SetBinding(ColorPickerDropDown.SelectedColorProperty, new Binding("SelectedColor") { Source = this, Mode = BindingMode.TwoWay });
            picker.ColorChanged += (sender, e) =>
            {
                if (ColorChanged != null)
                    ColorChanged(this, new ColorChangedEventArgs(picker.SelectedColor));
            };
            Content = picker;
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
    }
}
