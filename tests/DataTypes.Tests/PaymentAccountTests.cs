using Dorvolor.DataTypes.Financial;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class PaymentAccountTests
    {
        [Fact]
        public void ElementAccountIsValidOnlyWithTokenAccountAndAcceptor()
        {
            var account = new ElementCreditCardAccount { AccountToken = "token", AccountId = 1010, AcceptorId = "3928907" };
            Assert.True(account.IsInstanceValid);
            Assert.Equal(string.Empty, account.Message);

            account.AccountId = 0;
            account.AcceptorId = " ";
            Assert.False(account.IsInstanceValid);
            Assert.Equal("Missing Account ID", account.Message);
        }

        [Fact]
        public void XWebAccountNamesTheFirstMissingCredential()
        {
            var account = new XWebCheckingAccount { XWebId = "800000001", TerminalId = "  ", AuthenticationKey = "key" };

            Assert.False(account.IsInstanceValid);
            Assert.Equal("X-Web account missing Terminal ID", account.Message);

            account.TerminalId = "80000001";
            Assert.True(account.IsInstanceValid);
        }
    }
}
