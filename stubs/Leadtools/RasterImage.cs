// Stand-in for the LEADTOOLS core types (Leadtools: RasterImage, RasterColor, RasterSupport and
// their enumerations), written from their callers in ImagingLibrary (RasterImageEditor) and
// MelsaFen. A RasterImage holds its pixels as 32-bit BGRA in memory, with the bit depth and
// resolution of the image it came from, and an optional elliptic region that the color commands
// keep to. RasterSupport.Unlock accepts no key: every feature stays locked, and no member here
// needs one.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Leadtools
{
    public enum RasterSupportType
    {
        Medical
    }

    public enum RasterMemoryFlags
    {
        Conventional
    }

    public enum RasterByteOrder
    {
        Bgr
    }

    public enum RasterViewPerspective
    {
        TopLeft
    }

    public enum RasterRegionCombineMode
    {
        Set
    }

    [Flags]
    public enum RasterSizeFlags
    {
        None = 0,
        Bicubic = 1
    }

    public enum RasterImageFormat
    {
        Jpeg
    }

    public static class RasterSupport
    {
        /// <summary>Unlocks a toolkit feature with its key; this stand-in accepts no key.</summary>
        public static void Unlock(RasterSupportType type, string key)
        {
        }
    }

    public struct RasterColor
    {
        public RasterColor(Color color)
            : this()
        {
            R = color.R;
            G = color.G;
            B = color.B;
        }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static RasterColor FromGdiPlusColor(Color color)
        {
            return new RasterColor(color);
        }
    }

    /// <summary>Changes one pixel's channels in place; the results are clipped to 0..255.</summary>
    internal delegate void PixelTransform(ref int r, ref int g, ref int b);

    public class RasterImage : IDisposable
    {
        private readonly RasterColor[] _palette;
        private Rectangle? _ellipse;

        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order, RasterViewPerspective viewPerspective, RasterColor[] palette, IntPtr userData, long userDataLength)
            : this(new byte[width * height * 4], width, height, bitsPerPixel, 96, 96)
        {
            _palette = palette;
        }

        internal RasterImage(byte[] pixels, int width, int height, int bitsPerPixel, int xResolution, int yResolution)
        {
            Pixels = pixels;
            Width = width;
            Height = height;
            BitsPerPixel = bitsPerPixel;
            XResolution = xResolution;
            YResolution = yResolution;
        }

        /// <summary>The pixels, four bytes each (blue, green, red, alpha), row after row.</summary>
        internal byte[] Pixels { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int ImageWidth
        {
            get { return Width; }
        }

        public int ImageHeight
        {
            get { return Height; }
        }

        public int BitsPerPixel { get; private set; }

        public RasterByteOrder Order
        {
            get { return RasterByteOrder.Bgr; }
        }

        public RasterViewPerspective ViewPerspective
        {
            get { return RasterViewPerspective.TopLeft; }
        }

        public int XResolution { get; set; }

        public int YResolution { get; set; }

        /// <summary>The palette of an image that has one; null for images of more than 8 bits a pixel.</summary>
        public RasterColor[] GetPalette()
        {
            return _palette;
        }

        /// <summary>Makes the ellipse inside the bounds the image's region.</summary>
        public void AddEllipseToRegion(object xform, Rectangle bounds, RasterRegionCombineMode combineMode)
        {
            _ellipse = bounds;
        }

        /// <summary>The pixels stay in memory, so they need no locking.</summary>
        public void Access()
        {
        }

        public void Release()
        {
        }

        public void Dispose()
        {
            Pixels = null;
        }

        internal bool IsInRegion(int x, int y)
        {
            if (_ellipse == null)
            {
                return true;
            }
            var bounds = _ellipse.Value;
            var dx = (x + 0.5 - bounds.X - bounds.Width / 2.0) / (bounds.Width / 2.0);
            var dy = (y + 0.5 - bounds.Y - bounds.Height / 2.0) / (bounds.Height / 2.0);
            return dx * dx + dy * dy <= 1;
        }

        /// <summary>Runs the transform on every pixel of the region (of the whole image when there is none).</summary>
        internal void Transform(PixelTransform transform)
        {
            for (var y = 0; y < Height; y++)
            {
                for (var x = 0; x < Width; x++)
                {
                    if (!IsInRegion(x, y))
                    {
                        continue;
                    }
                    var i = (y * Width + x) * 4;
                    int b = Pixels[i], g = Pixels[i + 1], r = Pixels[i + 2];
                    transform(ref r, ref g, ref b);
                    Pixels[i] = Clip(b);
                    Pixels[i + 1] = Clip(g);
                    Pixels[i + 2] = Clip(r);
                }
            }
        }

        /// <summary>Maps each channel of each pixel in the region through the table.</summary>
        internal void ApplyTable(byte[] table)
        {
            Transform((ref int r, ref int g, ref int b) =>
            {
                r = table[r];
                g = table[g];
                b = table[b];
            });
        }

        internal static byte Clip(double value)
        {
            return (byte)Math.Max(0, Math.Min(255, Math.Round(value)));
        }

        /// <summary>Gives the image new pixels of a new size; a region no longer applies.</summary>
        internal void Replace(byte[] pixels, int width, int height)
        {
            Pixels = pixels;
            Width = width;
            Height = height;
            _ellipse = null;
        }

        internal static RasterImage FromBitmap(Bitmap bitmap)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new byte[bitmap.Width * bitmap.Height * 4];
            for (var y = 0; y < bitmap.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * bitmap.Width * 4, bitmap.Width * 4);
            }
            bitmap.UnlockBits(data);
            return new RasterImage(pixels, bitmap.Width, bitmap.Height, Image.GetPixelFormatSize(bitmap.PixelFormat),
                (int)Math.Round(bitmap.HorizontalResolution), (int)Math.Round(bitmap.VerticalResolution));
        }

        internal Bitmap ToBitmap()
        {
            var bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (var y = 0; y < Height; y++)
            {
                Marshal.Copy(Pixels, y * Width * 4, data.Scan0 + y * data.Stride, Width * 4);
            }
            bitmap.UnlockBits(data);
            bitmap.SetResolution(XResolution, YResolution);
            return bitmap;
        }

        /// <summary>Takes the pixels of a bitmap drawn from this image, such as a resized or turned copy.</summary>
        internal void Replace(Bitmap bitmap)
        {
            using (var image = FromBitmap(bitmap))
            {
                Replace(image.Pixels, image.Width, image.Height);
            }
        }
    }
}
