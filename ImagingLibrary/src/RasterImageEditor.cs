/*
 * Edits WPF images by converting each BitmapFrame or BitmapSource into a Leadtools RasterImage,
 * running one image-processing command on it, and converting the result back. Most methods then
 * wrap the result in a new BitmapFrame that carries the input's metadata and color contexts.
 * Flips, scaling and rotations by multiples of 90 degrees can skip that round trip and use WPF or
 * ImageEditor instead. Brightness, contrast, gamma, hue and saturation share a retry that forces
 * one garbage collection after an OutOfMemoryException. The rest of the class adds rendered text,
 * compares colors, and builds, finds and loads image files through one shared, lazily created
 * RasterCodecs instance, returning OurImage records that hold JPEG bytes.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Dorvolor.DataTypes.ImagingClasses;
using Leadtools.Windows.Media;
using System.Threading;

namespace ImagingLibrary
{
    public class RasterImageEditor
    {
        /// <summary>
        /// Shared codec instance behind the RasterCodecs property. It stays null until the first
        /// read of that property.
        /// </summary>
        private static RasterCodecs _rasterCodecs;

        public static RasterCodecs RasterCodecs
        {
            get
            {
                // On the first access the library's Startup runs before the first codec object is
                // built. Every later access returns that same instance, so GetDolphinImage's loads
                // and saves all use one codec object.
                if (_rasterCodecs == null)
                {
                    RasterCodecs.Startup();
                    _rasterCodecs = new RasterCodecs();
                }
                return _rasterCodecs;
            }
        }

        /// <summary>
        /// Rounds each of the four values with Math.Round, which rounds halves to the even
        /// neighbour. For example, (10.4, 3.5, 99.5, 20.6) becomes X 10, Y 4, Width 100, Height 21.
        /// </summary>
        public static Int32Rect GetInt32Rect(Rect rect)
        {
            return new Int32Rect()
            {
                X = (int)Math.Round(rect.X),
                Y = (int)Math.Round(rect.Y),
                Width = (int)Math.Round(rect.Width),
                Height = (int)Math.Round(rect.Height)
            };
        }

        /// <summary>
        /// Returns null for a null source. Otherwise it returns a new frame that keeps the input's
        /// metadata and color contexts.
        /// </summary>
        public static BitmapFrame Rotate(BitmapFrame originalSource, int angleInDegrees)
        {
            if (originalSource == null) return null;

            // Quarter turns (including negative ones and ones past 360, such as 450) stay in WPF.
            // A TransformedBitmap rotates pixels exactly, so no fill color and no Leadtools
            // conversion are needed.
            if (angleInDegrees % 90 == 0)
            {
                RotateTransform transform = new RotateTransform(angleInDegrees, originalSource.PixelWidth / 2.0, originalSource.PixelHeight / 2.0);
                TransformedBitmap b2 = new TransformedBitmap(originalSource, transform);
                return BitmapFrame.Create(b2, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }

            // Any other angle goes through the Leadtools overload below. That overload already
            // returns a BitmapFrame for a frame input, and this line wraps its result again with
            // the same metadata.
            return BitmapFrame.Create(Rotate((BitmapSource)originalSource, (double)angleInDegrees), null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
        }

        /// <summary>
        /// Rotates by any angle through Leadtools and returns a plain BitmapSource, unless the
        /// input is a BitmapFrame. In that case the metadata and color contexts are carried over.
        /// </summary>
        public static BitmapSource Rotate(BitmapSource originalSource, double angleInDegrees)
        {
            // The angle is turned into hundredths of a degree and kept below a full turn. For
            // example, 45.5 gives 4550 and 400 gives 40000 % 36000 = 4000. A negative angle keeps
            // its sign, so -30 gives -3000, and the cast truncates any finer fraction.
            int angle = (int) (angleInDegrees * 100.0) % 36000;
            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                // The Resize flag enlarges the canvas so the rotated corners are not cut off. The
                // triangles that this uncovers are filled with white.
                RotateCommand command = new RotateCommand(angle, RotateCommandFlags.Resize, Leadtools.RasterColor.FromGdiPlusColor(System.Drawing.Color.White));
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                if (originalSource is System.Windows.Media.Imaging.BitmapFrame)
                {
                    return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, (originalSource as System.Windows.Media.Imaging.BitmapFrame).ColorContexts);
                }

                return output;
            }
        }

        /// <summary>
        /// Fixed threshold and lightness values that are handed unchanged to every
        /// RemoveRedEyeCommand.
        /// </summary>
        private static int _redEyeThreshold = 140;
        private static int _redEyeLightness = 100;
        /// <summary>
        /// Applies red-eye removal only inside the ellipse that fits the given rectangle. The
        /// method does not check originalSource for null before converting it.
        /// </summary>
        public static BitmapFrame RemoveRedEye(BitmapFrame originalSource, System.Drawing.Rectangle region)
        {
            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                // The Set mode replaces any existing region with this ellipse. Because of that,
                // the command that follows changes only pixels inside it.
                rasterImage.AddEllipseToRegion(null, region, RasterRegionCombineMode.Set);

                RemoveRedEyeCommand command = new RemoveRedEyeCommand(Leadtools.RasterColor.FromGdiPlusColor(System.Drawing.Color.Black), _redEyeThreshold, _redEyeLightness);
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                // A result with an alpha channel is converted to Bgr32, which drops alpha, before
                // it is wrapped in a frame.
                if (output.Format == PixelFormats.Bgra32)
                {
                    output = new ColorConvertedBitmap(output, new ColorContext(output.Format), new ColorContext(output.Format), PixelFormats.Bgr32);
                }

                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        }

        /// <summary>
        /// isHorizontal selects a mirror (true) or a flip (false). It defaults to a flip, and a
        /// null source gives null.
        /// </summary>
        public static BitmapFrame Flip(BitmapFrame originalSource, bool isHorizontal = false)
        {
            if (originalSource == null) return null;

            // When the OS major version is above 5, the work is handed to ImageEditor and
            // Leadtools is not used. Otherwise the FlipCommand path below runs with the same flag.
            if (System.Environment.OSVersion.Version.Major > 5)
            {
                if (isHorizontal)
                {
                    return ImageEditor.Mirror(originalSource);
                }
                else
                {
                    return ImageEditor.Flip(originalSource);
                }
            }

            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                FlipCommand command = new FlipCommand(isHorizontal);
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        } 

        /// <summary>
        /// Same as calling Flip with isHorizontal set to true, including the null and OS-version
        /// handling.
        /// </summary>
        public static BitmapFrame Mirror(BitmapFrame originalSource)
        {
            return Flip(originalSource, true);
        }

        /// <summary>
        /// Converts the frame, runs ChangeIntensityCommand with the given adjustment, and rewraps
        /// the result with the original metadata. The loop gives the whole conversion one more
        /// attempt after a forced garbage collection if memory runs out.
        /// </summary>
        public static BitmapFrame AdjustBrightness(BitmapFrame originalSource, int adjustment)
        {
            bool exceptionOccurred = false;
            do
            {
                try
                {
                    using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
                    {
                        ChangeIntensityCommand command = new ChangeIntensityCommand(adjustment);
                        command.Run(rasterImage);

                        BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                        return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
                    }
                }
                catch (OutOfMemoryException)
                {
                    // The first OutOfMemoryException triggers GC.Collect and sets the flag, and
                    // the do-while then repeats the whole conversion. A second failure resets the
                    // flag and rethrows the original exception to the caller.
                    if (!exceptionOccurred)
                    {
                        GC.Collect();
                        exceptionOccurred = true;
                    }
                    else
                    {
                        exceptionOccurred = false;
                        throw;
                    }
                }
            } while (exceptionOccurred);
            return null;
        }

        /// <summary>
        /// Same two-attempt memory retry as AdjustBrightness, but with ChangeContrastCommand doing
        /// the work.
        /// </summary>
        public static BitmapFrame AdjustContrast(BitmapFrame originalSource, int adjustment)
        {
            bool exceptionOccurred = false;
            do
            {
                try
                {
                    using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
                    {
                        ChangeContrastCommand command = new ChangeContrastCommand(adjustment);
                        command.Run(rasterImage);

                        BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                        return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
                    }
                }
                catch (OutOfMemoryException)
                {
                    if (!exceptionOccurred)
                    {
                        GC.Collect();
                        exceptionOccurred = true;
                    }
                    else
                    {
                        exceptionOccurred = false;
                        throw;
                    }
                }
            } while (exceptionOccurred);
            return null;
        }

        /// <summary>
        /// Gamma correction with the same two-attempt memory retry as AdjustBrightness.
        /// </summary>
        public static BitmapFrame AdjustGamma(BitmapFrame originalSource, int adjustment)
        {
            // Zero or negative values are raised to 1 before they reach GammaCorrectCommand, so -5
            // and 0 both run with 1.
            if (adjustment <= 0) adjustment = 1;
            bool exceptionOccurred = false;
            do
            {
                try
                {
                    // The image is disposed explicitly after conversion rather than through a
                    // using block. If the command or the conversion throws, this dispose call is
                    // not reached.
                    RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None);
                    GammaCorrectCommand command = new GammaCorrectCommand(adjustment);
                    command.Run(rasterImage);

                    BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;
                    rasterImage.Dispose();

                    return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
                }
                catch (OutOfMemoryException)
                {
                    if (!exceptionOccurred)
                    {
                        GC.Collect();
                        exceptionOccurred = true;
                    }
                    else
                    {
                        exceptionOccurred = false;
                        throw;
                    }
                }
            } while (exceptionOccurred);
            return null;
        }

        /// <summary>
        /// Hue change with the same two-attempt memory retry as AdjustBrightness.
        /// </summary>
        public static BitmapFrame AdjustHue(BitmapFrame originalSource, int adjustment)
        {
            bool exceptionOccurred = false;
            do
            {
                try
                {
                    using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
                    {
                        ChangeHueCommand command = new ChangeHueCommand(adjustment);
                        command.Run(rasterImage);

                        BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                        return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
                    }
                }
                catch (OutOfMemoryException)
                {
                    if (!exceptionOccurred)
                    {
                        GC.Collect();
                        exceptionOccurred = true;
                    }
                    else
                    {
                        exceptionOccurred = false;
                        throw;
                    }
                }
            } while (exceptionOccurred);
            return null;
        }

        /// <summary>
        /// Saturation change with the same two-attempt memory retry as AdjustBrightness.
        /// </summary>
        public static BitmapFrame AdjustSaturation(BitmapFrame originalSource, int adjustment)
        {
            bool exceptionOccurred = false;
            do
            {
                try
                {
                    using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
                    {
                        ChangeSaturationCommand command = new ChangeSaturationCommand(adjustment);
                        command.Run(rasterImage);

                        BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                        return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
                    }
                }
                catch (OutOfMemoryException)
                {
                    if (!exceptionOccurred)
                    {
                        GC.Collect();
                        exceptionOccurred = true;
                    }
                    else
                    {
                        exceptionOccurred = false;
                        throw;
                    }
                }
            } while (exceptionOccurred);
            return null;
        }

        /// <summary>
        /// Scales the workbook's working image to the target size of its image type for the Small
        /// or Large format. The aspect ratio is kept, with either the height or the width fixed.
        /// </summary>
        public static BitmapFrame ResizeImageOld(ImageWorkbook workbook)
        {
            // A workbook with no working image gives null.
            if (workbook.WorkingImage == null) return null;

            int width;
            int height;
            if (workbook.ImageFormat == ImageFormat.Small)
            {
                width = workbook.ImageType.SmallWidth;
                height = workbook.ImageType.SmallHeight;
            }
            else if (workbook.ImageFormat == ImageFormat.Large)
            {
                width = workbook.ImageType.LargeWidth;
                height = workbook.ImageType.LargeHeight;
            }
            else
            {
                // Any format other than Small or Large returns the working image unchanged,
                // without resizing.
                return workbook.WorkingImage;
            }
            
            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(workbook.WorkingImage, RasterImageMediaConverterToFlags.None))
            {
                BitmapSource output;
                // The ratio is width over height. For example, a 1600x1200 image gives 1.333.
                double ratio = (double)rasterImage.ImageWidth / rasterImage.ImageHeight;
                int w;
                int h;
                // When matched to height, a target height of 480 gives w = round(480 x 1.333) =
                // 640. Otherwise a target width of 640 gives h = round(640 / 1.333) = 480, so the
                // other target dimension is ignored.
                if (workbook.IsMatchedToHeight)
                {
                    h = height;
                    w = (int)Math.Round(h * ratio);
                }
                else
                {
                    w = width;
                    h = (int)Math.Round(w / ratio);
                }
                SizeCommand command = new SizeCommand(w, h, RasterSizeFlags.Bicubic);
                command.Run(rasterImage);

                output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                return BitmapFrame.Create(output, null, workbook.WorkingImage.Metadata as BitmapMetadata, workbook.WorkingImage.ColorContexts);
                
            }
        }

        /// <summary>
        /// Scales both sides by the same factor. For example, 1000x750 at 0.5 becomes 500x375. A
        /// null source gives null.
        /// </summary>
        public static BitmapFrame ResizeImage(BitmapFrame originalSource, double scale)
        {
            if (originalSource == null) return null;

            // On an OS major version above 5, ImageEditor does the scaling. The bicubic Leadtools
            // path below is used only on older systems.
            if (System.Environment.OSVersion.Version.Major > 5)
            {
                return ImageEditor.ResizeImage(originalSource, scale);
            }

            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                int w = (int)Math.Round((double)originalSource.PixelWidth * scale);
                int h = (int)Math.Round((double)originalSource.PixelHeight * scale);

                SizeCommand command = new SizeCommand(w, h, RasterSizeFlags.Bicubic);
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        }

        /// <summary>
        /// Resizes (stretches, not crops) the image to the requested width-to-height ratio. It
        /// never enlarges a side, because it keeps one dimension and shrinks the other.
        /// </summary>
        public static BitmapFrame SizeImageToAspectRatio(BitmapFrame originalSource, double aspectRatio)
        {
            // A ratio of 0 returns the source unchanged and avoids a division by zero below. The
            // method does not check for a null source.
            if (aspectRatio == 0) return originalSource;
            double widthFactor = originalSource.PixelHeight * aspectRatio;
            // Compares the width the current height would need with the real width. For 1200x800
            // at ratio 1.0 that width is 800, which is less than 1200, so the height stays and w
            // becomes 800. For 800x1200 it is 1200, which is not less than 800, so the width stays
            // and h = round(800 / 1.0) = 800.
            bool heightAdjustment = widthFactor < originalSource.PixelWidth;

            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                int w;
                int h;
                if (heightAdjustment)
                {
                    h = originalSource.PixelHeight;
                    w = (int)Math.Round(h * aspectRatio);
                }
                else
                {
                    w = originalSource.PixelWidth; ;
                    h = (int)Math.Round(w / aspectRatio);
                }
                SizeCommand command = new SizeCommand(w, h, RasterSizeFlags.Bicubic);
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        }

        /// <summary>
        /// Crops the frame to the given rectangle with CropCommand and rewraps it with the original
        /// metadata and color contexts.
        /// </summary>
        public static BitmapFrame CropImageOld(BitmapFrame originalSource, System.Drawing.Rectangle rectangle)
        {
            using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                CropCommand command = new CropCommand();
                command.Rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                command.Run(rasterImage);

                BitmapSource output = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.None) as BitmapSource;

                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        }

        /// <summary>
        /// Cuts the target rectangle out of the source by pasting the source into a new white image
        /// of the target size. Any part of the rectangle outside the source stays white instead of
        /// failing.
        /// </summary>
        public static BitmapFrame TrimImageOld(BitmapFrame originalSource, Int32Rect targetRect)
        {
            Rectangle targetRectangle = new Rectangle(targetRect.X, targetRect.Y, targetRect.Width, targetRect.Height);

            using (RasterImage originalImage = RasterImageMediaConverter.ConvertTo(originalSource, RasterImageMediaConverterToFlags.None))
            {
                // The new image copies the bits per pixel, byte order, view perspective and
                // palette of the source. Matching these lets the combine below copy pixels between
                // the two images.
                RasterImage newImage = new RasterImage(RasterMemoryFlags.Conventional, targetRectangle.Width, targetRectangle.Height, originalImage.BitsPerPixel, originalImage.Order, originalImage.ViewPerspective,
                    originalImage.GetPalette(), IntPtr.Zero, 0);
                newImage.XResolution = originalImage.XResolution;
                newImage.YResolution = originalImage.YResolution;

                // Starts every pixel of the new image as white, so uncovered areas keep that
                // color.
                FillCommand command1 = new FillCommand(new Leadtools.RasterColor(System.Drawing.Color.White)); //fills an image with a color
                command1.Run(newImage);

                CombineFastCommand combine = new CombineFastCommand(); // PasteSelectBitmap will end up lossing some pixels if the image is moved to the very edge
                // Shifting the whole source by the negative target origin places the target's
                // corner at (0,0). For a target at (100,50) sized 400x300, source pixel (100,50)
                // lands at (0,0), and everything outside the 400x300 canvas is clipped.
                combine.DestinationRectangle = new Rectangle(-targetRectangle.X, -targetRectangle.Y, originalImage.Width, originalImage.Height); //offset
                combine.SourcePoint = System.Drawing.Point.Empty;
                combine.DestinationImage = newImage;
                // Same flag combination that AddTextToImage uses when it combines its text image.
                combine.Flags = CombineFastCommandFlags.DestinationZero | CombineFastCommandFlags.OperationOr;
                combine.Run(originalImage);

                // RetainRasterViewPerspective keeps the view perspective that was copied from the
                // source when the image is converted back.
                BitmapSource output = RasterImageMediaConverter.ConvertFrom(newImage, RasterImageMediaConverterFromFlags.RetainRasterViewPerspective) as BitmapSource;

                // As in RemoveRedEye, a Bgra32 result is flattened to Bgr32 before the frame is
                // created.
                if (output.Format == PixelFormats.Bgra32)
                {
                    output = new ColorConvertedBitmap(output, new ColorContext(output.Format), new ColorContext(output.Format), PixelFormats.Bgr32);
                }

                newImage.Dispose();
                return BitmapFrame.Create(output, null, originalSource.Metadata as BitmapMetadata, originalSource.ColorContexts);
            }
        }

        /// <summary>
        /// Converts the raster image back to a BitmapSource, keeping its view perspective.
        /// ImageEditor then writes it to path with a fixed argument of 100.
        /// </summary>
        public static void SaveImageAsJpegFile(RasterImage rasterImage, string path)
        {
            BitmapSource source = RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.RetainRasterViewPerspective) as BitmapSource;
            ImageEditor.SaveImageAsJpegFile(source, path, 100);
        }

       
        /// <summary>
        /// Renders the text as an image and combines it into the source at the chosen alignment.
        /// The text is textHeightRatio times the image height; 0.1 on a 1200-pixel image gives 120.
        /// If conversion or combining fails, a message box is shown and the input comes back. Other
        /// exceptions show a message box and return null. textAlignment aligns the lines of the
        /// text with each other.
        /// </summary>
        public static BitmapSource AddTextToImage(BitmapSource bitmapSource, string text, double textHeightRatio, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, TextAlignment textAlignment = TextAlignment.Left)
        {
            try
            {
                // The margin is zero, so the Right, Bottom and default offsets below place the
                // text flush against the image edges.
                int imageMargin = 0;

                // The text height is truncated to whole pixels. For example, 0.05 on a 1000-pixel
                // image gives 50, and 0.0005 gives 0.
                int height = (int)(textHeightRatio * bitmapSource.PixelHeight);
                BitmapSource textImageSource;
                // Only centered text is rendered at the full image width. Other alignments pass 0
                // as the width to GetImageFromText.
                if (horizontalAlignment == HorizontalAlignment.Center)
                {
                    textImageSource = ImageEditor.GetImageFromText(text, bitmapSource.PixelWidth, height, textAlignment);
                }
                else
                {
                    textImageSource = ImageEditor.GetImageFromText(text, 0, height, textAlignment);
                }

                //some basic error protection
                //can't blend images with different pixelformats or palettes
                if (bitmapSource.Format != textImageSource.Format)
                {
                    try
                    {
                        // The text image is converted to the source's pixel format and palette.
                        // This is needed because the combine below copies raw pixels between the
                        // two images.
                        FormatConvertedBitmap convertedBitmap = new FormatConvertedBitmap();
                        convertedBitmap.BeginInit();
                        convertedBitmap.Source = textImageSource;
                        convertedBitmap.DestinationFormat = bitmapSource.Format;
                        convertedBitmap.DestinationPalette = bitmapSource.Palette;
                        convertedBitmap.EndInit();
                        textImageSource = convertedBitmap;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Unable to add text to image. Format conversion failed. Source Format = " + textImageSource.Format + ". Destination Format = " + bitmapSource.Format + ".\n\n" + e.Message);
                        return bitmapSource;
                    }
                }

                // Both raster images are disposed when the block ends, including on the early
                // return after a failed combine.
                using (RasterImage rasterImage = RasterImageMediaConverter.ConvertTo(bitmapSource, RasterImageMediaConverterToFlags.None))
                using (RasterImage textImage = RasterImageMediaConverter.ConvertTo(textImageSource, RasterImageMediaConverterToFlags.None))
                {
                    Rectangle combineRectangle = new Rectangle();
                    combineRectangle.Width = textImage.Width;
                    combineRectangle.Height = textImage.Height;
                    // Text wider than the image is scaled down to the image width, keeping its
                    // aspect ratio, and placed at X 0, so horizontal alignment no longer applies.
                    // For example, 1500x120 text on a 1000-wide image becomes 1000x80.
                    if (textImage.Width > rasterImage.Width)
                    {
                        combineRectangle.X = 0;
                        combineRectangle.Width = rasterImage.Width;
                        combineRectangle.Height = (int)(((double)textImage.Height * (double)rasterImage.Width) / textImage.Width);
                        new SizeCommand(combineRectangle.Width, combineRectangle.Height, RasterSizeFlags.Bicubic).Run(textImage);
                    }
                    else if (horizontalAlignment == HorizontalAlignment.Center)
                    {
                        // Centered text is placed at the integer midpoint. For example, 600-wide
                        // text on a 1000-wide image starts at X 200.
                        combineRectangle.X = (rasterImage.Width - textImage.Width) / 2;
                    }
                    else if (horizontalAlignment == HorizontalAlignment.Right)
                    {
                        combineRectangle.X = rasterImage.Width - textImage.Width - imageMargin;
                    }
                    else
                    {
                        combineRectangle.X = imageMargin; //from the left
                    }

                    // Vertical placement uses the height after any scaling. On a 1200-high image
                    // with 120-high text, Bottom gives Y 1080 and Center gives Y 540. Any other
                    // alignment, such as Stretch, falls to the top.
                    if (verticalAlignment == VerticalAlignment.Top)
                    {
                        combineRectangle.Y = imageMargin;
                    }
                    else if (verticalAlignment == VerticalAlignment.Bottom)
                    {
                        combineRectangle.Y = rasterImage.Height - combineRectangle.Height - imageMargin;
                    }
                    else if (verticalAlignment == VerticalAlignment.Center)
                    {
                        combineRectangle.Y = (rasterImage.Height - combineRectangle.Height) / 2;
                    }
                    else
                    {
                        combineRectangle.Y = imageMargin; //from the top
                    }


                    // Copies the text image into the source image at the computed rectangle,
                    // starting from the text image's top-left corner.
                    CombineFastCommand cmd = new CombineFastCommand();
                    cmd.DestinationRectangle = new Rectangle(combineRectangle.X, combineRectangle.Y, combineRectangle.Width, combineRectangle.Height);
                    cmd.SourcePoint = System.Drawing.Point.Empty;
                    cmd.DestinationImage = rasterImage;
                    cmd.Flags = CombineFastCommandFlags.DestinationZero | CombineFastCommandFlags.OperationOr;

                    // A failed combine shows the destination rectangle in a message and returns
                    // the untouched input.
                    try
                    {
                        cmd.Run(textImage);
                    }
                    catch
                    {
                        MessageBox.Show("Unable to add text to image. CombineFastCommand command failed. DestinationRectangle = " + cmd.DestinationRectangle);
                        return bitmapSource;
                    }

                    // The text is already merged into rasterImage, so converting it back gives the
                    // returned image.
                    return RasterImageMediaConverter.ConvertFrom(rasterImage, RasterImageMediaConverterFromFlags.RetainRasterViewPerspective) as BitmapSource;
                }
            }
            catch (FileLoadException ex)
            {
                System.Windows.MessageBox.Show(ex.FileName + " is the problem.\r\n" + ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Checks each of R, G and B separately against a box around the target color. Alpha is
        /// ignored.
        /// </summary>
        public static bool IsColorWithinTolerance(RasterColor testColor, RasterColor targetColor, double tolerance)
        {
            // tolerance is a fraction of the full byte range. 0.1 gives 255 x 0.1 = 25.5, which
            // rounds to 26, so a target red of 250 accepts 224 through 255.
            int tol = (int)Math.Round(255 * tolerance); //translate percentage into byte scale

            int redMin = Math.Max(targetColor.R - tol, 0);
            int redMax = Math.Min(targetColor.R + tol, 255);
            int greenMin = Math.Max(targetColor.G - tol, 0);
            int greenMax = Math.Min(targetColor.G + tol, 255);
            int blueMin = Math.Max(targetColor.B - tol, 0);
            int blueMax = Math.Min(targetColor.B + tol, 255);

            return testColor.R >= redMin && testColor.R <= redMax &&
                testColor.G >= greenMin && testColor.G <= greenMax &&
                testColor.B >= blueMin && testColor.B <= blueMax;
        }

        /// <summary>
        /// Finds a matching image file for the patient code and image type, reads its time point
        /// from the file name, and loads it through GetDolphinImage.
        /// </summary>
        public static OurImage GetLatestDolphinImage(int patientId, string primaryCode, ImageType imageType, ImageFormat imageFormat, string dolphinDir)
        {
            int dolphinImgTypeId = GetDolphinImageTypeId(imageType.Id);
            // Matches files that start with the primary code and end in ".I" plus the two-digit
            // mapped type number. For example, code AB123 with image type Id 0 gives the pattern
            // AB123*.I13.
            string searchPattern = primaryCode + "*.I" + dolphinImgTypeId.ToString("00");
            string[] files = Directory.GetFiles(dolphinDir, searchPattern);
            TimePoint timePoint = null;
            if (files.Length > 0)
            {
                // The last entry of the array that Directory.GetFiles returns is used as the
                // latest file.
                string path = files[files.Length - 1];
                string fileName = Path.GetFileName(path);
                // The two characters right after the primary code are taken as the time point. For
                // AB12307.I13 this gives "07", so Id is 7 and Name is "07". Non-digit characters
                // there make Convert.ToInt32 throw.
                string timePointId = fileName.Substring(primaryCode.Length, 2);
                timePoint = new TimePoint() { Id = Convert.ToInt32(timePointId), Name = timePointId };
            }

            // With no matching file the time point stays null, and GetDolphinImage returns a
            // record without file data.
            return GetDolphinImage(patientId, primaryCode, timePoint, imageType, imageFormat, dolphinDir);
        }

        /// <summary>
        /// Builds an OurImage for the patient and, when the file exists, fills in its name,
        /// last-write time, size and JPEG-encoded pixels.
        /// </summary>
        public static OurImage GetDolphinImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat, string dolphinDir)
        {
            OurImage ourImage = new OurImage();
            ourImage.PatientId = patientId;
            ourImage.PrimaryCode = primaryCode;
            ourImage.ImageType = imageType;
            // The stored format is always Small. The imageFormat argument only decides below
            // whether a thumbnail or the full image is read.
            ourImage.ImageFormat = ImageFormat.Small;
            ourImage.TimePoint = timePoint;

            // Without a time point no path can be built, because GetDolphinImagePath reads
            // timePoint.Id. The record is returned with only the identifying fields set.
            if (timePoint == null) //there were no timepoints in the last timepoint scan
            {
                return ourImage;
            }

            string path = GetDolphinImagePath(primaryCode, timePoint, imageType, dolphinDir);
            if (!File.Exists(path))
            {
                return ourImage;
            }

            // File details are read before decoding, so they are set even if loading fails.
            ourImage.FileName = Path.GetFileName(path);
            ourImage.ChangeDate = File.GetLastWriteTime(path);
            ourImage.ImageSize = new FileInfo(path).Length;

            RasterImage rasterImage;
            if (imageFormat == ImageFormat.Small)
            {
                CodecsThumbnailOptions thumbnailOptions = CodecsThumbnailOptions.Default;
                thumbnailOptions.LoadStamp = false; //<--- This will automatically include a timestamp on the thumbnail if certain iptc headers exist (created via photoshop?)
                thumbnailOptions.Resample = true;
                thumbnailOptions.MaintainAspectRatio = true;

                // Reads the thumbnail of page 1, resampled with its aspect ratio kept, instead of
                // decoding the full image.
                rasterImage = RasterCodecs.ReadThumbnail(path, thumbnailOptions, 1);
            }
            else
            {
                rasterImage = RasterCodecs.Load(path);
            }
            if (rasterImage != null) 
            {
                // n counts failed attempts, whether the save threw or produced zero bytes. Each
                // failure up to the third waits 200 ms and tries again. The fourth leaves
                // ImageBytes null, so there are at most four saves and 600 ms of waiting.
                int n = 0;
                while (true)
                {
                    try
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Re-encodes the loaded image as JPEG in memory at its own bits per
                            // pixel, whatever the file's original format was.
                            RasterCodecs.Save(rasterImage, ms, RasterImageFormat.Jpeg, rasterImage.BitsPerPixel);
                            ourImage.ImageBytes = ms.ToArray();
                        }
                    }
                    catch
                    {
                        // After the fourth exception, ImageBytes is set to null. Control then
                        // passes the empty-result check (null is skipped) and reaches the final
                        // break.
                        n++;
                        if (n > 3)
                        {
                            ourImage.ImageBytes = null;
                        }
                        else
                        {
                            Thread.Sleep(200);
                            continue;
                        }
                    }

                    // A save that returns no bytes is treated like a thrown error and shares the
                    // same counter.
                    if (ourImage.ImageBytes != null && ourImage.ImageBytes.Length == 0)
                    {
                        n++;
                        if (n > 3)
                        {
                            ourImage.ImageBytes = null;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(200);
                            continue;
                        }
                    }

                    break;
                }

                // The loaded raster image is released once its bytes have been copied into the
                // record.
                rasterImage.Dispose();
                
                return ourImage;
            }

            return ourImage; //no image was loaded
        }

        /// <summary>
        /// Builds the path from the directory, the primary code, the two-digit time point Id and
        /// the mapped type number. For example, directory imgs, code AB123, time point 7 and type
        /// Id 1 give imgs\AB12307.I10. timePoint must not be null.
        /// </summary>
        public static string GetDolphinImagePath(string primaryCode, TimePoint timePoint, ImageType imageType, string dolphinDir)
        {
            int dolphinImgTypeId = GetDolphinImageTypeId(imageType.Id);

            return dolphinDir + "\\" + primaryCode + timePoint.Id.ToString("00") + ".I" + dolphinImgTypeId.ToString("00");
        }

        /// <summary>
        /// Translates an ImageType Id into the number used in the file extension. Ids not listed
        /// return -1, which the "00" format writes as "-01".
        /// </summary>
        private static int GetDolphinImageTypeId(int imageTypeId)
        {
            if (imageTypeId == 0) return 13;
            if (imageTypeId == 1) return 10;
            if (imageTypeId == 2) return 12;

            if (imageTypeId == 10) return 23;
            if (imageTypeId == 11) return 24;
            if (imageTypeId == 12) return 20;
            if (imageTypeId == 13) return 22;
            if (imageTypeId == 14) return 21;

            if (imageTypeId == 20) return 50;
            if (imageTypeId == 22) return 51;

            return -1;
        }
    }
}
