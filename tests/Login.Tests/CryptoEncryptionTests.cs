using Dorvolor.Server.Common;
using Xunit;

namespace Dorvolor.Client.Login.Tests
{
    public class CryptoEncryptionTests
    {
        [Fact]
        public void EncryptedTextDecryptsWithTheSamePassword()
        {
            string encrypted = CryptoEncryption.Crypt("Orthodontic office", "password", true);

            Assert.NotEqual("Orthodontic office", encrypted);
            Assert.Equal("Orthodontic office", CryptoEncryption.Crypt(encrypted, "password", false));
        }
    }
}
