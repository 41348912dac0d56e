// Stand-in for the LEADTOOLS filters (Leadtools.ImageProcessing.Core: median;
// Leadtools.ImageProcessing.Effects: sharpen, emboss), written from their caller in MelsaFen
// (its image enhancements): each Run changes the image's pixels from their neighbours.
using System;

namespace Leadtools.ImageProcessing.Core
{
    public class MedianCommand : RasterCommand
    {
        /// <summary>The side of the square of neighbours whose median each pixel takes.</summary>
        public int Dimension { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            if (Dimension < 1)
            {
                return;
            }
            var source = (byte[])image.Pixels.Clone();
            int width = image.Width, height = image.Height, half = Dimension / 2;
            for (var channel = 0; channel < 3; channel++)
            {
                for (var y = 0; y < height; y++)
                {
                    int top = Math.Max(0, y - half), bottom = Math.Min(height - 1, y - half + Dimension - 1);
                    var histogram = new int[256];
                    int count = 0, median = 0, below = 0;
                    // The window slides right: a column comes in on the right and one leaves on the left.
                    for (var x = half - Dimension + 1; x < width; x++)
                    {
                        var incoming = x - half + Dimension - 1;
                        var outgoing = x - half - 1;
                        for (var row = top; row <= bottom; row++)
                        {
                            if (incoming < width)
                            {
                                var v = source[(row * width + incoming) * 4 + channel];
                                histogram[v]++;
                                count++;
                                below += v < median ? 1 : 0;
                            }
                            if (outgoing >= 0)
                            {
                                var v = source[(row * width + outgoing) * 4 + channel];
                                histogram[v]--;
                                count--;
                                below -= v < median ? 1 : 0;
                            }
                        }
                        if (x < 0)
                        {
                            continue;
                        }
                        // Moves the median to the value at position count / 2 of the sorted window.
                        while (below > count / 2)
                        {
                            median--;
                            below -= histogram[median];
                        }
                        while (below + histogram[median] <= count / 2)
                        {
                            below += histogram[median];
                            median++;
                        }
                        if (image.IsInRegion(x, y))
                        {
                            image.Pixels[(y * width + x) * 4 + channel] = (byte)median;
                        }
                    }
                }
            }
        }
    }
}

namespace Leadtools.ImageProcessing.Effects
{
    public class SharpenCommand : RasterCommand
    {
        /// <summary>-1000..1000: positive sharpens by that many thousandths of each pixel's difference from its neighbours, negative blurs.</summary>
        public int Sharpness { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var source = (byte[])image.Pixels.Clone();
            int width = image.Width, height = image.Height;
            var amount = Sharpness / 1000.0;
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    if (!image.IsInRegion(x, y))
                    {
                        continue;
                    }
                    for (var channel = 0; channel < 3; channel++)
                    {
                        double sum = 0;
                        for (var dy = -1; dy <= 1; dy++)
                        {
                            for (var dx = -1; dx <= 1; dx++)
                            {
                                var nx = Math.Max(0, Math.Min(width - 1, x + dx));
                                var ny = Math.Max(0, Math.Min(height - 1, y + dy));
                                sum += source[(ny * width + nx) * 4 + channel];
                            }
                        }
                        var value = source[(y * width + x) * 4 + channel];
                        image.Pixels[(y * width + x) * 4 + channel] = RasterImage.Clip(value + (value - sum / 9) * amount);
                    }
                }
            }
        }
    }

    public enum EmbossCommandDirection
    {
        North,
        East,
        South,
        West
    }

    public class EmbossCommand : RasterCommand
    {
        /// <summary>The side the light comes from.</summary>
        public EmbossCommandDirection Direction { get; set; }

        /// <summary>The relief's strength: the brightness step toward Direction times Depth/100, around mid-gray.</summary>
        public int Depth { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var source = (byte[])image.Pixels.Clone();
            int width = image.Width, height = image.Height;
            int dx = Direction == EmbossCommandDirection.East ? 1 : Direction == EmbossCommandDirection.West ? -1 : 0;
            int dy = Direction == EmbossCommandDirection.South ? 1 : Direction == EmbossCommandDirection.North ? -1 : 0;
            Func<int, int, double> gray = (x, y) =>
            {
                var i = (Math.Max(0, Math.Min(height - 1, y)) * width + Math.Max(0, Math.Min(width - 1, x))) * 4;
                return 0.114 * source[i] + 0.587 * source[i + 1] + 0.299 * source[i + 2];
            };
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    if (!image.IsInRegion(x, y))
                    {
                        continue;
                    }
                    var level = RasterImage.Clip(128 + (gray(x + dx, y + dy) - gray(x - dx, y - dy)) * Depth / 100.0);
                    var i = (y * width + x) * 4;
                    image.Pixels[i] = image.Pixels[i + 1] = image.Pixels[i + 2] = level;
                }
            }
        }
    }
}
