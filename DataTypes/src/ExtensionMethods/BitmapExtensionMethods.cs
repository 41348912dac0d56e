/*
 * Resizes a WPF BitmapFrame by drawing it into a width-by-height rectangle on a DrawingVisual and
 * rendering that visual to a 96 DPI bitmap, with the given scaling mode set on the drawing group.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DrawingImage = System.Windows.Media.DrawingImage;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class BitmapExtensionMethods
    {
        public static BitmapFrame Resize(this BitmapFrame photo, int width, int height, BitmapScalingMode scalingMode)
        {
            var group = new DrawingGroup();
            RenderOptions.SetBitmapScalingMode(group, scalingMode);
            group.Children.Add(new ImageDrawing(photo, new Rect(0, 0, width, height)));
            var drawingVisual = new DrawingVisual();
            var drawingContext = drawingVisual.RenderOpen();
            drawingContext.DrawDrawing(group);

            var resizedImage = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            
            // The drawing context must be closed before Render, since the visual's content is only
            // committed on Close.
            drawingContext.Close();
            resizedImage.Render(drawingVisual);

            return BitmapFrame.Create(resizedImage);
        }
    }
}
