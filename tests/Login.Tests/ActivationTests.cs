using System;
using Microsoft.Win32;
using Xunit;

namespace Dorvolor.Client.Login.Tests
{
    /// <summary>
    /// The client's activation read (HKLM\Software\Selvinor) refuses installations; no activation
    /// code is made here.
    /// </summary>
    public class ActivationTests : IDisposable
    {
        public ActivationTests()
        {
            MachineRegistry.Use();
            LoginHelper.ResetCustomerInformation();
        }

        public void Dispose()
        {
            LoginHelper.ResetCustomerInformation();
            RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).DeleteSubKeyTree("Software\\Selvinor", false);
        }

        [Fact]
        public void InstallationWithoutActivationValuesIsRefused()
        {
            Assert.False(LoginHelper.CheckCustomerIdAndActivationCode());
            Assert.Equal(-1, LoginHelper.CustomerId);
        }

        [Fact]
        public void ActivationCodeThatDoesNotDecryptToACustomerIdIsRefused()
        {
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey("Software\\Selvinor"))
            {
                key.SetValue("ActivationCode", Convert.ToBase64String(new byte[32]));
                key.SetValue("MachineIdentifier", "MACHINE-1");
                key.SetValue("SerialNumber", "SERIAL-1");
            }

            Assert.False(LoginHelper.CheckCustomerIdAndActivationCode());
            Assert.Equal("SERIAL-1", LoginHelper.SerialNumber);
        }
    }
}
