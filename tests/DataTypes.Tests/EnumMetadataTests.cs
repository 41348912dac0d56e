using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class EnumMetadataTests
    {
        [Fact]
        public void ReadsTheMetadataAttachedToEnumMembers()
        {
            Assert.Equal("Made", AppointmentStatusValue.Made.GetStringValue());
            Assert.Equal("Phone", FastFindParameter.PatientPhoneNumber.ToAbbreviationString());
            Assert.Equal("Patient Phone*", FastFindParameter.PatientPhoneNumber.ToDescriptionString());
            Assert.Equal(110, EnumUtils.ToColumnWidth(FastFindParameter.PatientPhoneNumber));
            Assert.Equal("Patient", AuditGeneralActions.PatientAddressChanged.ToTableMappingString());
            Assert.Equal("/Media/Customer/", WebServerFolders.SoundFiles.GetAttributeValue<WebServerFolderAttribute>().RelativeUrl);
        }

        [Fact]
        public void MembersWithoutMetadataFallBackToTheirName()
        {
            Assert.Equal("PatientAddress2", FastFindParameter.PatientAddress2.ToAbbreviationString());
            Assert.Null(FastFindParameter.PatientAddress2.GetStringValue());
            Assert.Equal(100, EnumUtils.ToColumnWidth(FastFindParameter.PatientLastName));
            Assert.False(FastFindParameter.PatientCity.ToDefaultBooleanValue());
        }

        [Fact]
        public void MessageVariableAttributesCanBeReadTwice()
        {
            Assert.Equal("@body", MessageVariable.Body.VariableName());
            Assert.Equal("Office Name", MessageVariable.OfficeName.Description());
        }
    }
}
