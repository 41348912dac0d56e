// Stand-in for WpfAnimatedGif's ImageBehavior, written from its callers in Dorvolor.Client.Login
// (the login windows' animated logo): SetAnimatedSource shows an image and, when it is a GIF with
// several frames, plays them in a loop with each frame's own delay.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        public static readonly DependencyProperty AnimatedSourceProperty = DependencyProperty.RegisterAttached(
            "AnimatedSource", typeof(ImageSource), typeof(ImageBehavior), new PropertyMetadata(null, OnAnimatedSourceChanged));

        public static void SetAnimatedSource(Image obj, ImageSource value)
        {
            obj.SetValue(AnimatedSourceProperty, value);
        }

        private static void OnAnimatedSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (Image)d;
            image.BeginAnimation(Image.SourceProperty, null);
            var source = e.NewValue as ImageSource;
            image.Source = source;

            var animation = GetAnimation(source as BitmapSource);
            if (animation != null)
            {
                image.BeginAnimation(Image.SourceProperty, animation);
            }
        }

        /// <summary>
        /// Builds the frame animation of a GIF; null when the image isn't a GIF of several frames.
        /// Each frame is drawn over the ones before it at its own offset.
        /// </summary>
        private static ObjectAnimationUsingKeyFrames GetAnimation(BitmapSource source)
        {
            var decoder = GetDecoder(source) as GifBitmapDecoder;
            if (decoder == null || decoder.Frames.Count < 2)
            {
                return null;
            }

            var width = decoder.Frames[0].PixelWidth;
            var height = decoder.Frames[0].PixelHeight;
            var canvas = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };
            var time = TimeSpan.Zero;

            foreach (var frame in decoder.Frames)
            {
                var metadata = frame.Metadata as BitmapMetadata;
                var visual = new DrawingVisual();
                using (var context = visual.RenderOpen())
                {
                    context.DrawImage(frame, new Rect(GetQuery(metadata, "/imgdesc/Left", 0), GetQuery(metadata, "/imgdesc/Top", 0), frame.PixelWidth, frame.PixelHeight));
                }
                canvas.Render(visual);
                var composed = new WriteableBitmap(canvas);
                composed.Freeze();

                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(composed, KeyTime.FromTimeSpan(time)));
                // GIF delays are in hundredths of a second; a missing or zero delay plays as 100 ms.
                var delay = GetQuery(metadata, "/grctlext/Delay", 0);
                time += TimeSpan.FromMilliseconds(delay > 0 ? delay * 10 : 100);
            }
            animation.Duration = time;
            return animation;
        }

        private static BitmapDecoder GetDecoder(BitmapSource source)
        {
            var frame = source as BitmapFrame;
            if (frame != null && frame.Decoder != null)
            {
                return frame.Decoder;
            }

            var bitmapImage = source as BitmapImage;
            if (bitmapImage == null || bitmapImage.UriSource == null)
            {
                return null;
            }
            var uri = bitmapImage.UriSource;
            if (!uri.IsAbsoluteUri)
            {
                uri = new Uri(new Uri("pack://application:,,,/"), uri);
            }
            return BitmapDecoder.Create(uri, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
        }

        private static int GetQuery(BitmapMetadata metadata, string query, int defaultValue)
        {
            if (metadata == null || !metadata.ContainsQuery(query))
            {
                return defaultValue;
            }
            return Convert.ToInt32(metadata.GetQuery(query));
        }
    }
}
