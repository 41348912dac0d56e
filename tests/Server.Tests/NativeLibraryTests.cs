using System.Linq;
using System.Text;
using Xunit;
using EncryptionLibrary = Dorvolor.Server.Common.Encryption.Encryption;

namespace Dorvolor.Server.Tests
{
    /// <summary>
    /// Runs through the native stand-ins built by stubs/george, copied beside the assembly.
    /// </summary>
    public class NativeLibraryTests
    {
        [Fact]
        public void EncryptingTwiceWithOneKeyGivesTheInputBack()
        {
            var key = EncryptionLibrary.MD5Hash(42);
            var plain = Encoding.ASCII.GetBytes("operator password");

            var encrypted = EncryptionLibrary.Encrypt(key, plain);

            Assert.False(plain.SequenceEqual(encrypted));
            Assert.Equal(plain, EncryptionLibrary.Encrypt(key, encrypted));
            Assert.False(encrypted.SequenceEqual(EncryptionLibrary.Encrypt(EncryptionLibrary.MD5Hash(43), plain)));
        }

        [Fact]
        public void CompressedBytesUncompressToTheInput()
        {
            // UncompressBytes makes room for 15 times the compressed size, so the data compresses less than that.
            var data = Encoding.ASCII.GetBytes(string.Join(",", Enumerable.Range(0, 1000)));

            var compressed = ZLibCompression.CompressBytes(data);

            Assert.True(compressed.Length < data.Length);
            Assert.Equal(data, ZLibCompression.UncompressBytes(compressed));
        }

        [Fact]
        public void RepetitiveBytesUncompressToTheInput()
        {
            var data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("<row>0</row>", 5000)));

            var compressed = ZLibCompression.CompressBytes(data);

            Assert.True(compressed.Length * 20 < data.Length);
            Assert.Equal(data, ZLibCompression.UncompressBytes(compressed));
        }
    }
}
