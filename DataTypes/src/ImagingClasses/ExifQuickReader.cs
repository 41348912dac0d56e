using System.Drawing;
using System.IO;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// Reads the pixel size of a JPEG file from its frame header without decoding the image.
    /// </summary>
    public static class ExifQuickReader
    {
        /// <summary>
        /// Walks the JPEG markers to the first start-of-frame (SOF0-SOF15 except DHT, JPG and DAC)
        /// and returns its width and height. Throws InvalidDataException for a file that is not a
        /// JPEG or has no frame header.
        /// </summary>
        public static Size GetJpegDimensions(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new BinaryReader(stream))
            {
                if (reader.ReadByte() != 0xFF || reader.ReadByte() != 0xD8)
                    throw new InvalidDataException("Not a JPEG file: " + path);

                while (stream.Position < stream.Length)
                {
                    if (reader.ReadByte() != 0xFF)
                        continue;

                    byte marker = reader.ReadByte();
                    // Fill bytes, stand-alone markers and restart markers carry no length.
                    if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD8))
                    {
                        if (marker == 0xFF) stream.Position--;
                        continue;
                    }
                    if (marker == 0xD9 || marker == 0xDA)
                        break;

                    int length = ReadBigEndianUInt16(reader);
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        reader.ReadByte(); // sample precision
                        int height = ReadBigEndianUInt16(reader);
                        int width = ReadBigEndianUInt16(reader);
                        return new Size(width, height);
                    }
                    stream.Position += length - 2;
                }
            }
            throw new InvalidDataException("No JPEG frame header found: " + path);
        }

        private static int ReadBigEndianUInt16(BinaryReader reader)
        {
            return (reader.ReadByte() << 8) | reader.ReadByte();
        }
    }
}
