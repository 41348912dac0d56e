using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.PathFinding;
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

        [Fact]
        public void ShortestPathReturnsTheCheapestRouteAndItsDistance()
        {
            var a = new Node(1, "A");
            var b = new Node(2, "B");
            var c = new Node(3, "C");
            a.Neighbors.Add(new EdgeToNeighbor(b, 4));
            a.Neighbors.Add(new EdgeToNeighbor(c, 10));
            b.Neighbors.Add(new EdgeToNeighbor(c, 3));
            var finder = new PathFinder();
            finder.Graph.Nodes.AddRange(new[] { a, b, c });

            Assert.Equal("The shortest path from 1 to 3 is 7 miles and goes as follows: 1 to 2\r\n2 to 3\r\n",
                finder.ShortestPath(a, c));
            Assert.Equal(3, finder.Graph.Nodes.Count);
        }
    }
}
