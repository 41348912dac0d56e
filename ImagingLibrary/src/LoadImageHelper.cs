using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace ImagingLibrary
{
    /// <summary>
    /// Decodes an image from ImageBytes, or from the file at FilePath when there are no bytes.
    /// The whole image is read at once, so the file is not held open afterwards.
    /// </summary>
    public class LoadImageHelper
    {
        /// <summary>
        /// The file to read; with ImageBytes set it only names the image.
        /// </summary>
        public string FilePath { get; set; }

        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// Width in pixels to decode to, keeping the aspect ratio; 0 decodes at full size and keeps
        /// the metadata.
        /// </summary>
        public int DecodeWidth { get; set; }

        /// <summary>
        /// An external file need not be an image: when it can't be decoded, GetImage returns null.
        /// </summary>
        public bool IsExternalFile { get; set; }

        /// <summary>
        /// Returns null when there are no bytes and no file, and for the single byte with which the
        /// imaging store marks a file that exists but was not sent.
        /// </summary>
        public BitmapFrame GetImage()
        {
            byte[] bytes = ImageBytes;
            if (bytes == null)
            {
                if (String.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
                {
                    return null;
                }
                bytes = File.ReadAllBytes(FilePath);
            }
            if (bytes.Length <= 1)
            {
                return null;
            }

            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    BitmapFrame frame;
                    if (DecodeWidth > 0)
                    {
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.DecodePixelWidth = DecodeWidth;
                        image.StreamSource = stream;
                        image.EndInit();
                        frame = BitmapFrame.Create(image);
                    }
                    else
                    {
                        frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                    frame.Freeze();
                    return frame;
                }
            }
            catch (Exception) when (IsExternalFile)
            {
                return null;
            }
        }
    }
}
