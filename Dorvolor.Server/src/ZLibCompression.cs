#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Dorvolor.Server
{
    /// <summary>
    /// A wrapper for the ZLib.DLL
    /// </summary>
    public static class ZLibCompression
    {
        #region Methods

        /// <summary>
        /// Compresses a block in memory to another block in memory.
        /// Note that destLen specifies both an input and an output: the size of dest on input and the compressed size on output.
        /// </summary>
        /// <returns>The zlib status code of this operation.</returns>
        [DllImport("zlibwapi.DLL", EntryPoint = "compress2")]
        internal static extern int CompressByteArray(byte[] dest, ref int destLen, byte[] src, int srcLen, int level);

        /// <summary>
        /// Uncompresses a block in memory to another block in memory
        /// </summary>
        /// <returns>The zlib status code of this operation.</returns>
        [DllImport("zlibwapi.DLL", EntryPoint = "uncompress")]
        internal static extern int UncompressByteArray(byte[] dest, ref int destLen, byte[] src, int srcLen);

        /// <summary>
        /// Compresses a block in memory to another block in memory.
        /// Note that destLen specifies both an input and an output: the size of dest on input and the compressed size on output.
        /// </summary>
        /// <returns>The zlib status code of this operation.</returns>
        [DllImport("zlibwapi64.DLL", EntryPoint = "compress2")]
        internal static extern int CompressByteArray64(byte[] dest, ref int destLen, byte[] src, int srcLen, int level);

        /// <summary>
        /// Uncompresses a block in memory to another block in memory
        /// </summary>
        /// <returns>The zlib status code of this operation.</returns>
        [DllImport("zlibwapi64.DLL", EntryPoint = "uncompress")]
        internal static extern int UncompressByteArray64(byte[] dest, ref int destLen, byte[] src, int srcLen);

        public static byte[] CompressBytes(byte[] data, int level = 6)
        {
            int iSize = data.Length;

            // oversize the buffer for all sizes of data to be compressed
            iSize = Convert.ToInt32(iSize + (iSize * .01) + 12);
            byte[] bOut = new byte[iSize];

            // make sure we're running as a 64 bit process
            bool is64 = Marshal.SizeOf(IntPtr.Zero) == 8;

            // Call using zlibwapi64 if 64 else use zlibwapi
            if (is64)
                CompressByteArray64(bOut, ref iSize, data, data.Length, level);
            else
                CompressByteArray(bOut, ref iSize, data, data.Length, level);

            // copy the compressed bytes into an array of the exact size
            data = new byte[iSize];
            Array.Copy(bOut, data, iSize);

            bOut = null;

            return data;
        }

        public static byte[] UncompressBytes(byte[] data)
        {
            int iSize = data.Length * 15; // you can uncompress up to 15 times as much data

            // oversize the buffer for all sizes of data to be uncompressed
            iSize = Convert.ToInt32(iSize + (iSize * .01) + 12);
            byte[] bOut = new byte[iSize];

            // make sure we're running as a 64 bit process
            bool is64 = Marshal.SizeOf(IntPtr.Zero) == 8;

            // Call using zlibwapi64 if 64 else use zlibwapi, growing the buffer while it is too small
            int iCapacity = iSize;
            int status;
            do
            {
                iSize = iCapacity;
                if (is64)
                    status = UncompressByteArray64(bOut, ref iSize, data, data.Length);
                else
                    status = UncompressByteArray(bOut, ref iSize, data, data.Length);
                if (status == -5) // Z_BUF_ERROR
                {
                    iCapacity *= 2;
                    bOut = new byte[iCapacity];
                }
            } while (status == -5);

            // copy the uncompressed bytes into an array of the exact size
            data = new byte[iSize];
            Array.Copy(bOut, data, iSize);

            bOut = null;

            return data;
        }

        #endregion
    }
}
