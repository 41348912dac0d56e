/*
 * Packs byte arrays, strings and data-contract-serialized objects into a self-describing format
 * and unpacks them again. The Compress and CompressToString calls end in Compress_gzip,
 * Compress_LZ4 or Compress_None. Each of these writes the original length in the first 4 bytes and
 * a format marker at bytes 4 and 5. The Decompress overloads read that marker through
 * DetermineType and route to the matching decoder, and they catch every exception, returning null,
 * default or an empty string, while the Compress overloads let exceptions through. LZ4 work goes
 * through native imports whose library is chosen on the first LZ4 call and kept in the static Type
 * field for all later calls.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Dorvolor.DataTypes.Helpers
{
    public static class Compression
    {


        #region DLLImport

        /// <summary>
        /// Selects which of the three native import sets the LZ4 helpers call; it is null until the
        /// first LZ4 compress or decompress, which sets it through InitializeCompressionDll, and
        /// every later LZ4 call in the process reuses that choice.
        /// </summary>
        private static CompressionDllType? Type;

        // Largest expansion either format can produce per compressed byte
        private const long MaxGzipRatio = 1032;
        /// <summary>
        /// MaxGzipRatio is used by Decompress_gzip and MaxLZ4Ratio by Decompress_LZ4, in both cases
        /// only to bound the length read from a header before it becomes an allocation size.
        /// </summary>
        private const long MaxLZ4Ratio = 255;
        /// <summary>
        /// Each value maps to one import set below; x86_VC2010 is chosen from pointer size alone,
        /// and the two 64-bit values are chosen by trying a real compression.
        /// </summary>
        private enum CompressionDllType
        {
            x86_VC2010,
            x64_VC2010,
            x64_VC2012
        }

        /// <summary>
        /// The three groups of imports share entry points and signatures and differ only in the
        /// library file; the switches in Compress_LZ4 and Decompress_LZ4 call exactly one group
        /// according to Type.
        /// </summary>
        [DllImport("george.dll", EntryPoint = "LZ4_compress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_compress([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize);

        [DllImport("george.dll", EntryPoint = "LZ4_uncompress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source, int sourceIndex,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int outputSize);

        [DllImport("george.dll", EntryPoint = "LZ4_uncompress_unknownOutputSize", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress_unknownOutputSize([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize, int maxOutputSize);

        [DllImport("george_x64.dll", EntryPoint = "LZ4_compress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_compress_64([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize);

        [DllImport("george_x64.dll", EntryPoint = "LZ4_uncompress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress_64([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source, int sourceIndex,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int outputSize);

        [DllImport("george_x64.dll", EntryPoint = "LZ4_uncompress_unknownOutputSize", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress_unknownOutputSize_64([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize, int maxOutputSize);

        [DllImport("george_x64_2012.dll", EntryPoint = "LZ4_compress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_compress_64_2012([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize);

        [DllImport("george_x64_2012.dll", EntryPoint = "LZ4_uncompress", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress_64_2012([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source, int sourceIndex,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int outputSize);

        [DllImport("george_x64_2012.dll", EntryPoint = "LZ4_uncompress_unknownOutputSize", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 LZ4_uncompress_unknownOutputSize_64_2012([MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] source,
                [MarshalAs(UnmanagedType.LPArray,
                ArraySubType = UnmanagedType.U1)] byte[] dest, int inputSize, int maxOutputSize);

        
        #endregion

        #region Gzip

        /// <summary>
        /// Gzips the input and prefixes the original length as 4 bytes in machine byte order, so
        /// the gzip magic bytes land at offsets 4 and 5 where DetermineType looks for them;
        /// Decompress_gzip reads this layout back.
        /// </summary>
        private static Byte[] Compress_gzip(Byte[] bytes)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // leaveOpen is true so memory stays usable after the GZipStream is disposed, and
                // that dispose, at the end of this statement, has to come before the copy because
                // it flushes the last block and the gzip trailer.
                using (GZipStream gzip = new GZipStream(memory, CompressionMode.Compress, true))
                    gzip.Write(bytes, 0, bytes.Length);
                using (var output = new MemoryStream())
                {
                    // The length goes in first and the whole gzip buffer follows; WriteTo copies
                    // the full contents of memory regardless of its Position.
                    output.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                    memory.Position = 0;
                    memory.WriteTo(output);
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Produces bare gzip with no length prefix or marker, so its output belongs with
        /// DecompressGZipWithoutHeader rather than the Decompress overloads, which read the first 4
        /// bytes as a length.
        /// </summary>
        public static byte[] CompressGZipWithoutHeader(string value)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(memory, CompressionMode.Compress))
                {
                    byte[] bytesToCompress = System.Text.Encoding.UTF8.GetBytes(value);
                    gzip.Write(bytesToCompress, 0, bytesToCompress.Length);
                    // Closing the gzip stream flushes its final block and trailer into memory and
                    // also closes memory; ToArray still returns the contents of a closed
                    // MemoryStream.
                    gzip.Close();
                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// Reverses CompressGZipWithoutHeader by inflating to the end of the stream and decoding
        /// UTF-8; unlike the Decompress overloads it lets invalid data and null input throw.
        /// </summary>
        public static String DecompressGZipWithoutHeader(byte[] bytes)
        {
            using (MemoryStream compressedStream = new MemoryStream(bytes))
            using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
            using (MemoryStream resultStream = new MemoryStream())
            {
                zipStream.CopyTo(resultStream);
                return System.Text.Encoding.UTF8.GetString(resultStream.ToArray());
            }
        }

        #endregion

        #region Compress
        /// <summary>
        /// Output layout is [4-byte original length]['O','1',0,0][the bytes unchanged], so that
        /// DetermineType tells it apart as it does LZ4 data.
        /// </summary>
        private static byte[] Compress_None(byte[] bytes)
        {
            var data = new byte[bytes.Length + 8];
            BitConverter.GetBytes(bytes.Length).CopyTo(data, 0);
            data[4] = (byte)'O';
            data[5] = (byte)'1';
            bytes.CopyTo(data, 8);
            return data;
        }

        /// <summary>
        /// Compress bytes into LZ4 or gzip bytes
        /// </summary>
        public static byte[] Compress(byte[] bytes, CompressionType compressionType)
        {
            byte[] returnBytes = null;

            // An unrecognised CompressionType value gives null.
            switch (compressionType)
            {
                case CompressionType.LZ4:
                    returnBytes = Compress_LZ4(bytes);
                    break;
                case CompressionType.GZip:
                    returnBytes = Compress_gzip(bytes);
                    break;
                case CompressionType.None:
                    returnBytes = Compress_None(bytes);
                    break;
            }

            return returnBytes;
        }

        /// <summary>
        /// Compress object, could be as structure type or class type into LZ4 or gzip bytes
        /// </summary>
        public static byte[] Compress(Object value, CompressionType compressionType)
        {
            // No extra known types, no limit on objects in the graph, extension data kept, and
            // object references preserved, so an instance reached twice or through a cycle is
            // written once and then referenced by id.
            var serializer = new System.Runtime.Serialization.DataContractSerializer(
                            value.GetType(),
                            null,
                            Int32.MaxValue,
                            false,
                            true,
                            null);

            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                byte[] bytes = stream.ToArray();

                byte[] compressedBytes = null;

                // An unrecognised compressionType leaves compressedBytes null, as in the other
                // overloads.
                switch (compressionType)
                {
                    case CompressionType.LZ4:
                        compressedBytes = Compress_LZ4(bytes);
                        break;
                    case CompressionType.GZip:
                        compressedBytes = Compress_gzip(bytes);
                        break;
                    case CompressionType.None:
                        compressedBytes = Compress_None(bytes);
                        break;
                }

                return compressedBytes;
            }
        }

        /// <summary>
        /// Compress object, could be as structure type or class type into string
        /// </summary>
        public static string CompressToString(Object value, CompressionType compressionType)
        {
            byte[] compressedBytes = Compress(value, compressionType);
            return Convert.ToBase64String(compressedBytes);
        }

        /// <summary>
        /// compresses and converts a String into a gzip (compressed) byte stored in a string
        /// </summary>
        public static string Compress(string text, CompressionType compressionType)
        {
            // Empty or whitespace-only text gives an empty string, which Decompress(string) also
            // maps to an empty string; null text throws here. Only the check trims, so non-blank
            // text is encoded with its surrounding spaces.
            if (text.Trim().Length == 0)
                return String.Empty;

            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] returnBytes = null;

            switch (compressionType)
            {
                case CompressionType.LZ4:
                    returnBytes = Compress_LZ4(bytes);
                    break;
                case CompressionType.GZip:
                    returnBytes = Compress_gzip(bytes);
                    break;
                case CompressionType.None:
                    returnBytes = Compress_None(bytes);
                    break;
            }

            // The base64 result pairs with Decompress(string), which decodes it and reads the
            // unpacked bytes as UTF-8.
            return Convert.ToBase64String(returnBytes);

        }

        /// <summary>
        /// converts a String into a gzip (compressed) a byte-array
        /// </summary>
        public static byte[] Compress(String text, Encoding encoding, CompressionType compressionType)
        {
            // Unlike the string-returning overload, blank text gives null here; Decompress(byte[],
            // Encoding) with the same encoding reverses a non-null result.
            if (text.Trim().Length == 0)
                return null;

            byte[] bytes = encoding.GetBytes(text);
            byte[] returnBytes = null;

            switch (compressionType)
            {
                case CompressionType.LZ4:
                    returnBytes = Compress_LZ4(bytes);
                    break;
                case CompressionType.GZip:
                    returnBytes = Compress_gzip(bytes);
                    break;
                case CompressionType.None:
                    returnBytes = Compress_None(bytes);
                    break;
            }

            return returnBytes;
        }

        #endregion
        #region Decompress

        /// <summary>
        /// decompresses a gzip (compressed) byte-array
        /// </summary>
        private static byte[] Decompress_gzip(byte[] compressed)
        {
            using (var memory = new MemoryStream())
            {
                // Input shorter than 4 bytes makes ToInt32 throw, which the public callers turn
                // into their failure value.
                int dataLength = BitConverter.ToInt32(compressed, 0);
                // Rejects a negative length, or one larger than the payload could inflate to plus
                // 64 bytes of slack, before it is used to size the buffer; for a 100-byte input
                // the limit is 96 * 1032 + 64 = 99,136.
                if (dataLength < 0 || dataLength > (compressed.Length - 4) * MaxGzipRatio + 64)
                    throw new InvalidDataException("Decompressed size is not valid.");
                // Only the gzip part is copied, so once rewound the stream starts at the gzip
                // header.
                memory.Write(compressed, 4, compressed.Length - 4);

                var buffer = new byte[dataLength];

                memory.Position = 0;
                using (GZipStream gzip = new GZipStream(memory, CompressionMode.Decompress))
                {
                    int offset = 0;
                    int read;
                    // Read may return fewer bytes than asked, so reading repeats until the buffer
                    // is full or the stream ends; if it ends early the rest of the buffer stays
                    // zero, data beyond dataLength is never read, and a length of 0 skips reading
                    // entirely.
                    while (offset < buffer.Length && (read = gzip.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }

                return buffer;
            }
        }

        /// <summary>
        /// Decompress and convert a gzip (compressed) byte-array into type
        /// </summary>
        /// <param name="compressedText">Base64 text of the compressed bytes</param>
        public static T Decompress<T>(string compressedText)
            where T : class
        {
            // Decodes base64 and hands off to Decompress<T>(byte[]); any failure, invalid base64
            // included, yields null, the same result as blank input, so callers can't tell the two
            // apart.
            try
            {
                if (compressedText == null || compressedText.Trim().Length == 0)
                    return default(T);

                byte[] compressed = Convert.FromBase64String(compressedText);

                return Decompress<T>(compressed);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Decompress and convert a gzip (compressed) byte-array into type
        /// </summary>
        public static T Decompress<T>(byte[] compressed)
            where T : class
        {
            try
            {
                if (compressed == null || compressed.Length == 0)
                    return default(T);

                byte[] bytes = null;

                switch (DetermineType(compressed))
                {
                    case CompressionType.GZip:
                        bytes = Decompress_gzip(compressed);
                        break;
                    case CompressionType.LZ4:
                        bytes = Decompress_LZ4(compressed);
                        break;
                    case CompressionType.None:
                        // The None format just drops the 8-byte header; the stored length is not
                        // compared with what remains.
                        bytes = compressed.Skip(8).ToArray();
                        break;
                }

                var type = typeof(T);

                // Reads with a default serializer for T and casts with as, so an object that isn't
                // a T gives null, and any exception, such as corrupt XML, also gives null.
                var ser = new System.Runtime.Serialization.DataContractSerializer(type);
                using (var stream = new MemoryStream(bytes))
                {
                    var obj = ser.ReadObject(stream);
                    return obj as T;
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns the unpacked bytes for any of the three formats, or null for null, empty or
        /// undecodable input.
        /// </summary>
        public static byte[] Decompress(byte[] compressed)
        {
            try
            {
                if (compressed == null || compressed.Length == 0)
                    return null;

                byte[] bytes = null;

                switch (DetermineType(compressed))
                {
                    case CompressionType.GZip:
                        bytes = Decompress_gzip(compressed);
                        break;
                    case CompressionType.LZ4:
                        bytes = Decompress_LZ4(compressed);
                        break;
                    case CompressionType.None:
                        bytes = compressed.Skip(8).ToArray();
                        break;
                }

                return bytes;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// decompresses and converts a gzip (compressed) byte-array into a encoded string
        /// </summary>
        /// <param name="compressedText">Base64 text of the compressed bytes</param>
        public static string Decompress(string compressedText)
        {
            // Reverses Compress(string, CompressionType) by base64 decoding, unpacking and reading
            // UTF-8; blank input and every failure give an empty string.
            try
            {
                if (compressedText == null || compressedText.Trim().Length == 0)
                    return String.Empty;

                byte[] compressed = Convert.FromBase64String(compressedText);
                byte[] bytes = null;

                switch (DetermineType(compressed))
                {
                    case CompressionType.GZip:
                        bytes = Decompress_gzip(compressed);
                        break;
                    case CompressionType.LZ4:
                        bytes = Decompress_LZ4(compressed);
                        break;
                    case CompressionType.None:
                        bytes = compressed.Skip(8).ToArray();
                        break;
                }

                return Encoding.UTF8.GetString(bytes);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// converts a gzip (compressed) byte-array into a decoded string
        /// </summary>
        public static string Decompress(byte[] compressed, Encoding encoding)
        {
            // Reverses Compress(String, Encoding, CompressionType); the caller must pass the
            // encoding used there, and null, empty or undecodable input gives an empty string.
            try
            {
                if (compressed == null || compressed.Length == 0)
                    return String.Empty;

                byte[] bytes = null;

                switch (DetermineType(compressed))
                {
                    case CompressionType.GZip:
                        bytes = Decompress_gzip(compressed);
                        break;
                    case CompressionType.LZ4:
                        bytes = Decompress_LZ4(compressed);
                        break;
                    case CompressionType.None:
                        bytes = compressed.Skip(8).ToArray();
                        break;
                }

                return encoding.GetString(bytes);

            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        #endregion

        #region DetermineType

        /// <summary>
        /// Only bytes 4 and 5 are checked. Gzip data carries its magic 31,139 there, LZ4 data
        /// carries 'O','2' and unpacked data 'O','1'. Anything unrecognised, and any input of 8
        /// bytes or fewer, is treated as gzip.
        /// </summary>
        private static CompressionType DetermineType(byte[] compressedBytes)
        {
            // An input of exactly 8 bytes is an empty payload with its header, such as
            // Compress_None of an empty array; it still unpacks to an empty array, because
            // Decompress_gzip reads a length of 0 and never touches the gzip data.
            if(compressedBytes.Length > 8)
            {
                if (compressedBytes[4] == 31 && compressedBytes[5] == 139)
                    return CompressionType.GZip;
                else if (compressedBytes[4] == 'O' && compressedBytes[5] == '2')
                    return CompressionType.LZ4;
                else if (compressedBytes[4] == 'O' && compressedBytes[5] == '1')
                    return CompressionType.None;
                else // for compatibility
                    return CompressionType.GZip;
            }
            else
                return CompressionType.GZip;
        }

        #endregion

        #region LZ4

        private static void InitializeCompressionDll()
        {
            // A 4-byte pointer means a 32-bit process, which can only load the 32-bit library, so
            // no trial is made.
            if (IntPtr.Size == 4)
            {
                Type = CompressionDllType.x86_VC2010;
                return;
            }

            var testData = Encoding.Default.GetBytes("TestString");
            try
            {
                // Type is set before the trial so Compress_LZ4 skips initialisation and calls the
                // x64 VC2010 imports; any failure there, such as a missing library or entry point,
                // switches to the VC2012 imports, which are not tried here, so a problem with them
                // shows up on the caller's own LZ4 call.
                Type = CompressionDllType.x64_VC2010;
                Compress_LZ4(testData);
            }
            catch
            {
                Type = CompressionDllType.x64_VC2012;
            }
        }

        private static byte[] Compress_LZ4(byte[] bytes)
        {
            // Initialisation happens on the first LZ4 call, and the choice stored in Type then
            // holds for the rest of the process.
            if (!Type.HasValue)
                InitializeCompressionDll();

            try
            {
                // Starts with room for the input plus 10 percent, rounded up: 1,000 input bytes
                // give a 1,100-byte buffer.
                var dest = new byte[bytes.Length + (int)Math.Ceiling(bytes.Length * 0.1)];
                byte[] compressedData = null;
                int length = 0;

                while (true)
                {
                    switch (Type.Value)
                    {
                        case CompressionDllType.x86_VC2010:
                            length = LZ4_compress(bytes, dest, bytes.Length);
                            break;
                        case CompressionDllType.x64_VC2010:
                            length = LZ4_compress_64(bytes, dest, bytes.Length);
                            break;
                        case CompressionDllType.x64_VC2012:
                            length = LZ4_compress_64_2012(bytes, dest, bytes.Length);
                            break;
                        default:
                            throw new NotImplementedException(String.Format("This compression DLL type is not implemented: {0}", Type.Value));
                    }
                    // If the native call reports a length beyond the buffer, the loop allocates
                    // exactly that many bytes and compresses again.
                    if (length <= dest.Length)
                        break;
                    dest = new byte[length];
                }

                // The 8 extra bytes hold the header: the original length at bytes 0 to 3 and the
                // marker at bytes 4 and 5.
                compressedData = new byte[length + 8];

                BitConverter.GetBytes(bytes.Length).CopyTo(compressedData, 0);
                // On a little-endian machine each short takes 2 bytes, so the first write puts 'O'
                // at byte 4 and 0 at byte 5, and the second overwrites byte 5 with '2' and puts 0
                // at byte 6; byte 7 stays 0, leaving 'O','2' where DetermineType looks for LZ4.
                BitConverter.GetBytes((short)'O').CopyTo(compressedData, 4);
                BitConverter.GetBytes((short)'2').CopyTo(compressedData, 5);

                Array.Copy(dest, 0, compressedData, 8, length);
                return compressedData;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the layout written by Compress_LZ4 and uses the stored original length as the
        /// exact output size.
        /// </summary>
        private static byte[] Decompress_LZ4(byte[] bytes)
        {
            if (!Type.HasValue)
                InitializeCompressionDll();

            // This also makes sure the 4-byte length at offset 0 can be read.
            if (bytes.Length < 8)
                throw new InvalidDataException("Compressed data is too short.");

            int inputSize = BitConverter.ToInt32(bytes, 0);
            // Rejects a negative length, or one beyond what the payload could expand to plus 16
            // bytes, before allocating; a 108-byte input allows at most 100 * 255 + 16 = 25,516
            // bytes.
            if (inputSize < 0 || inputSize > (bytes.Length - 8) * MaxLZ4Ratio + 16)
                throw new InvalidDataException("Decompressed size is not valid.");

            var dest = new byte[inputSize];
            int length = 0;

            switch (Type.Value)
            {
                case CompressionDllType.x86_VC2010:
                    // Offset 8 points the native call past the header.
                    length = LZ4_uncompress(bytes, 8, dest, inputSize);
                    break;
                case CompressionDllType.x64_VC2010:
                    length = LZ4_uncompress_64(bytes, 8, dest, inputSize);
                    break;
                case CompressionDllType.x64_VC2012:
                    length = LZ4_uncompress_64_2012(bytes, 8, dest, inputSize);
                    break;
                default:
                    throw new NotImplementedException(String.Format("This compression DLL type is not implemented: {0}", Type.Value));
            }

            // The native return value must equal the payload size after the header, or the data is
            // treated as corrupt; the public callers catch this and return their failure value.
            if (length != bytes.Length - 8)
                throw new Exception("Decompressed bytes is not correct.");

            return dest;
        }
        #endregion

    }
}
