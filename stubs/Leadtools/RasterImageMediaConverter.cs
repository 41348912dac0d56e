// Stand-in for the LEADTOOLS WPF converter (Leadtools.Windows.Media), written from its callers in
// ImagingLibrary (RasterImageEditor) and MelsaFen: it copies a WPF bitmap's pixels into a
// RasterImage and back, keeping the resolution.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Leadtools.Windows.Media
{
    public enum RasterImageMediaConverterToFlags
    {
        None
    }

    [Flags]
    public enum RasterImageMediaConverterFromFlags
    {
        None = 0,
        /// <summary>Keeps the image's view perspective; a stand-in image is always top-left.</summary>
        RetainRasterViewPerspective = 1
    }

    public static class RasterImageMediaConverter
    {
        public static RasterImage ConvertTo(ImageSource source, RasterImageMediaConverterToFlags flags)
        {
            var bitmap = source as BitmapSource;
            if (bitmap == null)
            {
                throw new ArgumentException("Only a bitmap image can be converted.", "source");
            }
            var converted = new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);
            var pixels = new byte[converted.PixelWidth * converted.PixelHeight * 4];
            converted.CopyPixels(pixels, converted.PixelWidth * 4, 0);
            return new RasterImage(pixels, converted.PixelWidth, converted.PixelHeight, bitmap.Format.BitsPerPixel,
                (int)Math.Round(bitmap.DpiX), (int)Math.Round(bitmap.DpiY));
        }

        /// <summary>A Bgra32 bitmap for a 32-bit image, Bgr32 for any other.</summary>
        public static ImageSource ConvertFrom(RasterImage image, RasterImageMediaConverterFromFlags flags)
        {
            var format = image.BitsPerPixel == 32 ? PixelFormats.Bgra32 : PixelFormats.Bgr32;
            return BitmapSource.Create(image.Width, image.Height, image.XResolution > 0 ? image.XResolution : 96, image.YResolution > 0 ? image.YResolution : 96, format, null, image.Pixels, image.Width * 4);
        }
    }
}
