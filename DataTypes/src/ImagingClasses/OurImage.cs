using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Serializable image record for WCF transfer; the parse helpers below assume the
    /// "code-timepoint-NN.ext" shape that GetFileName produces.
    /// </summary>
    [DataContract]
    public class OurImage
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        [DataMember]
        public int PatientId { set; get; }

        [DataMember]
        public string PrimaryCode { set; get; }

        /// <summary>
        /// The image byte array
        /// </summary>
        [DataMember]
        public byte[] ImageBytes { get; set; }

        [DataMember]
        public TimePoint TimePoint { set; get; }

        [DataMember]
        public ImageType ImageType { set; get; }

        [DataMember]
        public ImageFormat ImageFormat { set; get; }

        [DataMember]
        public string FileName { set; get; }

        [DataMember]
        public DateTimeOffset ChangeDate { set; get; }

        [DataMember]
        public long ImageSize { set; get; }

        [DataMember]
        public int LargePixelWidth { set; get; }

        [DataMember]
        public int LargePixelHeight { set; get; }

        [DataMember]
        public bool IsDefaultImage { set; get; }

        /// <summary>
        /// returns the file extension including the dot e.g. ".jpe" etc
        /// </summary>
        public string FileExtension
        {
            // Derived only from FileName, so any change to FileName changes this value too.
            get
            {
                if (FileName == null)
                {
                    return null;
                }
                return Path.GetExtension(FileName);
            }
        }

        /// <summary>
        /// Passes the current extension back in, so an external file keeps its own extension when
        /// the name is rebuilt.
        /// </summary>
        public void SetFileNameFromProperties()
        {
            FileName = GetFileName(PrimaryCode, TimePoint, ImageType, ImageFormat, FileExtension);
        }

        /// <summary>
        /// Returns the external filename for a specific image from the server for the client. These filenames have the format:
        ///
        /// Regular image:         SH22-PRE-01.jpe
        /// Default image:         SH22-PRE-00.jpe
        /// External image:        SH22-PRE-36.mov
        ///
        /// </summary>
        /// <param name="primaryCode"></param>
        /// <param name="timePoint"></param>
        /// <param name="imageType"></param>
        /// <param name="imageFormat"></param>
        /// <returns></returns>
        public static string GetFileName(string primaryCode, TimePoint timePoint, ImageType imageType,
                                         ImageFormat imageFormat, string externalExt)
        {
            // Without both parts no name can be built, and callers get null instead of a
            // half-formed name.
            if (imageType == null || timePoint == null)
            {
                return null;
            }

            // External files keep their own extension and ignore imageFormat; a missing one
            // becomes ".unknown" and a bare "mov" gets its dot, giving "SH22-PRE-36.mov".
            if (imageType.IsExternalFile)
            {
                if (externalExt == null)
                {
                    externalExt = ".unknown";
                }
                else
                {
                    if (!externalExt.StartsWith("."))
                    {
                        externalExt = "." + externalExt;
                    }
                }

                // The "00" format pads the id to two digits (id 1 gives "01"), which the parser
                // relies on when it rejects suffixes shorter than two characters.
                return string.Format("{0}-{1}-{2}{3}", primaryCode, timePoint.Name, imageType.Id.ToString("00"), externalExt);
            }
            else
            {
                // Here the extension comes from the format, so Small with id 1 gives
                // "SH22-PRE-01.jpe".
                return string.Format("{0}-{1}-{2}.{3}", primaryCode, timePoint.Name, imageType.Id.ToString("00"), GetImageExtension(imageFormat));
            }
        }

        /// <summary>
        /// Unlike GetFileName this has no dash separators, for example "SH22default00.jpe", so the
        /// id parser below returns -1 for it.
        /// </summary>
        public static string GetDefaultFileName(string primaryCode, ImageType defaultImageType)
        {
            var filename = string.Format("{0}default{1}.jpe", primaryCode, defaultImageType.Id.ToString("00"));
            return filename;
        }

        /// <summary>
        /// Any format other than Original, Large or Small falls back to "jpg", the same as Large,
        /// so this mapping does not reverse for those formats.
        /// </summary>
        public static string GetImageExtension(ImageFormat imageFormat)
        {
            if (imageFormat == ImageFormat.Original)
            {
                return "jps";
            }
            if (imageFormat == ImageFormat.Large)
            {
                return "jpg";
            }
            if (imageFormat == ImageFormat.Small)
            {
                return "jpe";
            }
            return "jpg";
        }

        /// <summary>
        /// Reverses GetImageExtension and accepts the extension with or without a leading dot; the
        /// match is case-sensitive, so "JPG" gives None. A null argument throws.
        /// </summary>
        public static ImageFormat GetImageFormat(string fileExtension)
        {
            if (fileExtension.StartsWith("."))
            {
                fileExtension = fileExtension.Substring(1);
            }
            if (fileExtension == "jps")
            {
                return ImageFormat.Original;
            }
            if (fileExtension == "jpg")
            {
                return ImageFormat.Large;
            }
            if (fileExtension == "jpe")
            {
                return ImageFormat.Small;
            }
            return ImageFormat.None;
        }

        /// <summary>
        /// This retrieves the image type ID number from a command message filename that goes to or is returned from the server.
        ///
        /// Examples:  
        ///
        /// SH22-PRE-01.jpe
        /// SH22-PRE-00.jpe
        /// SH22-Baked-33.jpe
        ///
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static int GetImageTypeIdFromFileName(string filename)
        {
            // Takes the text after the last dash: "SH22-Baked-33.jpe" gives 33, while
            // "SH22-PRE-1.jpe" gives -1 because single-digit suffixes are rejected.
            var fileWithOutExtension = Path.GetFileNameWithoutExtension(filename);
            var pos = fileWithOutExtension.LastIndexOf("-");
            if (pos == -1)
            {
                return -1;
            }
            var id = -1;
            var item = fileWithOutExtension.Substring(pos + 1);
            if (item.Length < 2)
            {
                return -1;
            }
            if (int.TryParse(item, out id))
            {
                return id;
            }
            return -1;
        }

        /// <summary>
        /// Given a dorvolor filename, returns the timepoint name
        ///
        /// </summary>
        /// <param name="primaryCode"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetTimePointNameFromFileName(string primaryCode, string filename)
        {
            // Returns everything between the primary code and the last dash, so a timepoint name
            // that contains dashes is kept whole. If the code prefix does not match, the remaining
            // text still includes it.
            var fileWithOutExtension = Path.GetFileNameWithoutExtension(filename);
            var pos = fileWithOutExtension.LastIndexOf("-");
            if (pos == -1)
            {
                return "";
            }

            var oldName = fileWithOutExtension.Substring(0, pos);
            if (oldName.StartsWith(primaryCode + "-"))
            {
                oldName = oldName.Substring(primaryCode.Length + 1);
            }
            return oldName;
        }

        /// <summary>
        /// given the result from MergeImage.GetcolorMergeImage or grayScaleMergeImage, return timepoint
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="defaultTimepoints"></param>
        /// <returns></returns>
        public static string GetTimePointNameFromMergeName(string filename, List<DefaultTimePoint> defaultTimepoints)
        {
            // Copies the list before adding "Latest", so the caller's list is never modified.
            defaultTimepoints = defaultTimepoints.ToList();
            defaultTimepoints.Add(new DefaultTimePoint(0, "Latest", 0));
            var filestem = Path.GetFileNameWithoutExtension(filename);
            //retrieve name of timepoint by finding the timepoint in the given list that the prefix matches
            var tpFind = defaultTimepoints.Find(tp => filestem.StartsWith(tp.Name + "-"));
            if (tpFind == null)
            {
                //this shouldn't happend because the original file name should start with a timepoint
                return "";
            }
            else
            {
                return tpFind.Name;
            }
        }

        /// <summary>
        /// given the result from MergeImage.GetcolorMergeImage or grayScaleMergeImage, return the layout name
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="defaultTimepoints"></param>
        /// <param name="hasImageType">true if filename has image type -00, -01, etc</param>
        /// <returns></returns>
        public static string GetLayoutNameFromFileName(string filename, List<DefaultTimePoint> defaultTimepoints, bool hasImageType)
        {
            // Works on a copy so the added "Latest" entry does not leak into the caller's list.
            defaultTimepoints = defaultTimepoints.ToList();
            defaultTimepoints.Add(new DefaultTimePoint(0, "Latest", 0));
            var filestem = Path.GetFileNameWithoutExtension(filename);
            //retrieve name of timepoint by finding the timepoint in the given list that the prefix matches
            var rtnval = "";
            var lastDashPos = 0;
            var tpFind = defaultTimepoints.Find(tp => filestem.StartsWith(tp.Name + "-"));
            // For "PRE-Side-01" with hasImageType set, this returns "Side"; without the flag it
            // returns "Side-01".
            if (tpFind != null)
            {
                //timepoint found at start of string
                rtnval = filestem.Substring(tpFind.Name.Length + 1);
                //now see if the layout name has the image type -00
                if (hasImageType)
                {
                    lastDashPos = rtnval.LastIndexOf("-");
                    if (lastDashPos == -1)
                    {
                        return rtnval;
                    }
                    else
                    {
                        return rtnval.Substring(0, lastDashPos);
                    }
                }
                else
                {
                    return rtnval;
                }
            }
            // Fallback when no timepoint leads the name: this returns the text after the last
            // dash, whatever hasImageType is. The middle-match result tpFind is not used after
            // this point.
            if (tpFind == null)
            {
                //timepoint was not found at the start of the string, so let's look in the middle
                tpFind = defaultTimepoints.Find(tp => filestem.Contains("-" + tp.Name + "-"));
                lastDashPos = filestem.LastIndexOf("-");
                rtnval = filestem.Substring(lastDashPos + 1);
                if (hasImageType)
                {
                    return rtnval;
                }
            }
            return rtnval;
        }

        /// <summary>
        /// Same parsing as GetTimePointNameFromFileName, but the prefix removed is the numeric
        /// patient id, for example "42-PRE-01" gives "PRE".
        /// </summary>
        public static string GetTimePointNameFromMergedName(int patientId, string filename)
        {
            var fileWithOutExtension = Path.GetFileNameWithoutExtension(filename);
            var pos = fileWithOutExtension.LastIndexOf("-");
            if (pos == -1)
            {
                return "";
            }

            var oldName = fileWithOutExtension.Substring(0, pos);
            if (oldName.StartsWith(patientId + "-"))
            {
                oldName = oldName.Substring(patientId.ToString().Length + 1);
            }
            return oldName;
        }

        /// <summary>
        /// Shallow copy: ImageBytes, TimePoint and ImageType are shared with the source.
        /// LargePixelWidth, LargePixelHeight and IsDefaultImage are not copied.
        /// </summary>
        public OurImage Clone()
        {
            var image = new OurImage();
            image.PatientId = PatientId;
            image.PrimaryCode = PrimaryCode;
            image.ImageBytes = ImageBytes;
            image.TimePoint = TimePoint;
            image.ImageType = ImageType;
            image.ImageFormat = ImageFormat;
            image.FileName = FileName;
            image.ChangeDate = ChangeDate;
            image.ImageSize = ImageSize;
            image.ImageBytes = ImageBytes;
            return image;
        }

        /// <summary>
        /// Returns null on failure after routing the exception, so callers must check the result.
        /// </summary>
        private BitmapFrame GetBitmap()
        {
            BitmapFrame bitmapFrame = null;
            using (var stream = new MemoryStream(ImageBytes))
            {
                try
                {
                    try
                    {
                        const BitmapCreateOptions createOptions = BitmapCreateOptions.None;
                        // OnLoad decodes the whole image while the stream is open; without it the
                        // frame would read from a stream that is disposed when the using block
                        // ends.
                        const BitmapCacheOption cacheOption = BitmapCacheOption.OnLoad;
                        var bitmapDecoder = BitmapDecoder.Create(stream, createOptions, cacheOption);
                        bitmapFrame = bitmapDecoder.Frames[0];
                        var bitmapMetadata = bitmapFrame.Metadata;
                    }
                    catch (IOException)
                    {
                        // If WPF decoding throws an IOException, the code rewinds and decodes with
                        // GDI+, then converts the HBITMAP to a WPF source.
                        stream.Position = 0;
                        var gdiBitmap = new System.Drawing.Bitmap(stream);
                        var hBitmap = gdiBitmap.GetHbitmap();
                        var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                            hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                                            BitmapSizeOptions.FromEmptyOptions());
                        // The HBITMAP from GetHbitmap is unmanaged and has to be freed here, after
                        // the source copies it.
                        DeleteObject(hBitmap);
                        bitmapFrame = BitmapFrame.Create(bitmapSource, null, null, null);
                    }
                    stream.Position = 0;
                }
                catch (Exception exception)
                {
                    ExceptionRouter.Instance.HandleClientException(exception, true);
                }
            }
            return bitmapFrame;
        }

        /// <summary>
        /// Works on a clone, so this image stays unchanged. Note that the clone still shares the
        /// original byte array until the resize replaces it.
        /// </summary>
        public OurImage CreateImageForFormat(ImageFormat imageFormat)
        {
            var image = Clone();
            image.ImageFormat = imageFormat;
            image.SetFileNameFromProperties();
            //Resize image to correct format
            image.ResizeImage();

            return image;
        }

        private void ResizeImage()
        {
            if (ImageBytes == null)
            {
                return;
            }

            //Create input stream from byte array
            var bitmapFrame = GetBitmap();
            if (bitmapFrame == null)
            {
                return;
            }

            // Only Small, and Large with a configured LargeWidth, are resized; every other format
            // keeps the original bytes.
            int maxWidth, maxHeight;
            if (ImageFormat == ImageFormat.Small)
            {
                maxWidth = ImageType.SmallWidth;
                maxHeight = ImageType.SmallHeight;
            }
            else if (ImageFormat == ImageFormat.Large && ImageType.LargeWidth != 0)
            {
                maxWidth = ImageType.LargeWidth;
                maxHeight = ImageType.LargeHeight;
            }
            else
            {
                return;
            }
            // Compares the frame's shape with the type's AspectRatio to choose which bound sets
            // the scale. With a ratio of 1.5, a 400-high frame that is wider than 600 is scaled by
            // width, so its width becomes maxWidth.
            var visibleHeight = bitmapFrame.Height * ImageType.AspectRatio;
            var bIsHeightRatioMax = visibleHeight > bitmapFrame.Width;

            double ratio;
            if (bIsHeightRatioMax)
            {
                ratio = (double)maxHeight / bitmapFrame.PixelHeight;
            }
            else
            {
                ratio = (double)maxWidth / bitmapFrame.PixelWidth;
            }


            //Resize the image
            bitmapFrame = ImageEditor.ResizeImage(bitmapFrame, ratio);

            //Create the output byte-array from the resized image
            SetImageBytes(bitmapFrame);
        }

        /// <summary>
        /// Re-encodes as JPEG at quality 100 whatever the source format was; a null frame clears
        /// ImageBytes.
        /// </summary>
        public void SetImageBytes(BitmapFrame bitmapFrame)
        {
            if (bitmapFrame == null)
            {
                ImageBytes = null;
                return;
            }

            //jpg compression
            var outputStream = new MemoryStream();
            var encoder = new JpegBitmapEncoder();
            encoder.QualityLevel = 100;
            encoder.Frames.Add(bitmapFrame);
            encoder.Save(outputStream);
            ImageBytes = outputStream.ToArray();
            outputStream.Close();
        }
    }
}
