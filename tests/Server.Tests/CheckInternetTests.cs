using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Dorvolor.Server.Tests
{
    public class CheckInternetTests
    {
        [Fact]
        public void ListeningHostResponds()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;

                Assert.True(CheckInternet.ValidateHostIsResponding("127.0.0.1", port, 5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ClosedPortDoesNotRespond()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.False(CheckInternet.ValidateHostIsResponding("127.0.0.1", port, 5000));
        }
    }
}
