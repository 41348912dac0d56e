using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class CompressionTests
    {
        [Fact]
        public void GZipRoundTripsADataContractObjectAndText()
        {
            var original = new GenericDbItem { Id = 42, Name = new string('x', 500) };

            var packed = Compression.CompressToString(original, CompressionType.GZip);
            var unpacked = Compression.Decompress<GenericDbItem>(packed);

            Assert.True(packed.Length < 500);
            Assert.Equal(42, unpacked.Id);
            Assert.Equal(original.Name, unpacked.Name);
            Assert.Equal("hello hello hello", Compression.Decompress(Compression.Compress("hello hello hello", CompressionType.GZip)));
        }

        [Fact]
        public void UnpackedTextRoundTrips()
        {
            Assert.Equal("hello hello hello", Compression.Decompress(Compression.Compress("hello hello hello", CompressionType.None)));
        }

        [Fact]
        public void LZ4RoundTripsThroughTheNativeLibrary()
        {
            var text = string.Join(" ", System.Linq.Enumerable.Repeat("appointment reminder", 50));

            var packed = Compression.Compress(System.Text.Encoding.UTF8.GetBytes(text), CompressionType.LZ4);

            Assert.True(packed.Length < text.Length / 4);
            Assert.Equal(new byte[] { (byte)'O', (byte)'2' }, new[] { packed[4], packed[5] });
            Assert.Equal(text, System.Text.Encoding.UTF8.GetString(Compression.Decompress(packed)));
        }

        [Fact]
        public void SizePrefixBeyondTheGZipRatioIsRejected()
        {
            var packed = Compression.Compress(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, CompressionType.GZip);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Compression.Decompress(packed));

            System.BitConverter.GetBytes(1000000).CopyTo(packed, 0);
            Assert.Null(Compression.Decompress(packed));
        }
    }
}
