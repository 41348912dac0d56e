/*
 * Byte-array and file-path extensions that write bytes to disk, read a file into a byte array or
 * an open stream, and format bytes as hex. The three file methods share one pattern: they loop,
 * retry an IOException after a 500 ms pause, and on the fourth such failure, or on any other
 * exception, hand it to ExceptionRouter and stop instead of throwing. Callers therefore get a
 * result value (false, null or an empty stream) rather than an exception.
 */
namespace Dorvolor.DataTypes.ExtensionMethods
{
    using System;
    using System.Text;
    using System.ServiceModel.Channels;
    using System.Resources;
    using System.Drawing.Imaging;
    using Dorvolor.DataTypes.Helpers;

    public static class ByteArrayExtensionMethods
    {

        public static bool WriteToFile(this byte[] bytes, string fileName)
        {
            // Writes the whole array; a null array passes length 0 and is then rejected by the
            // overload below, so the call returns false.
            return WriteToFile(bytes, fileName, bytes == null ? 0 : bytes.Length);
        }

        public static string ToHexString(this byte[] bytes)
        {
            // Each byte becomes two lowercase hex digits, so the capacity is twice the length; for
            // example { 0x0A, 0xFF } gives "0x0aff". The array must be non-null.
            StringBuilder hex = new StringBuilder((bytes.Length * 2));
            foreach (byte b in bytes)
                hex.AppendFormat("{0:x2}", b);

            return "0x" + hex;
        }

        /// <summary>
        /// byteLength lets a caller write only a prefix of the array; a value larger than the array
        /// makes BinaryWriter throw, which lands in the general catch and returns false.
        /// </summary>
        public static bool WriteToFile(this byte[] bytes, string fileName, int byteLength)
        {
            var isDone = false;
            var retry = 0;
            while (true)
            {
                try
                {
                    if (bytes == null || string.IsNullOrWhiteSpace(fileName))
                    {
                        // Thrown inside the try, so it goes through the general catch below: it is
                        // reported once and not retried.
                        throw new System.Exception(string.Format("Trying to write an invalid file.  Path={0}, Bytes={1}", fileName ?? string.Empty, (bytes ?? new byte[0]).Length));
                    }
                    // FileMode.Create replaces any existing file with the same name.
                    using (var stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        using (var binWriter = new System.IO.BinaryWriter(stream))
                        {
                            binWriter.Write(bytes, 0, byteLength);
                            isDone = true;
                        }
                    }
                    break;
                }
                catch (System.IO.IOException ex)
                {
                    retry++;
                    // Trace: failures 1 to 3 each sleep 500 ms and loop again; the fourth makes
                    // retry 4, which is reported and ends the loop, so there are at most four
                    // attempts.
                    if (retry > 3)
                    {
                        var ioException = new System.IO.IOException("Problem saving file '" + fileName + "'", ex);
                        ExceptionRouter.Instance.HandleClientException(ioException, false);
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                catch (System.Exception ex)
                {
                    var ioException = new System.IO.IOException("Problem saving file '" + fileName + "'", ex);
                    ExceptionRouter.Instance.HandleClientException(ioException, false);
                    break;
                }
            }
            return isDone;
        }

        public static byte[] ReadFromFile(this string fileName)
        {
            byte[] bytes = null;
            var retry = 0;
            while (true)
            {
                try
                {
                    // FileShare.ReadWrite lets the open succeed even when other handles hold the
                    // file open for reading or writing.
                    using (var stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        using (var binReader = new System.IO.BinaryReader(stream))
                        {
                            bytes = binReader.ReadBytes((int)stream.Length);
                        }
                    }
                    break;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    ExceptionRouter.Instance.HandleClientException(ex, false);
                    break;
                }
                catch (System.IO.IOException ex)
                {
                    retry++;
                    if (retry > 3)
                    {
                        ExceptionRouter.Instance.HandleClientException(ex, false);
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                catch (System.Exception ex)
                {
                    ExceptionRouter.Instance.HandleClientException(ex, false);
                    break;
                }
            }
            // Null unless a read succeeded.
            return bytes;
        }

        public static System.IO.Stream ReadFromFileToStream(this string fileName)
        {
            System.IO.Stream stream = null;
            var retry = 0;
            while (true)
            {
                try
                {
                    // On success the open FileStream is returned; the caller owns it and must
                    // dispose it.
                    stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    break;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    ExceptionRouter.Instance.HandleClientException(ex, false);
                    // Every failure path substitutes an empty MemoryStream, so this method never
                    // returns null.
                    stream = new System.IO.MemoryStream();
                    break;
                }
                catch (System.IO.IOException ex)
                {
                    retry++;
                    try
                    {
                        if (stream != null) stream.Close();
                    }
                    catch
                    {
                    }
                    if (retry > 3)
                    {
                        ExceptionRouter.Instance.HandleClientException(ex, false);
                        stream = new System.IO.MemoryStream();
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        if (stream != null) stream.Close();
                    }
                    catch
                    {
                    }
                    ExceptionRouter.Instance.HandleClientException(ex, false);
                    stream = new System.IO.MemoryStream();
                    break;
                }
            }
            return stream;
        }
    }

}
