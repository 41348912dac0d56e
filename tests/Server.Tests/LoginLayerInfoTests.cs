using Dorvolor.Server.LoginLayer;
using Xunit;

namespace Dorvolor.Server.Tests
{
    public class LoginLayerInfoTests
    {
        [Fact]
        public void HostAndPortMakeTheLoginLayerAddress()
        {
            var info = new LoginLayerInfo { ServerDnsName = "login.example" };
            Assert.Null(info.LoginLayerBaseAddress);

            info.Port = 59000;

            Assert.Equal("net.tcp://login.example:59000/", info.LoginLayerBaseAddress);
        }

        [Fact]
        public void AddressSetDirectlyStaysUntilHostOrPortChanges()
        {
            var info = new LoginLayerInfo { LoginLayerBaseAddress = "net.tcp://other.example:1/" };
            info.ServerDnsName = "login.example";
            Assert.Equal("net.tcp://other.example:1/", info.LoginLayerBaseAddress);

            info.Port = 59000;
            info.ServerDnsName = "backup.example";

            Assert.Equal("net.tcp://backup.example:59000/", info.LoginLayerBaseAddress);
        }
    }
}
