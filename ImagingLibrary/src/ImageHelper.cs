using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ImagingLibrary
{
    /// <summary>
    /// Pixel operations on 32-bit BGRA bitmaps, done in place, that the edge detectors run before
    /// and after their filters.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Sets blue, green and red to the pixel's luminance (0.299 R + 0.587 G + 0.114 B); alpha
        /// stays.
        /// </summary>
        public static void ConvertToGrayscale(WriteableBitmap bitmap)
        {
            ChangePixels(bitmap, (pixels, index) =>
            {
                byte gray = (byte)Math.Round(0.114 * pixels[index] + 0.587 * pixels[index + 1] + 0.299 * pixels[index + 2]);
                pixels[index] = gray;
                pixels[index + 1] = gray;
                pixels[index + 2] = gray;
            });
        }

        /// <summary>
        /// Inverts blue, green and red; alpha stays.
        /// </summary>
        public static void ImageNegative(WriteableBitmap bitmap)
        {
            ChangePixels(bitmap, (pixels, index) =>
            {
                pixels[index] = (byte)(255 - pixels[index]);
                pixels[index + 1] = (byte)(255 - pixels[index + 1]);
                pixels[index + 2] = (byte)(255 - pixels[index + 2]);
            });
        }

        /// <summary>
        /// 3x3 Gaussian blur (weights 1 2 1, 2 4 2, 1 2 1).
        /// </summary>
        public static void GaussianBlur(WriteableBitmap bitmap)
        {
            ApplyKernel(bitmap, new int[,] { { 1, 2, 1 }, { 2, 4, 2 }, { 1, 2, 1 } });
        }

        /// <summary>
        /// Stronger 5x5 Gaussian blur (sigma about 1.4) that takes out noise before gradients are
        /// measured.
        /// </summary>
        public static void NoiseReduction(WriteableBitmap bitmap)
        {
            ApplyKernel(bitmap, new int[,] {
                { 2, 4, 5, 4, 2 },
                { 4, 9, 12, 9, 4 },
                { 5, 12, 15, 12, 5 },
                { 4, 9, 12, 9, 4 },
                { 2, 4, 5, 4, 2 } });
        }

        private static void ApplyKernel(WriteableBitmap bitmap, int[,] kernel)
        {
            ConvolutionFilter filter = new ConvolutionFilter(kernel.GetLength(0), kernel.GetLength(1));
            filter.Matrix = kernel;
            filter.ApplyFilter(bitmap);
        }

        private static void ChangePixels(WriteableBitmap bitmap, Action<byte[], int> change)
        {
            Int32Rect rect = new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            int stride = rect.Width * bytesPerPixel;

            byte[] pixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            bitmap.CopyPixels(rect, pixels, stride, 0);
            for (int index = 0; index < pixels.Length; index += bytesPerPixel)
            {
                change(pixels, index);
            }
            bitmap.WritePixels(rect, pixels, stride, 0);
        }
    }
}
