using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class SmallHelpersTests
    {
        [Fact]
        public void NamesSizesAndIntegratorTokensAreLookedUp()
        {
            Assert.Equal("Dr Ann Lee", NameHelper.UpdateName(" Dr ", "Ann", null, "Lee"));
            Assert.Equal(0, SizeFinder.GetSizeOfObject(null));
            Assert.True(SizeFinder.GetSizeOfObject(new GenericDbItem { Id = 1, Name = "Chair 1" }) > 0);

            Assert.Equal(EdgeIntegratorTokens.TeleVox, EdgeIntegratorTokens.GetIntegratorTokenByIntegratorName("TeleVox"));
            Assert.Equal("TeleVox", EdgeIntegratorTokens.GetIntegratorNameByIntegratorToken(EdgeIntegratorTokens.TeleVox));
            Assert.Equal(string.Empty, EdgeIntegratorTokens.GetIntegratorTokenByIntegratorName("televox"));
        }
    }
}
