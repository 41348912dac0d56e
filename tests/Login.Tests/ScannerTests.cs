using Biometrics;
using Xunit;

namespace Dorvolor.Client.Login.Tests
{
    public class ScannerTests
    {
        [Fact]
        public void MachineWithoutAReaderHasNoScanner()
        {
            MachineRegistry.Use();

            ScanExisting.InitializeScanner();
            ScanNewPrints.InitializeScanner();

            Assert.Null(ScanExisting.Instance);
            Assert.Null(ScanNewPrints.Instance);
            ScanExisting.QuitScanning();
            ScanNewPrints.QuitScanning();
        }
    }
}
