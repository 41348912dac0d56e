using System.Collections.Generic;
using Dorvolor.Server.LoginLayer;
using Xunit;

namespace Dorvolor.Server.Tests
{
    public class CloneTests
    {
        [Fact]
        public void DataContractCloneCopiesTheObject()
        {
            var source = new LoginLayerInfo { Description = "Office", ServerDnsName = "login.example", Port = 59000, UseReliable = true };

            LoginLayerInfo copy;
            Assert.True(Clone.DataContractClone(source, out copy));

            Assert.NotSame(source, copy);
            Assert.Equal(source.Identifier, copy.Identifier);
            Assert.Equal("Office", copy.Description);
            Assert.True(copy.UseReliable);
            Assert.Equal("net.tcp://login.example:59000/", copy.LoginLayerBaseAddress);
        }

        [Fact]
        public void PropertyCloneSharesListsUnlessAskedToCopyThem()
        {
            var source = new DbInfo { Name = "Main", Offices = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(1, "North") } };

            var shared = Clone.PropertyClone(source, new DbInfo());
            var copied = Clone.PropertyClone(source, new DbInfo(), true);
            source.Offices.Add(new KeyValuePair<int, string>(2, "South"));

            Assert.Equal("Main", copied.Name);
            Assert.Same(source.Offices, shared.Offices);
            Assert.Single(copied.Offices);
        }

        [Fact]
        public void BinaryCloneOfAnUnserializableObjectFails()
        {
            DbInfo copy;

            Assert.False(Clone.BinaryClone(new DbInfo(), out copy));
            Assert.Null(copy);
        }
    }
}
