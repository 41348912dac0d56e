using Xunit;

namespace Dorvolor.Server.Tests
{
    public class EdgeProductKeyTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("ABCDE-FGHIJ-KLMNP-QRSTU-VWXY")]        // 24 characters: malformed
        [InlineData("AAAAA-AAAAA-AAAAA-AAAAA-AAAA0")]       // '0' is not a key character
        [InlineData("AAAAA-AAAAA-AAAAA-AAAAA-AAAAB")]       // well formed, its check character doesn't match
        public void KeyIsRefused(string productKey)
        {
            int modules, licences;

            Assert.False(EdgeProductKey.CheckProductKey(1, productKey, out modules, out licences));
            Assert.Equal(0, modules);
            Assert.Equal(0, licences);
        }
    }
}
