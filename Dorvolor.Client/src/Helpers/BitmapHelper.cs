using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Printing;
using System.Drawing.Imaging;

namespace Dorvolor.Client.Helpers
{
    public static class BitmapHelper
    {
        /// <summary>
        /// Converts a visual to a bitmap and stores that bitmap in a byte array.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="encoder">The encoder.</param>
        /// <returns></returns>
        public static byte[] ConvertVisualToBitmap(FrameworkElement visual, BitmapEncoder encoder)
        {
            byte[] bitmapArray = null;

            // Both the visual and the encoder are required.
            if (visual == null ||
                encoder == null)
            {
                throw new ArgumentNullException("Conversion must have a visual and an encoder");
            }

            // Save current canvas transform(hold on to old values
            int height = (int)visual.ActualHeight;
            // Size comes from the current layout, with fractional pixels truncated. A visual that
            // has not been laid out has size 0, and the bitmap constructor rejects that.
            int width = (int)visual.ActualWidth;
            var margin = visual.Margin;
            Transform transform = visual.LayoutTransform;
            //rest stuff
            visual.Margin = new Thickness(0, 0, margin.Right-margin.Left, margin.Bottom-margin.Top);//get rid of blank space we care about bottom right of before
            // The margin and layout transform are cleared so the content renders unscaled from the
            // origin. Both are restored after encoding.
            visual.LayoutTransform = null;

            // fix margin offset as well
            Size size = new Size(width, height);
            // Re-measures and arranges at the saved size so the cleared margin and transform apply
            // before rendering.
            visual.Measure(size);
            visual.Arrange(new Rect(size));

            // Convert to bitmap
            RenderTargetBitmap currentBitmap = new RenderTargetBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32);
            // At 96 DPI, one bitmap pixel equals one device-independent unit.
            currentBitmap.Render(visual);

            using (MemoryStream stream = new MemoryStream())
            {
                BitmapFrame frame = BitmapFrame.Create(currentBitmap);

                // The frame is added to the caller's encoder, and a WPF encoder can be saved only
                // once, so each call needs a fresh encoder.
                encoder.Frames.Add(frame);
                encoder.Save(stream);

                // It's not elegant or particularly cost-efficient, but the fastest way to copy (072010)
                bitmapArray = new byte[stream.Length];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(bitmapArray, 0, (int)stream.Length);
            }

            //Set the canvas transform back to what it was
            visual.Margin = margin;
            visual.LayoutTransform = transform;
            
            return bitmapArray;
        }
    }
}
