// Stand-in for the LEADTOOLS geometry and combine commands (Leadtools.ImageProcessing), written
// from their callers in ImagingLibrary (RasterImageEditor) and MelsaFen: each Run changes the
// image's pixels, resizing and turning through System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Leadtools.ImageProcessing
{
    public abstract class RasterCommand
    {
        public void Run(RasterImage image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            RunCommand(image);
        }

        protected abstract void RunCommand(RasterImage image);
    }

    public class SizeCommand : RasterCommand
    {
        public SizeCommand(int width, int height, RasterSizeFlags flags)
        {
            Width = width;
            Height = height;
            Flags = flags;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public RasterSizeFlags Flags { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            using (var source = image.ToBitmap())
            using (var target = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(target))
            using (var attributes = new ImageAttributes())
            {
                graphics.InterpolationMode = (Flags & RasterSizeFlags.Bicubic) != 0 ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Mirrored edges keep the border pixels from blending with transparent black.
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(source, new Rectangle(0, 0, Width, Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                image.Replace(target);
            }
        }
    }

    [Flags]
    public enum RotateCommandFlags
    {
        None = 0,
        Resize = 1
    }

    public class RotateCommand : RasterCommand
    {
        public RotateCommand(int angle, RotateCommandFlags flags, RasterColor fillColor)
        {
            Angle = angle;
            Flags = flags;
            FillColor = fillColor;
        }

        /// <summary>Hundredths of a degree, clockwise.</summary>
        public int Angle { get; set; }

        public RotateCommandFlags Flags { get; set; }

        /// <summary>The color of the corners the turned image doesn't cover.</summary>
        public RasterColor FillColor { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var radians = Angle / 100.0 * Math.PI / 180;
            int width = image.Width, height = image.Height;
            if ((Flags & RotateCommandFlags.Resize) != 0)
            {
                var cos = Math.Abs(Math.Cos(radians));
                var sin = Math.Abs(Math.Sin(radians));
                width = (int)Math.Ceiling(image.Width * cos + image.Height * sin - 1e-9);
                height = (int)Math.Ceiling(image.Width * sin + image.Height * cos - 1e-9);
            }

            using (var source = image.ToBitmap())
            using (var target = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(target))
            {
                graphics.Clear(System.Drawing.Color.FromArgb(255, FillColor.R, FillColor.G, FillColor.B));
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.TranslateTransform(width / 2f, height / 2f);
                graphics.RotateTransform(Angle / 100f);
                graphics.TranslateTransform(-image.Width / 2f, -image.Height / 2f);
                graphics.DrawImage(source, 0, 0, image.Width, image.Height);
                image.Replace(target);
            }
        }
    }

    public class FlipCommand : RasterCommand
    {
        /// <summary>A horizontal flip swaps left and right (a mirror); otherwise top and bottom swap.</summary>
        public FlipCommand(bool horizontal)
        {
            Horizontal = horizontal;
        }

        public bool Horizontal { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var pixels = new byte[image.Pixels.Length];
            for (var y = 0; y < image.Height; y++)
            {
                for (var x = 0; x < image.Width; x++)
                {
                    var from = Horizontal ? (y * image.Width + image.Width - 1 - x) * 4 : ((image.Height - 1 - y) * image.Width + x) * 4;
                    Buffer.BlockCopy(image.Pixels, from, pixels, (y * image.Width + x) * 4, 4);
                }
            }
            image.Replace(pixels, image.Width, image.Height);
        }
    }

    public class CropCommand : RasterCommand
    {
        /// <summary>The part of the image that is kept; what lies outside the image is left out.</summary>
        public Rectangle Rectangle { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var area = Rectangle.Intersect(Rectangle, new Rectangle(0, 0, image.Width, image.Height));
            var pixels = new byte[area.Width * area.Height * 4];
            for (var y = 0; y < area.Height; y++)
            {
                Buffer.BlockCopy(image.Pixels, ((area.Y + y) * image.Width + area.X) * 4, pixels, y * area.Width * 4, area.Width * 4);
            }
            image.Replace(pixels, area.Width, area.Height);
        }
    }

    public class FillCommand : RasterCommand
    {
        public FillCommand(RasterColor color)
        {
            Color = color;
        }

        public RasterColor Color { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var color = Color;
            image.Transform((ref int r, ref int g, ref int b) =>
            {
                r = color.R;
                g = color.G;
                b = color.B;
            });
        }
    }

    [Flags]
    public enum CombineFastCommandFlags
    {
        None = 0,
        /// <summary>The destination's pixels count as zero, so the source replaces them.</summary>
        DestinationZero = 1,
        OperationOr = 2
    }

    /// <summary>Combines the image it runs on (the source) into DestinationImage, pixel by pixel.</summary>
    public class CombineFastCommand : RasterCommand
    {
        public RasterImage DestinationImage { get; set; }

        /// <summary>Where the source goes in the destination; only the part inside both images is combined.</summary>
        public Rectangle DestinationRectangle { get; set; }

        /// <summary>The source pixel that lands on the rectangle's corner.</summary>
        public Point SourcePoint { get; set; }

        public CombineFastCommandFlags Flags { get; set; }

        protected override void RunCommand(RasterImage image)
        {
            var destination = DestinationImage;
            var area = Rectangle.Intersect(DestinationRectangle, new Rectangle(0, 0, destination.Width, destination.Height));
            for (var y = area.Top; y < area.Bottom; y++)
            {
                var sourceY = SourcePoint.Y + y - DestinationRectangle.Y;
                for (var x = area.Left; x < area.Right; x++)
                {
                    var sourceX = SourcePoint.X + x - DestinationRectangle.X;
                    if (sourceX < 0 || sourceY < 0 || sourceX >= image.Width || sourceY >= image.Height)
                    {
                        continue;
                    }
                    var to = (y * destination.Width + x) * 4;
                    var from = (sourceY * image.Width + sourceX) * 4;
                    for (var channel = 0; channel < 4; channel++)
                    {
                        var target = (Flags & CombineFastCommandFlags.DestinationZero) != 0 ? (byte)0 : destination.Pixels[to + channel];
                        var value = image.Pixels[from + channel];
                        destination.Pixels[to + channel] = (Flags & CombineFastCommandFlags.OperationOr) != 0 ? (byte)(target | value) : value;
                    }
                }
            }
        }
    }
}
