/*
 * Picks a brush color from an image by counting the color of every pixel within five pixels of its
 * edges and returning a SolidColorBrush of the most frequent one. The image is first brought to
 * Bgra32 so that each pixel is four bytes in blue, green, red, alpha order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;

namespace Dorvolor.DataTypes.Converters
{
    public class BitmapEdgeToBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Required for design-time work properly
            BitmapSource bitmap = value as BitmapSource;
            if (bitmap == null)
                return Brushes.Transparent;

            if (bitmap.Format != PixelFormats.Bgra32)
                bitmap = new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);

            // Get Edges of Image and calculate the most common color
            int stride = bitmap.PixelWidth * 4; // 32 bpp
            int size = bitmap.PixelHeight * stride;
            byte[] pixels = new byte[size];
            bitmap.CopyPixels(pixels, stride, 0);

            // Keep track of color counts
            Dictionary<Color, int> colorCount = new Dictionary<Color, int>();

            for (int i = 0; i < pixels.Length; i += 4)
            {
                int pixelIndex = i / 4;
                // row holds the x position and col the y position; for a width of 100, byte 1000
                // is pixel 250, giving row 50 and col 2, which lies in the top band and is
                // counted.
                int row = pixelIndex % bitmap.PixelWidth;
                int col = pixelIndex / bitmap.PixelWidth;
                if (row < 5 || row >= bitmap.PixelWidth - 5 || col < 5 || col >= bitmap.PixelHeight - 5) // Get a 5px "border"
                {
                    // The bytes come in B, G, R, A order, so they are reordered into the alpha,
                    // red, green, blue arguments of FromArgb.
                    Color pixelColor = Color.FromArgb(pixels[i + 3], pixels[i + 2], pixels[i + 1], pixels[i]);
                    if (!colorCount.ContainsKey(pixelColor))
                        colorCount[pixelColor] = 0;
                    colorCount[pixelColor]++;
                }
            }

            // The color with the highest count wins; if no pixels were counted, this yields
            // default(Color).
            Color borderColor = colorCount.OrderByDescending(kvp => kvp.Value).Select(kvp => kvp.Key).FirstOrDefault();

            return new SolidColorBrush(borderColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
