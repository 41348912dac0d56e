using Dorvolor.Client.Login;
using Xunit;

namespace Dorvolor.Client.Tests
{
    public class ActivationTests
    {
        /// <summary>
        /// No activation values in the registry (HKLM\Software\Selvinor): the installation is not
        /// activated and no customer id is sent.
        /// </summary>
        [Fact]
        public void InstallationWithoutActivationValuesIsRefused()
        {
            LoginHelper.ResetCustomerInformation();

            Assert.False(LoginHelper.CheckCustomerIdAndActivationCode());
            Assert.Equal(-1, LoginHelper.CustomerId);
        }
    }
}
