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
        public void SizePrefixBeyondTheGZipRatioIsRejected()
        {
            var packed = Compression.Compress(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, CompressionType.GZip);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Compression.Decompress(packed));

            System.BitConverter.GetBytes(1000000).CopyTo(packed, 0);
            Assert.Null(Compression.Decompress(packed));
        }
    }
}
