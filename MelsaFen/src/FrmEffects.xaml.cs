/*
 * Shows sliders and text boxes for contrast, brightness, hue, saturation and gamma, each pair
 * bound two-way to the matching Adjustment property on a DockWindowTrace. Every slider change
 * calls Dock.RunAllImageCommands so the image is processed again with the new values. The
 * parameterless constructor wires the slider handlers and sets the icon. The DockWindowTrace
 * constructor chains to it, stores the dock and then creates the bindings.
 */
#pragma warning disable 1591

namespace MelsaFen
{
    #region #using directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    using MelsaFen.TheConverters;

    #endregion

    /// <summary>
    /// Interaction logic for frmEffects.xaml
    /// </summary>
    public partial class frmEffects : Window
    {
        /// <summary>
        /// Assigned only by the DockWindowTrace constructor; every slider handler dereferences it.
        /// </summary>
        readonly DockWindowTrace Dock;

        public frmEffects()
        {
            InitializeComponent();
            // The handlers are attached before any binding exists, so a value pushed into a slider
            // by a binding already triggers RunAllImageCommands.
            sldBrightness.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldBrightness_ValueChanged);
            sldContrast.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldContrast_ValueChanged);            
            sldHue.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldHue_ValueChanged);
            sldSaturation.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldSaturation_ValueChanged);
            sldGamma.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldGamma_ValueChanged);
            // Icon failures are ignored, and the window keeps its default icon.
            try {
                ////Set form icon
                BitmapFrame frame = BitmapFrame.Create(Application.GetResourceStream(new Uri("pack://application:,,,/images/MelsaFenIcon.ico")).Stream);
                this.Icon = frame;
            }
            catch (Exception) { }                        
        }

        private void sldGamma_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Dock.RunAllImageCommands();
        }

        private void sldSaturation_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Dock.RunAllImageCommands(); 
        }

        private void sldHue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Dock.RunAllImageCommands();
        }

        private void sldContrast_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Dock.RunAllImageCommands();
        }

        private void sldBrightness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Dock.RunAllImageCommands();
        }

        public frmEffects(DockWindowTrace dock) : this()
        {
            // Set before the bindings below, because binding a slider can change its value and
            // raise ValueChanged, whose handler calls Dock.
            Dock = dock;
            
            // One binding object serves both the slider and the text box. Typing a value therefore
            // updates the dock property, and the slider follows it.
            Binding contrastBinding = new Binding("AdjustmentContrast");
            contrastBinding.Mode = BindingMode.TwoWay;
            contrastBinding.Source = Dock;
            contrastBinding.Converter = new DoubleToInteger10XConverter();
            sldContrast.SetBinding(Slider.ValueProperty, contrastBinding);
            txtContrast.SetBinding(TextBox.TextProperty, contrastBinding);

            Binding brightnessBinding = new Binding("AdjustmentBrightness");
            brightnessBinding.Mode = BindingMode.TwoWay;
            brightnessBinding.Source = Dock;
            brightnessBinding.Converter = new DoubleToInteger10XConverter();
            sldBrightness.SetBinding(Slider.ValueProperty, brightnessBinding);
            txtBrightness.SetBinding(TextBox.TextProperty, brightnessBinding);

            Binding hueBinding = new Binding("AdjustmentHue");
            hueBinding.Mode = BindingMode.TwoWay;
            hueBinding.Source = Dock;
            hueBinding.Converter = new DoubleToInteger10XConverter();
            sldHue.SetBinding(Slider.ValueProperty, hueBinding);
            txtHue.SetBinding(TextBox.TextProperty, hueBinding);

            Binding saturationBinding = new Binding("AdjustmentSaturation");
            saturationBinding.Mode = BindingMode.TwoWay;
            saturationBinding.Source = Dock;
            saturationBinding.Converter = new DoubleToInteger10XConverter();
            sldSaturation.SetBinding(Slider.ValueProperty, saturationBinding);
            txtSaturation.SetBinding(TextBox.TextProperty, saturationBinding);

            // Gamma uses DoubleToIntegerConverter, while the other four adjustments use
            // DoubleToInteger10XConverter, so its values are converted differently from theirs.
            Binding gammaBinding = new Binding("AdjustmentGamma");
            gammaBinding.Mode = BindingMode.TwoWay;
            gammaBinding.Source = Dock;
            gammaBinding.Converter = new DoubleToIntegerConverter();
            sldGamma.SetBinding(Slider.ValueProperty, gammaBinding);
            txtGamma.SetBinding(TextBox.TextProperty, gammaBinding);
        }
        

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
