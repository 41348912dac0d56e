/*
 * Shows a three-step volume gauge: VolumeLevel picks which of the three level brushes becomes the
 * read-only CurrentVolumeBrush and how opaque the medium and high indicator elements are. The
 * constructor and every property-changed callback lead into RefreshIndicatorDisplay, so the brush
 * and both opacities are recomputed together on any change. Each dependency property uses the same
 * pattern: a static callback casts the sender and forwards to a protected virtual instance method.
 * An override that skips the base call stops the display from updating for that property.
 */
using Dorvolor.DataTypes.Enumerations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class VolumeIndicator : UserControl
    {
        // IDE-managed methods

        public VolumeIndicator()
        {
            // InitializeComponent creates the named mediumVolumeIndicator and highVolumeIndicator
            // elements, so it must run before anything touches them.
            InitializeComponent();
            // WPF raises no property-changed callback for default values, so without this call the
            // opacities would stay as the XAML left them until the first change; with the defaults
            // this gives Low, a Green brush and both upper levels at 0.3.
            RefreshIndicatorDisplay();
        }

        // Functions

        protected virtual void OnHighVolumeBrushChanged(DependencyPropertyChangedEventArgs e)
        {
            // Any brush change refreshes the whole display, so CurrentVolumeBrush always follows
            // the brush of the active level; changing the brush of an inactive level just
            // reassigns the same current brush.
            RefreshIndicatorDisplay();
        }

        /// <summary>
        /// Dimmed levels take the new opacity at once; the value goes straight to Opacity with no
        /// range check in this class.
        /// </summary>
        protected virtual void OnInactiveVolumeLevelOpacityChanged(DependencyPropertyChangedEventArgs e)
        {
            RefreshIndicatorDisplay();
        }

        protected virtual void OnLowVolumeBrushChanged(DependencyPropertyChangedEventArgs e)
        {
            RefreshIndicatorDisplay();
        }

        protected virtual void OnMediumVolumeBrushChanged(DependencyPropertyChangedEventArgs e)
        {
            RefreshIndicatorDisplay();
        }

        protected virtual void OnVolumeLevelChanged(DependencyPropertyChangedEventArgs e)
        {
            RefreshIndicatorDisplay();
        }

        // Support

        private void RefreshIndicatorDisplay()
        {
            // Only Low, Medium and High are handled; with no default branch, any other value
            // leaves the brush and opacities as they were.
            switch (VolumeLevel)
            {
                case VolumeLevel.Low:
                    SetCurrentVolumeBrush(LowVolumeBrush);
                    // The low indicator element is never touched in this method, so its opacity
                    // stays whatever the XAML gives it at every level.
                    mediumVolumeIndicator.Opacity
                        = highVolumeIndicator.Opacity
                        = InactiveVolumeLevelOpacity;
                    break;

                // With the defaults, Medium gives a Yellow current brush, the medium element at 1
                // and the high element at 0.3.
                case VolumeLevel.Medium:
                    SetCurrentVolumeBrush(MediumVolumeBrush);
                    // Set back to 1 explicitly because an earlier Low state may have dimmed it.
                    mediumVolumeIndicator.Opacity = 1;
                    highVolumeIndicator.Opacity = InactiveVolumeLevelOpacity;
                    break;

                case VolumeLevel.High:
                    SetCurrentVolumeBrush(HighVolumeBrush);
                    mediumVolumeIndicator.Opacity
                        = highVolumeIndicator.Opacity
                        = 1;
                    break;
            }
        }

        // Dependency Properties

        // VolumeLevel

        /// <summary>
        /// Gets or sets the volume level shown by the indicator.
        /// </summary>
        public VolumeLevel VolumeLevel
        {
            get { return (VolumeLevel)GetValue(VolumeLevelProperty); }
            set { SetValue(VolumeLevelProperty, value); }
        }

        /// <summary>
        /// Registered in the metadata below and always called with an instance of this class or a
        /// subclass, so the cast holds.
        /// </summary>
        private static void OnVolumeLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VolumeIndicator)d).OnVolumeLevelChanged(e);
        }

        /// <summary>
        /// The Low default matches the Green default of CurrentVolumeBrush, so the two agree before
        /// any change arrives.
        /// </summary>
        public static readonly DependencyProperty VolumeLevelProperty
            = DependencyProperty.Register("VolumeLevel",
                typeof(VolumeLevel),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(VolumeLevel.Low,
                    new PropertyChangedCallback(OnVolumeLevelChanged)));

        // LowVolumeBrush

        /// <summary>
        /// Gets or sets the brush used to draw the gauge for a low volume.
        /// </summary>
        public Brush LowVolumeBrush
        {
            get { return (Brush)GetValue(LowVolumeBrushProperty); }
            set { SetValue(LowVolumeBrushProperty, value); }
        }

        private static void OnLowVolumeBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VolumeIndicator)d).OnLowVolumeBrushChanged(e);
        }

        public static readonly DependencyProperty LowVolumeBrushProperty
            = DependencyProperty.Register("LowVolumeBrush",
                typeof(Brush),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(Brushes.Green,
                    new PropertyChangedCallback(OnLowVolumeBrushChanged)));

        // MediumVolumeBrush

        /// <summary>
        /// Gets or sets the brush used to draw the gauge for a medium volume.
        /// </summary>
        public Brush MediumVolumeBrush
        {
            get { return (Brush)GetValue(MediumVolumeBrushProperty); }
            set { SetValue(MediumVolumeBrushProperty, value); }
        }

        private static void OnMediumVolumeBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VolumeIndicator)d).OnMediumVolumeBrushChanged(e);
        }

        public static readonly DependencyProperty MediumVolumeBrushProperty
            = DependencyProperty.Register("MediumVolumeBrush",
                typeof(Brush),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(Brushes.Yellow,
                    new PropertyChangedCallback(OnMediumVolumeBrushChanged)));

        // HighVolumeBrush

        /// <summary>
        /// Gets or sets the brush used to draw the gauge for a high volume.
        /// </summary>
        public Brush HighVolumeBrush
        {
            get { return (Brush)GetValue(HighVolumeBrushProperty); }
            set { SetValue(HighVolumeBrushProperty, value); }
        }

        private static void OnHighVolumeBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VolumeIndicator)d).OnHighVolumeBrushChanged(e);
        }

        public static readonly DependencyProperty HighVolumeBrushProperty
            = DependencyProperty.Register("HighVolumeBrush",
                typeof(Brush),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(Brushes.Red,
                    new PropertyChangedCallback(OnHighVolumeBrushChanged)));

        // CurrentVolumeBrush

        /// <summary>
        /// Gets the brush for the current volume level.
        /// </summary>
        public Brush CurrentVolumeBrush
        {
            // There is no setter: the property is registered read-only with a private key, so
            // outside code can read or bind to it, but only this class and its subclasses can set
            // it through SetCurrentVolumeBrush.
            get { return (Brush)GetValue(CurrentVolumeBrushProperty); }
        }

        protected void SetCurrentVolumeBrush(Brush value)
        {
            SetValue(CurrentVolumeBrushPropertyKey, value);
        }

        private static readonly DependencyPropertyKey CurrentVolumeBrushPropertyKey
            = DependencyProperty.RegisterReadOnly("CurrentVolumeBrush",
                typeof(Brush),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(Brushes.Green));

        /// <summary>
        /// The public identifier comes from the key, which allows GetValue and bindings without
        /// giving write access.
        /// </summary>
        public static readonly DependencyProperty CurrentVolumeBrushProperty = CurrentVolumeBrushPropertyKey.DependencyProperty;


        // InactiveVolumeLevelOpacity

        /// <summary>
        /// Gets or sets the opacity of the volume levels that are not active.
        /// </summary>
        public double InactiveVolumeLevelOpacity
        {
            get { return (double)GetValue(InactiveVolumeLevelOpacityProperty); }
            set { SetValue(InactiveVolumeLevelOpacityProperty, value); }
        }

        private static void OnInactiveVolumeLevelOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VolumeIndicator)d).OnInactiveVolumeLevelOpacityChanged(e);
        }

        /// <summary>
        /// The default of 0.3 is the opacity given to the levels above the current one.
        /// </summary>
        public static readonly DependencyProperty InactiveVolumeLevelOpacityProperty
            = DependencyProperty.Register("InactiveVolumeLevelOpacity",
                typeof(double),
                typeof(VolumeIndicator),
                new FrameworkPropertyMetadata(0.3,
                    new PropertyChangedCallback(OnInactiveVolumeLevelOpacityChanged)));

    }
}
