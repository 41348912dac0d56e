// Stand-in for the LEADTOOLS codecs (Leadtools.Codecs), written from their callers in
// ImagingLibrary (RasterImageEditor) and MelsaFen: files are read and written through
// System.Drawing, so the formats are those it knows (JPEG, PNG, BMP, GIF, TIFF), whatever a file's
// extension.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Leadtools.Codecs
{
    public struct CodecsThumbnailOptions
    {
        /// <summary>A 128 by 128 pixel thumbnail, resampled, keeping its aspect ratio.</summary>
        public static CodecsThumbnailOptions Default
        {
            get { return new CodecsThumbnailOptions { Width = 128, Height = 128, Resample = true, MaintainAspectRatio = true }; }
        }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>Resampled thumbnails are smoothed; others take the nearest pixels.</summary>
        public bool Resample { get; set; }

        public bool MaintainAspectRatio { get; set; }

        /// <summary>Whether a stamp stored in the file is used; the thumbnail is always made from the image here.</summary>
        public bool LoadStamp { get; set; }
    }

    public class RasterCodecs
    {
        public static void Startup()
        {
        }

        public RasterImage Load(string fileName)
        {
            using (var bitmap = new Bitmap(fileName))
            {
                return RasterImage.FromBitmap(bitmap);
            }
        }

        /// <summary>A thumbnail of the file's image, within the options' size.</summary>
        public RasterImage ReadThumbnail(string fileName, CodecsThumbnailOptions options, int pageNumber)
        {
            using (var bitmap = new Bitmap(fileName))
            {
                int width = options.Width, height = options.Height;
                if (options.MaintainAspectRatio)
                {
                    var scale = System.Math.Min((double)width / bitmap.Width, (double)height / bitmap.Height);
                    width = System.Math.Max(1, (int)System.Math.Round(bitmap.Width * scale));
                    height = System.Math.Max(1, (int)System.Math.Round(bitmap.Height * scale));
                }
                using (var thumbnail = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    using (var graphics = Graphics.FromImage(thumbnail))
                    {
                        graphics.InterpolationMode = options.Resample ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                        graphics.DrawImage(bitmap, 0, 0, width, height);
                    }
                    var image = RasterImage.FromBitmap(thumbnail);
                    image.XResolution = (int)System.Math.Round(bitmap.HorizontalResolution);
                    image.YResolution = (int)System.Math.Round(bitmap.VerticalResolution);
                    return image;
                }
            }
        }

        /// <summary>Writes the image as a JPEG, the one format its callers ask for.</summary>
        public void Save(RasterImage image, Stream stream, RasterImageFormat format, int bitsPerPixel)
        {
            using (var bitmap = image.ToBitmap())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
            }
        }

        public void Save(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel)
        {
            using (var stream = File.Create(fileName))
            {
                Save(image, stream, format, bitsPerPixel);
            }
        }
    }
}
