// Stand-in for the LEADTOOLS color commands (Leadtools.ImageProcessing.Color), written from their
// callers in ImagingLibrary (RasterImageEditor) and MelsaFen (image adjustments): each Run changes
// the pixels of the image's region, or of the whole image when it has none. Changes are given
// in thousandths (-1000..1000, 0 leaves the image as it is), gamma in hundredths (100 is 1.0),
// hue in degrees.
using System;

namespace Leadtools.ImageProcessing.Color
{
    internal static class Tables
    {
        /// <summary>Brightness: adds change/1000 of the full scale.</summary>
        internal static byte[] Intensity(int change)
        {
            return Make(v => v + 255.0 * change / 1000);
        }

        /// <summary>Contrast: stretches (positive) or flattens (negative) the levels around mid-gray.</summary>
        internal static byte[] Contrast(int change)
        {
            var factor = change >= 0 ? 1000.0 / Math.Max(1, 1000 - change) : (1000.0 + change) / 1000;
            return Make(v => 127.5 + (v - 127.5) * factor);
        }

        internal static byte[] Make(Func<double, double> map)
        {
            var table = new byte[256];
            for (var v = 0; v < 256; v++)
            {
                table[v] = RasterImage.Clip(map(v));
            }
            return table;
        }
    }

    public class ChangeIntensityCommand : RasterCommand
    {
        public ChangeIntensityCommand(int brightness)
        {
            Brightness = brightness;
        }

        public int Brightness { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            image.ApplyTable(Tables.Intensity(Brightness));
        }
    }

    public class ChangeContrastCommand : RasterCommand
    {
        public ChangeContrastCommand(int contrast)
        {
            Contrast = contrast;
        }

        public int Contrast { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            image.ApplyTable(Tables.Contrast(Contrast));
        }
    }

    public class GammaCorrectCommand : RasterCommand
    {
        /// <summary>Gamma in hundredths: above 100 brightens the middle tones, below darkens them.</summary>
        public GammaCorrectCommand(int gamma)
        {
            Gamma = gamma;
        }

        public int Gamma { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var exponent = 100.0 / Math.Max(1, Gamma);
            image.ApplyTable(Tables.Make(v => 255 * Math.Pow(v / 255, exponent)));
        }
    }

    public class ChangeHueCommand : RasterCommand
    {
        /// <summary>Turns every color's hue by the angle, in degrees.</summary>
        public ChangeHueCommand(int angle)
        {
            Angle = angle;
        }

        public int Angle { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var angle = Angle;
            image.Transform((ref int r, ref int g, ref int b) =>
            {
                double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
                var chroma = max - min;
                if (chroma == 0)
                {
                    return;
                }
                var hue = max == r ? (g - b) / chroma : max == g ? 2 + (b - r) / chroma : 4 + (r - g) / chroma;
                hue = ((hue * 60 + angle) % 360 + 360) % 360 / 60;
                // Back from hue, chroma and the smallest channel.
                var rising = chroma * (1 - Math.Abs(hue % 2 - 1));
                double[] rgb;
                switch ((int)hue)
                {
                    case 0: rgb = new[] { chroma, rising, 0.0 }; break;
                    case 1: rgb = new[] { rising, chroma, 0.0 }; break;
                    case 2: rgb = new[] { 0.0, chroma, rising }; break;
                    case 3: rgb = new[] { 0.0, rising, chroma }; break;
                    case 4: rgb = new[] { rising, 0.0, chroma }; break;
                    default: rgb = new[] { chroma, 0.0, rising }; break;
                }
                r = (int)Math.Round(rgb[0] + min);
                g = (int)Math.Round(rgb[1] + min);
                b = (int)Math.Round(rgb[2] + min);
            });
        }
    }

    public class ChangeSaturationCommand : RasterCommand
    {
        /// <summary>Moves colors away from (positive) or toward (negative) their gray; -1000 gives gray.</summary>
        public ChangeSaturationCommand(int change)
        {
            Change = change;
        }

        public int Change { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var factor = 1 + Change / 1000.0;
            image.Transform((ref int r, ref int g, ref int b) =>
            {
                var gray = 0.299 * r + 0.587 * g + 0.114 * b;
                r = (int)Math.Round(gray + (r - gray) * factor);
                g = (int)Math.Round(gray + (g - gray) * factor);
                b = (int)Math.Round(gray + (b - gray) * factor);
            });
        }
    }

    public class ContrastBrightnessIntensityCommand : RasterCommand
    {
        /// <summary>Contrast and brightness as the commands of those names; intensity scales the result in percent (100 keeps it).</summary>
        public ContrastBrightnessIntensityCommand(int contrast, int brightness, int intensity)
        {
            Contrast = contrast;
            Brightness = brightness;
            Intensity = intensity;
        }

        public int Contrast { get; set; }

        public int Brightness { get; set; }

        public int Intensity { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var contrast = Tables.Contrast(Contrast);
            var brightness = Tables.Intensity(Brightness);
            var intensity = Intensity / 100.0;
            image.ApplyTable(Tables.Make(v => brightness[contrast[(int)v]] * intensity));
        }
    }

    public class RemoveRedEyeCommand : RasterCommand
    {
        /// <summary>
        /// A pixel is red-eye when its red is more than threshold percent of its stronger other
        /// channel; it takes the new color, lightened by lightness percent of that other channel.
        /// </summary>
        public RemoveRedEyeCommand(RasterColor newColor, int threshold, int lightness)
        {
            NewColor = newColor;
            Threshold = threshold;
            Lightness = lightness;
        }

        public RasterColor NewColor { get; set; }

        public int Threshold { get; set; }

        public int Lightness { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var color = NewColor;
            int threshold = Threshold, lightness = Lightness;
            image.Transform((ref int r, ref int g, ref int b) =>
            {
                var other = Math.Max(g, b);
                if (r * 100 <= threshold * other || r < 50)
                {
                    return;
                }
                var light = other * lightness / 100;
                r = color.R + light;
                g = color.G + light;
                b = color.B + light;
            });
        }
    }

    public enum HistogramEqualizeType
    {
        Gray
    }

    public class HistogramEqualizeCommand : RasterCommand
    {
        /// <summary>Gray spreads the gray levels evenly and maps every channel through the same table.</summary>
        public HistogramEqualizeType Type { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var histogram = new long[256];
            long count = 0;
            image.Transform((ref int r, ref int g, ref int b) =>
            {
                histogram[RasterImage.Clip(0.299 * r + 0.587 * g + 0.114 * b)]++;
            });
            foreach (var n in histogram)
            {
                count += n;
            }
            if (count == 0)
            {
                return;
            }
            var table = new byte[256];
            long below = 0;
            for (var v = 0; v < 256; v++)
            {
                below += histogram[v];
                table[v] = RasterImage.Clip(255.0 * below / count);
            }
            image.ApplyTable(table);
        }
    }
}
