using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class FastFindHelperTests
    {
        private const string PatientSql = "SELECT paid, paFullName FROM Patient";

        [Fact]
        public void TurnsPatientSearchFieldsIntoParameterizedSql()
        {
            var fields = new List<FastFindParameter> { FastFindParameter.PatientLastName, FastFindParameter.PatientPhoneNumber };

            var items = FastFindHelper.ConvertSearchParametersToQueryItems("(555) 123-4567", fields, ReportTableType.Patient, ".");
            var command = FastFindHelper.GetSqlCommand(ReportTableType.Patient, ReportTableType.Patient, items, PatientSql, 0, new List<int> { 3, 7 });

            Assert.StartsWith(PatientSql + " WHERE (paLastName LIKE @command1 OR paid IN (SELECT cdPAid FROM ContactDetail", command.CommandText);
            Assert.EndsWith(") AND paSTid IN(3,7)", command.CommandText);
            Assert.Equal("%(555) 123-4567%", command.Parameters["@command1"].Value);
            Assert.Equal("%5551234567%", command.Parameters["@command2"].Value);
        }

        [Fact]
        public void SplitsDelimitedNamesIntoLastAndFirstOrNickname()
        {
            var items = FastFindHelper.ConvertSearchParametersToQueryItems("smith.jo", new List<FastFindParameter> { FastFindParameter.PatientEmailAddress }, ReportTableType.Patient, ".");

            Assert.Equal(new[] { "paLastName", "paFirstName", "paLastName", "paNickName", "paEmail" }, items.Select(i => i.FieldName));
            Assert.Equal(new[] { "AND", "OR", "AND", null, null }, items.Select(i => i.ItemOperator));
            Assert.Null(items.Last().SearchObject);
        }

        [Fact]
        public void SearchesPhoneAndEmailOnlyForTextThatLooksLikeThem()
        {
            var fields = new List<FastFindParameter> { FastFindParameter.PatientPhoneNumber, FastFindParameter.PatientEmailAddress, FastFindParameter.PatientFirstName };

            var items = FastFindHelper.ConvertSearchParametersToQueryItems("anna", fields, ReportTableType.Patient, ".");

            Assert.Null(items[0].SearchObject);
            Assert.Null(items[1].SearchObject);
            Assert.Equal("%anna%", items[2].SearchObject);
            Assert.Null(items[2].ItemOperator);
        }

        [Fact]
        public void ASearchThatFitsNoSelectedFieldMatchesNothing()
        {
            var fields = new List<FastFindParameter> { FastFindParameter.PatientPhoneNumber, FastFindParameter.PatientEmailAddress };

            var items = FastFindHelper.ConvertSearchParametersToQueryItems("anna", fields, ReportTableType.Patient, ".");
            var command = FastFindHelper.GetSqlCommand(ReportTableType.Patient, ReportTableType.Patient, items, PatientSql, 0, null);

            Assert.Equal(PatientSql + " WHERE (1 = 0)", command.CommandText);
        }

        [Fact]
        public void ASwipedRewardCardReplacesEveryOtherCondition()
        {
            var items = FastFindHelper.ConvertSearchParametersToQueryItems(";123456789?", FastFindHelper.GetPatientSearchFields(), ReportTableType.Patient, ".");

            Assert.Equal(new[] { "prcDescr", "prcInactive" }, items.Select(i => i.FieldName));
            Assert.Equal("123456789", items[0].SearchObject);
            var command = FastFindHelper.GetSqlCommand(ReportTableType.Patient, ReportTableType.Patient, items, PatientSql + " WHERE paid > 0", 0, null);
            Assert.EndsWith(" AND (prcDescr LIKE @command1 AND prcInactive = @command2)", command.CommandText);
        }

        [Fact]
        public void DefaultOutputFieldsAndSearchFieldsFollowTheEnumMetadata()
        {
            var outputs = FastFindHelper.GetDefaultOutputFields(ReportTableType.PatientResParty, ReportTableType.Patient, false, false);
            Assert.Equal(new[] { FastFindParameter.PatientFullName, FastFindParameter.PatientPrimaryCode, FastFindParameter.ResPartyFullName }, outputs.ToArray());

            Assert.Equal(new[] { FastFindParameter.PatientFirstName, FastFindParameter.PatientLastName, FastFindParameter.PatientNickName,
                FastFindParameter.PatientPhoneNumber, FastFindParameter.PatientEmailAddress, FastFindParameter.PatientPrimaryCode },
                FastFindHelper.GetDefaultPatientSearchFields().ToArray());
        }
    }
}
