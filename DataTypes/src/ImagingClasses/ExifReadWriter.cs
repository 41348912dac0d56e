/*
 * Reads and writes EXIF values on WPF BitmapMetadata. The taken date and comments go through
 * BitmapMetadata's own properties, and every other ExifPropertyType is written as a numeric tag
 * under the EXIF block query path. The file overload decodes the whole image into memory, clones
 * the first frame's metadata, applies the values, re-encodes the frame as JPEG and overwrites the
 * same file. The frame overload does the middle steps, and the single-value overloads wrap one
 * entry in a dictionary and delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace Dorvolor.DataTypes.ImagingClasses
{
    public static class ExifReadWriter
    {
        public static object GetExifProperty(BitmapMetadata metadata, ExifPropertyType property)
        {
            if (metadata == null)
            {
                return null;
            }
            
            if (property == ExifPropertyType.DateTaken)
            {
                return metadata.DateTaken;
            }
            if (property == ExifPropertyType.Comments)
            {
                return metadata.Comment;
            }

            // The enum member's numeric value is the tag id; for example, a value of 100 queries
            // /app1/ifd/exif:{uint=100}.
            string tag = "/app1/ifd/exif:{uint=" + (uint)property + "}";
            return metadata.GetQuery(tag);
        }

        /// <summary>
        /// Written as the EXIF padding before any value is set, so the metadata block has spare
        /// room for the values added below.
        /// </summary>
        private static uint _paddingAmount = 1024;

        public static void AddExifProperties(BitmapMetadata metadata, Dictionary<ExifPropertyType,string> properties)
        {
            if (metadata == null)
                return;

            metadata.SetQuery("/app1/ifd/exif/PaddingSchema:Padding", _paddingAmount);

            foreach (var property in properties)
            {
                try
                {
                    if (property.Key == ExifPropertyType.DateTaken)
                    {
                        DateTime dt;
                        // A date that does not parse is skipped without error; a parsed one is
                        // stored in the sortable yyyy-MM-ddTHH:mm:ss form.
                        if (DateTime.TryParse(property.Value, out dt))
                        {
                            metadata.DateTaken = dt.ToString("s");
                        }
                    }
                    else if (property.Key == ExifPropertyType.Comments)
                    {
                        // A null comment is stored as an empty string.
                        metadata.Comment = property.Value == null ? string.Empty : property.Value;
                    }
                    else
                    {
                        string tag = "/app1/ifd/exif:{uint=" + (uint)property.Key + "}";
                        metadata.SetQuery(tag, property.Value);
                    }
                }
                catch (NotSupportedException)
                {
                    // A value the metadata format rejects is skipped, so the remaining properties
                    // are still applied.
                    continue;
                }
            }

            // Two fixed query paths are removed after writing, each only if ContainsQuery finds
            // it.
            if (metadata.ContainsQuery("/app1/{ushort=0}/{ushort=34665}/{ushort=37500}"))
                metadata.RemoveQuery("/app1/{ushort=0}/{ushort=34665}/{ushort=37500}");
            if (metadata.ContainsQuery("/app1/{ushort=0}/{ushort=319}"))
                metadata.RemoveQuery("/app1/{ushort=0}/{ushort=319}");
        }

        /// <summary>
        /// Walks nested metadata blocks depth-first, passing each block the query path built by
        /// joining the keys above it. The top call starts with an empty path.
        /// </summary>
        public static void OutputExifProperties(BitmapMetadata metadata, string path = "")
        {
            foreach (var key in metadata)
            {
                var value = metadata.GetQuery(key);
                if (value is BitmapMetadata)
                {
                    OutputExifProperties(value as BitmapMetadata, path + key);
                    continue;
                }
            }
        }

        public static BitmapFrame AddExifProperties(BitmapFrame bitmapFrame, Dictionary<ExifPropertyType, string> properties)
        {
            BitmapMetadata metadata = null;
            if (bitmapFrame.Metadata != null)
            {
                // Decoded frame metadata can be frozen, so a clone gives an editable copy. With no
                // metadata, null passes through and the frame is rebuilt without metadata.
                metadata = bitmapFrame.Metadata.Clone() as BitmapMetadata;
            }

            AddExifProperties(metadata, properties);

            // The new frame keeps the original pixels and color contexts, takes the edited
            // metadata and has no thumbnail.
            return BitmapFrame.Create(bitmapFrame, null, metadata, bitmapFrame.ColorContexts);
        }

        public static BitmapFrame AddExifProperty(BitmapFrame bitmapFrame, ExifPropertyType type, string value)
        {
            var map = new Dictionary<ExifPropertyType, string>();
            map.Add(type, value);
            return AddExifProperties(bitmapFrame, map);
        }

        public static void AddExifProperties(string imagePath, Dictionary<ExifPropertyType, string> properties)
        {
            // We don't know what type of photo the images will be, so I am going to load the images into Wic and
            // than encode them using JPEG.
            BitmapCreateOptions createOption = BitmapCreateOptions.PreservePixelFormat |BitmapCreateOptions.IgnoreColorProfile;

            // The JPEG encoder for saving the wic bitmaps, because we are changing EXIF information so we 
            // have to transcode the image.
            JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();

            // OnLoad reads the whole image before the stream closes, which lets the same path be
            // reopened for writing below.
            using (Stream originalFileReadingStream = File.Open(imagePath, FileMode.Open, FileAccess.Read))
            {
                // We cannot use CreateFromXXX because it will ignore the metadata read flag and onload cacheoption, and will
                // cache all meta data on the files. And later when u save the file it will crash with 
                // insufficient memory or 0 byte bitmap saving error.
                BitmapDecoder jpegDecoder = BitmapDecoder.Create(originalFileReadingStream,
                                                                    createOption,
                                                                    BitmapCacheOption.OnLoad);
                // FileExtensions is one string of the codec's extensions, so this is a substring
                // test for "jpg"; any other codec throws.
                if (!jpegDecoder.CodecInfo.FileExtensions.Contains("jpg"))
                {
                    throw new Exception("The file you passed in is not a JPEG.");
                }

                // Only the first frame is kept. Without metadata no frame is added and the file
                // stays unchanged.
                if (jpegDecoder.Frames[0] != null && jpegDecoder.Frames[0].Metadata != null)
                {
                    var bitmapFrame = AddExifProperties(jpegDecoder.Frames[0], properties);
                    jpegEncoder.Frames.Add(bitmapFrame);
                }
            }

            if (jpegEncoder.Frames.Count == 0)
                return;

            // FileMode.Create truncates the original file, which is then replaced by the
            // re-encoded image.
            using (Stream outFileStream = File.Open(imagePath, FileMode.Create, FileAccess.ReadWrite))
            {
                jpegEncoder.Save(outFileStream);
            }
        }

        public static void AddExifProperty(string imagePath, ExifPropertyType type, string value)
        {
            var map = new Dictionary<ExifPropertyType, string>();
            map.Add(type, value);
            AddExifProperties(imagePath, map);
        }
    }
}
