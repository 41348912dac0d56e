/*
 * WPF value converters that map a bool or a nullable bool to one of two or three fixed values of
 * type T, and map those values back. NullableBoolToValueConverter keeps a separate value for null,
 * while BoolToValueConverter treats null as false. The derived classes only fill TrueValue,
 * FalseValue and, for the brush converter, NullValue in their constructors, using display text,
 * icons or gradient brushes.
 */
namespace Biometrics.BiometricsGUI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class NullableBoolToValueConverter<T> : IValueConverter
    {
        protected T FalseValue { get; set; }

        protected T TrueValue { get; set; }

        protected T NullValue { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-null value that is not a bool makes the cast throw InvalidCastException.
            return value == null ? NullValue : (bool)value ? TrueValue : FalseValue;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse lookup by equality: null or the NullValue gives null, TrueValue gives true,
            // and any other value gives false, boxed as object.
            return value == null || value.Equals(NullValue) ? null : (object)value.Equals(TrueValue);
        }
    }

    public class BoolToValueConverter<T> : NullableBoolToValueConverter<T>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null maps to FalseValue, so a missing value shows the same as false and NullValue is
            // never used.
            return value == null ? FalseValue : (bool)value ? TrueValue : FalseValue;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a value equal to TrueValue gives true; for BoolToFingerprintAddReplaceText,
            // "Replace" gives true, while "Add" or null gives false.
            return (value != null && value.Equals(TrueValue));
        }
    }

    public class BoolToFingerprintFoundText : BoolToValueConverter<string>
    {
        public BoolToFingerprintFoundText()
        {
            this.TrueValue = "Print Found";
            this.FalseValue = "No print found";
        }
    }

    public class BoolToFingerprintAddReplaceText : BoolToValueConverter<string>
    {
        public BoolToFingerprintAddReplaceText()
        {
            this.TrueValue = "Replace";
            this.FalseValue = "Add";
        }
    }

    public class BoolToFingerprintFoundIcon : BoolToValueConverter<ImageSource>
    {
        public BoolToFingerprintFoundIcon()
        {
            // Pack URIs to icons in the Biometrics assembly's resources; each converter instance
            // loads its own pair.
            var yesFingerIcon = new BitmapImage(new Uri("/Biometrics;component/Resources/FingerPrint.ico", UriKind.RelativeOrAbsolute));
            var noFingerIcon = new BitmapImage(new Uri("/Biometrics;component/Resources/FingerPrint-Empty.ico", UriKind.RelativeOrAbsolute));
            this.TrueValue = yesFingerIcon;
            this.FalseValue = noFingerIcon;
        }
    }

    public class BoolToBrushConverter : NullableBoolToValueConverter<RadialGradientBrush>
    {
        public BoolToBrushConverter()
        {
            // Each brush runs from a light centre colour at offset 0 to a dark edge colour at
            // offset 1, centred in the element with radii of half its size: green for true, red
            // for false and grey for null.
            this.TrueValue = new RadialGradientBrush(
                                      new GradientStopCollection
                                      {
                                          new GradientStop { Color = Color.FromArgb(255, 50, 205, 50), Offset = 0.0 }, // Lime Green
                                          new GradientStop { Color = Color.FromArgb(255, 0, 100, 0), Offset = 1.0 }, // Dark Green
                                      })
            {
                GradientOrigin = new System.Windows.Point(0.5, 0.5),
                Center = new System.Windows.Point(0.5, 0.5),
                RadiusX = 0.5,
                RadiusY = 0.5
            };
            this.FalseValue = new RadialGradientBrush(
                                      new GradientStopCollection
                                      {
                                          new GradientStop { Color = Color.FromArgb(255, 255, 126, 126), Offset = 0.0 },
                                          new GradientStop { Color = Color.FromArgb(255, 139, 0, 0), Offset = 1.0 }, 
                                      })
            {
                GradientOrigin = new System.Windows.Point(0.5, 0.5),
                Center = new System.Windows.Point(0.5, 0.5),
                RadiusX = 0.5,
                RadiusY = 0.5
            };
            this.NullValue = new RadialGradientBrush(
                                      new GradientStopCollection
                                      {
                                          new GradientStop { Color = Color.FromArgb(255, 220, 220, 220), Offset = 0.0 }, // Gainsboro
                                          new GradientStop { Color = Color.FromArgb(255, 100, 100, 100), Offset = 1.0 },
                                      })
            {
                GradientOrigin = new System.Windows.Point(0.5, 0.5),
                Center = new System.Windows.Point(0.5, 0.5),
                RadiusX = 0.5,
                RadiusY = 0.5
            };
        }
    }
}
