/*
 * Turns a Notification into an image source for a binding. A parseable ImageUrl is returned as a
 * Uri. Otherwise non-empty ImageBytes are decoded into a frozen BitmapImage. In every other case
 * DependencyProperty.UnsetValue is returned, so the binding falls back to its fallback or default
 * value. ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace Dorvolor.Client.Controls.ClientControls
{
    class NotificaitonToImageSourceConverter : IValueConverter
    {
        private BitmapImage ConvertToImage(byte[] imageData)
        {
            BitmapImage bitmap = new BitmapImage();
            using (MemoryStream memoryStream = new MemoryStream(imageData))
            {
                memoryStream.Position = 0;
                bitmap.BeginInit();
                bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad decodes the whole stream during EndInit, so the bitmap stays usable after
                // the using block disposes the MemoryStream.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = null;
                bitmap.StreamSource = memoryStream;
                bitmap.EndInit();
            }

            // Freezing makes the bitmap read-only, which lets it be shared across threads.
            bitmap.Freeze();

            return bitmap;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Notification notification = value as Notification;
            if (notification == null)
                return System.Windows.DependencyProperty.UnsetValue;

            Uri imageUri;
            // A URL that parses is used even when ImageBytes are also present.
            if (!string.IsNullOrWhiteSpace(notification.ImageUrl) && Uri.TryCreate(notification.ImageUrl, UriKind.RelativeOrAbsolute, out imageUri))
                return imageUri;

            if (notification.ImageBytes == null || notification.ImageBytes.Length == 0)
                return System.Windows.DependencyProperty.UnsetValue;

            return ConvertToImage(notification.ImageBytes);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
