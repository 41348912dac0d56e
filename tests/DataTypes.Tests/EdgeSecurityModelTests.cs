using System.Linq;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class EdgeSecurityModelTests
    {
        [Fact]
        public void PermissionsSurviveTheTwoBitByteForm()
        {
            var model = new EdgeSecurityModel
            {
                ImagingGroup = EdgeSecurityMode.Undefined,
                ImagingEditors = EdgeSecurityMode.FullAccess,
                ArchiveImages = EdgeSecurityMode.ReadOnly,
                SchedulingGroup = EdgeSecurityMode.NoAccess,
                Scheduler = EdgeSecurityMode.FullAccess
            };

            var bits = EdgeSecurityModel.CreateSecurityBits(model);
            var loaded = EdgeSecurityModel.CreateSecurityModel(bits);

            // Ordinal 9 sits in byte 2 at bit offset 2; ordinal 102 is the last slot of byte 25.
            Assert.Equal((byte)EdgeSecurityMode.FullAccess << 2, bits[2] & 0x0C);
            Assert.Equal(EdgeSecurityMode.FullAccess, loaded.ImagingEditors);
            Assert.Equal(EdgeSecurityMode.ReadOnly, loaded.ArchiveImages);
            var ordinals = EdgeSecurityModel.SecurityPropertyAttributes.Values.Select(a => a.PropertyOrdinal);
            Assert.All(ordinals, o => Assert.Equal(model.GetSecurityModeByPropertyOrdinal(o), loaded.GetSecurityModeByPropertyOrdinal(o)));
        }

        [Fact]
        public void AGroupThatIsNotCustomOverridesItsMembersButKeepsTheirStoredValues()
        {
            var model = new EdgeSecurityModel { SchedulingGroup = EdgeSecurityMode.NoAccess, Scheduler = EdgeSecurityMode.FullAccess };

            Assert.Equal(EdgeSecurityMode.NoAccess, model.Scheduler);

            var loaded = EdgeSecurityModel.CreateSecurityModel(EdgeSecurityModel.CreateSecurityBits(model));
            loaded.SchedulingGroup = EdgeSecurityMode.Undefined;
            Assert.Equal(EdgeSecurityMode.FullAccess, loaded.Scheduler);
        }
    }
}
