namespace Dorvolor.DataTypes.ImagingClasses
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Dorvolor.DataTypes.Helpers;
    using System.Windows.Controls;

    public partial class ImageEditor
    {
        /// <summary>
        /// performs vertical flip on an image
        /// </summary>
        /// <param name="originalSource"></param>
        /// <returns></returns>
        public static BitmapFrame Flip(BitmapFrame originalSource)
        {
            // A null source gives null rather than an exception; Mirror and ResizeImage follow the
            // same rule.
            if (originalSource == null)
            {
                return null;
            }

            // vertical flip
            ScaleTransform flipTransform = new ScaleTransform(1, -1);
            var flippedBitmap = new TransformedBitmap(originalSource, flipTransform);
            // The source metadata and color contexts are carried onto the new frame. Metadata that
            // is not BitmapMetadata becomes null.
            BitmapFrame outputBitmap = BitmapFrame.Create(flippedBitmap, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            return outputBitmap;
        }

        /// <summary>
        /// performs horizontal flip on an image
        /// </summary>
        /// <param name="originalSource"></param>
        /// <returns></returns>
        public static BitmapFrame Mirror(BitmapFrame originalSource)
        {
            if (originalSource == null)
            {
                return null;
            }

            // horizontal flip
            ScaleTransform flipTransform = new ScaleTransform(-1, 1);
            var flippedBitmap = new TransformedBitmap(originalSource, flipTransform);
            BitmapFrame outputBitmap = BitmapFrame.Create(flippedBitmap, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);

            return outputBitmap;
        }

        /// <summary>
        /// resizes image based on scale factor
        /// </summary>
        /// <param name="originalSource">source image to be resized</param>
        /// <param name="scale">scale denoting the size of transformed image, e.g. if scale = 1, then 
        /// transformed image is same as source, if scale &lt; 1 then transfoirmed is images smaller,
        /// if scale &gt; 1  it is image larger than the soruce image</param>
        /// <returns></returns>
        public static BitmapFrame ResizeImage(BitmapFrame originalSource, double scale)
        {
            if (originalSource == null)
            {
                return null;
            }

            // The same factor is used on both axes, so the aspect ratio is kept. For example, 0.5
            // on 2000 x 1000 gives 1000 x 500.
            ScaleTransform scaleTransform = new ScaleTransform(scale, scale);
            var transformedBitmap = new TransformedBitmap(originalSource, scaleTransform);
            BitmapFrame outputBitmap = BitmapFrame.Create(transformedBitmap, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);

            return outputBitmap;
        }

        /// <summary>
        /// Trims the source image to new image that is exact the size of the
        /// originalRect, any image source that is not within the original image
        /// bounds will be filled with white color.
        /// example 
        /// Input: big 2160 x 1600, orginalRect = {(0, 0), (6450m 1250m)} =>
        /// Result: image 645 x 1250 (inches * 10) exact rect from the input image
        /// Example
        /// Input: big 999 x 223, orginalRect = {(-9, -9), (734m 394m)} =>
        /// Result: image 734 x 394 where there is 9 px off white boardered image at
        ///  top and left, and the right showing the input image and 386 px off white
        ///  boardered image at the bottom.
        /// </summary>
        /// <param name="sourceBitmap"></param>
        /// <param name="originalRect"></param>
        /// <returns></returns>
        public static BitmapFrame TrimImage(BitmapFrame sourceBitmap, Int32Rect originalRect)
        {
            // Example: source 100 x 50, originalRect (-10,-5,120,40). The negative offsets move
            // targetRect to (10,5) and shrink both rects to 110 x 35. The right-edge clamp then
            // cuts the width to 100. The result is 120 x 40 with pixels at (10,5) size 100 x 35, a
            // 10 px white band on the left and right, and 5 px on top.
            Int32Rect sourceRect = new Int32Rect(originalRect.X, originalRect.Y, originalRect.Width, originalRect.Height);
            Int32Rect targetRect = new Int32Rect(0, 0, originalRect.Width, originalRect.Height);

            // negatives are the off whit boarder space
            if (sourceRect.X < 0)
            {
                targetRect.X = -sourceRect.X;
                targetRect.Width += sourceRect.X; // reduce PasetWidth/Rect width by x off set
                sourceRect.Width += sourceRect.X; // reduce PasetWidth/Rect width by x off set
                sourceRect.X = 0;
            }
            if (sourceRect.Y < 0)
            {
                targetRect.Y = -sourceRect.Y;
                targetRect.Height += sourceRect.Y; // reduce PasteHeight/Rect Height by y off set
                sourceRect.Height += sourceRect.Y; // reduce PasteHeight/Rect Height by y off set
                sourceRect.Y = 0;
            }

            // The source rect is clamped to the bitmap, and targetRect follows it, because
            // CopyPixels requires both rects to be the same size.
            if (sourceRect.X + sourceRect.Width >= sourceBitmap.PixelWidth)
            {
                // reduce PasteHeight/Rect Height so that the rect is straddled by the source rect
                sourceRect.Width = sourceBitmap.PixelWidth - sourceRect.X;
                targetRect.Width = sourceRect.Width;
            }
            if (sourceRect.Y + sourceRect.Height >= sourceBitmap.PixelHeight)
            {
                // reduce PasteHeight/Rect Height so that the rect is straddled by the source rect
                sourceRect.Height = sourceBitmap.PixelHeight - sourceRect.Y;
                targetRect.Height = sourceRect.Height;
            }

            // create a new Bitmap to draw on using the current size and resolution of the photo
            WriteableBitmap outputBitmap = new WriteableBitmap(originalRect.Width, originalRect.Height, sourceBitmap.DpiX, sourceBitmap.DpiY, sourceBitmap.Format, sourceBitmap.Palette);

            // copy pixels
            CopyPixels(sourceBitmap, sourceRect, outputBitmap, targetRect);
            // This condition must stay identical to the one before Unlock, so that every Lock here
            // is paired with exactly one Unlock.
            if (targetRect.X > 0
                || targetRect.Y > 0
                || (targetRect.X + targetRect.Width < originalRect.Width)
                || (targetRect.Y + targetRect.Height < originalRect.Height))
            {
                outputBitmap.Lock();
            }

            // fill the off set on the target image
            int fillColor = -1;
            if (targetRect.X > 0)
            {
                // The left and right bands span the full output height.
                FillColor(outputBitmap, new Int32Rect(0, 0, targetRect.X, originalRect.Height), fillColor, false);
            }
            if (targetRect.X + targetRect.Width < originalRect.Width)
            { 
                FillColor(outputBitmap, new Int32Rect((targetRect.X + targetRect.Width), 0, (originalRect.Width - (targetRect.X + targetRect.Width)), originalRect.Height), fillColor, false);
            }

            if (targetRect.Y > 0)
            {
                // The top and bottom bands span only the copied columns, so the corners already
                // filled by the side bands are not filled again.
                FillColor(outputBitmap, new Int32Rect(targetRect.X, 0, targetRect.Width, targetRect.Y), fillColor, false);
            }
            if (targetRect.Y + targetRect.Height < originalRect.Height)
            {
                FillColor(outputBitmap, new Int32Rect(targetRect.X, (targetRect.Y + targetRect.Height), targetRect.Width, (originalRect.Height - (targetRect.Y + targetRect.Height))), fillColor, false);
            }

            if (targetRect.X > 0
                || targetRect.Y > 0
                || (targetRect.X + targetRect.Width < originalRect.Width)
                || (targetRect.Y + targetRect.Height < originalRect.Height))
            {
                outputBitmap.Unlock();
            }

            BitmapFrame outputBitmapSource = BitmapFrame.Create(outputBitmap, null, sourceBitmap.Metadata as BitmapMetadata, sourceBitmap.ColorContexts);

            return outputBitmapSource;
        }

        private static void CopyPixels(BitmapSource sourceBitmap,
            Int32Rect sourceRect,
            WriteableBitmap targetBitmap,
            Int32Rect targetRect)
        {
            // Pixels are copied one to one with no scaling, so the sizes must match.
            if ((sourceRect.Width != targetRect.Width)
                || (sourceRect.Height != targetRect.Height))
            {
                throw new Exception("Copy pixels source and target rects must be the same size.");
            }

            targetBitmap.Lock();

            // source over target crop
            int bytesPerPixel = targetBitmap.Format.BitsPerPixel / 8;
            int stride = targetBitmap.BackBufferStride;
            // Byte offset of the paste corner in the target. Example: 120 px wide at 4 bytes per
            // pixel gives a stride of 480, so (10,5) gives 10*4 + 5*480 = 2440.
            int offcetFromPaintLocation = (targetRect.X * bytesPerPixel) + (targetRect.Y * stride);
            long bufferPasteStart = (long)targetBitmap.BackBuffer + offcetFromPaintLocation;
            // This spans from the paste corner through the last pasted row. Passing the full
            // target stride makes each source row land on its own target row inside the larger
            // bitmap.
            int stModifiedBufferSize = stride * targetRect.Height;
            sourceBitmap.CopyPixels(sourceRect,
                                    new IntPtr(bufferPasteStart),
                                    stModifiedBufferSize,
                                    stride);
            // Marks only the pasted region as changed, so WPF refreshes that area.
            targetBitmap.AddDirtyRect(targetRect);
            targetBitmap.Unlock();
        }

        /// <summary>
        /// Paints every pixel of rect with color, given as the pixel's value (-1 is opaque white in
        /// a 32-bit format). With lockBitmap false the caller holds the bitmap's lock.
        /// </summary>
        private static void FillColor(WriteableBitmap targetBitmap, Int32Rect rect, int color, bool lockBitmap)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            if (lockBitmap)
            {
                targetBitmap.Lock();
            }

            int bytesPerPixel = targetBitmap.Format.BitsPerPixel / 8;
            int stride = targetBitmap.BackBufferStride;
            byte[] colorBytes = BitConverter.GetBytes(color);
            byte[] row = new byte[rect.Width * bytesPerPixel];
            for (int i = 0; i < row.Length; i++)
            {
                row[i] = colorBytes[i % bytesPerPixel % colorBytes.Length];
            }
            for (int y = rect.Y; y < rect.Y + rect.Height; y++)
            {
                long rowStart = (long)targetBitmap.BackBuffer + (y * stride) + (rect.X * bytesPerPixel);
                System.Runtime.InteropServices.Marshal.Copy(row, 0, new IntPtr(rowStart), row.Length);
            }
            targetBitmap.AddDirtyRect(rect);

            if (lockBitmap)
            {
                targetBitmap.Unlock();
            }
        }

        #region Image IO methods

        public static void SaveImageAsJpegFile(
            BitmapSource bitmapSource,
            string path,
            int qualityLevel = 100)
        {
            if (bitmapSource == null)
            {
                return;
            }

            // check if the path already exists, if so, delete it, then use the path to create the file
            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                // An existing file that cannot be deleted is reported, since nothing can be written.
                try
                {
                    fi.Delete();
                }
                catch (IOException)
                {
                    throw;
                }
            }

            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }

            // JPEG has no alpha channel, so Bgra32 is converted to Bgr32 first. Using the same
            // color context on both sides changes only the pixel format.
            if (bitmapSource.Format == PixelFormats.Bgra32)
            {
                bitmapSource = new ColorConvertedBitmap(bitmapSource,
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      PixelFormats.Bgr32);
            }

            using (var fileStream = File.Create(path))
            {
                JpegBitmapEncoder jpegBitmapEncoder =
                            new JpegBitmapEncoder();
                                    
                // JpegBitmapEncoder accepts 1 to 100.
                jpegBitmapEncoder.QualityLevel = qualityLevel;
                jpegBitmapEncoder.Frames.Add(
                                        BitmapFrame.Create(bitmapSource));
                jpegBitmapEncoder.Save(fileStream);
            }
        }

        public static void SavePixelsAsPngFile(byte[] pixels, int stride, string path)
        {
            if (pixels == null)
            {
                return;
            }

            // Assumes 4 bytes per pixel (Bgra32) and rows without padding. Example: stride 400 and
            // 40000 bytes give 100 x 100. Trailing bytes short of a full row are ignored, and a
            // stride of 0 throws DivideByZeroException.
            int width = stride / 4;
            int height = pixels.Length / stride;
            WriteableBitmap bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);

            bitmap.WritePixels(new Int32Rect(0, 0, width, height), pixels, stride, 0);
            SaveBitmapToPngFile(bitmap, path);
        }

        public static void SaveBitmapToPngFile(BitmapSource bitmapSource, string path)
        {
            // CHECK IF THE PATH ALREADY EXISTS
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            FileStream fileStream = File.Create(path);
            PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();

            // No metadata, thumbnail or color contexts are passed, so none are written to the
            // file.
            pngBitmapEncoder.Frames.Add(
                                    BitmapFrame.Create(
                                                    bitmapSource,
                                                    null,
                                                    null,
                                                    null));
            pngBitmapEncoder.Save(fileStream);
            fileStream.Close();
        }

        public static byte[] ConvertBitmapToJpegBytes(
            BitmapSource bitmapSource,
            int qualityLevel = 100)
        {
            if (bitmapSource == null)
            {
                return null;
            }

            // The JPEG bytes hold no alpha. Metadata is not carried over either, because the frame
            // is created with nulls.
            if (bitmapSource.Format == PixelFormats.Bgra32)
            {
                bitmapSource = new ColorConvertedBitmap(bitmapSource,
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      PixelFormats.Bgr32);
            }

            using (var memoryStream = new MemoryStream())
            {
                JpegBitmapEncoder jpegBitmapEncoder =
                            new JpegBitmapEncoder();
                                    
                jpegBitmapEncoder.QualityLevel = qualityLevel;
                jpegBitmapEncoder.Frames.Add(
                                        BitmapFrame.Create(
                                                        bitmapSource,
                                                        null,
                                                        null,
                                                        null));
                jpegBitmapEncoder.Save(memoryStream);

                return memoryStream.ToArray();
            }
        }

        public static byte[] ConvertBitmapToPngBytes(BitmapSource bitmapSource)
        {
            if (bitmapSource == null)
            {
                return null;
            }

            // Bgra32 is flattened to Bgr32 here, so these PNG bytes carry no transparency.
            // SavePixelsAsPngFile keeps alpha because it goes through SaveBitmapToPngFile, which
            // does not convert.
            if (bitmapSource.Format == PixelFormats.Bgra32)
            {
                bitmapSource = new ColorConvertedBitmap(bitmapSource,
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      new ColorContext(
                                                            bitmapSource.Format),
                                                      PixelFormats.Bgr32);
            }

            using (var memoryStream = new MemoryStream())
            {
                PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                                    
                pngBitmapEncoder.Frames.Add(
                                        BitmapFrame.Create(bitmapSource));
                pngBitmapEncoder.Save(memoryStream);

                return memoryStream.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// height 0 renders the text at its natural size, or at a fixed width when width is
        /// positive. Any other height puts the text in a Viewbox inside a white grid of that
        /// height, so it scales uniformly to fit.
        /// </summary>
        public static BitmapSource GetImageFromText(string text, int width, int height, TextAlignment textAlignment = TextAlignment.Left)
        {
            TextBlock label = new TextBlock();
            label.TextAlignment = textAlignment;
            label.Background = Brushes.White;
            label.Foreground = Brushes.Black;
            if (width > 0)
            {
                label.Padding = new Thickness(0,0,0,0);
            }
            else
            {
                // Without a fixed width, a 2 px margin keeps glyphs off the image edge.
                label.Padding = new Thickness(2, 2, 2, 2);
            }
            label.Text = text;

            FrameworkElement element;
            if (height == 0)
            {
                element = label;
                if (width > 0)
                {
                    element.Width = width;
                }
            }
            else
            {
                Grid grid = new Grid();
                if (width > 0)
                {
                    grid.Width = width;
                }
                else
                {
                    grid.HorizontalAlignment = HorizontalAlignment.Center;
                }
                grid.Height = height;
                grid.Background = new SolidColorBrush(Colors.White);
                Viewbox viewBox = new Viewbox();
                viewBox.Child = label;
                viewBox.StretchDirection = StretchDirection.Both;
                viewBox.Stretch = Stretch.Uniform;
                grid.Children.Add(viewBox);
                element = grid;
            }
            // The element is not in any visual tree, so layout never runs on its own. Without this
            // Measure and Arrange, its size stays zero before rendering.
            element.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            element.Arrange(new Rect(0,0, element.DesiredSize.Width, element.DesiredSize.Height));

            return Dorvolor.DataTypes.Helpers.PrintHelper.GetVisualImageFromElement(element, 96);
        }
    }
}
