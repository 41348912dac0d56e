using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class DataHelperTests
    {
        [Fact]
        public void ListDiffsMatchItemsByTheirPrimaryKey()
        {
            var oldItems = new List<ResPartyUserDef1> { new ResPartyUserDef1 { Id = 1, Name = "A" }, new ResPartyUserDef1 { Id = 2, Name = "B" } };
            var newItems = new List<ResPartyUserDef1> { new ResPartyUserDef1 { Id = 2, Name = "B2" }, new ResPartyUserDef1 { Id = 3, Name = "C" } };

            Assert.Equal(new[] { 3 }, DataHelper.GetAddedItems(newItems, oldItems).Select(i => i.Id));
            Assert.Equal(new[] { 1 }, DataHelper.GetDeletedItems(newItems, oldItems).Select(i => i.Id));
            Assert.Equal(new[] { "B2" }, DataHelper.GetUpdatedItems(newItems, oldItems).Select(i => i.Name));
        }

        [Fact]
        public void BuildsAMappedObjectWithItsForeignKeyObjectsFromARow()
        {
            var table = new DataTable();
            foreach (var column in new[] { "atid", "atPAid", "atOFid", "ofid", "atDTid", "dtid" })
                table.Columns.Add(column, typeof(int));
            table.Columns.Add("atDeleted", typeof(byte));
            table.Columns.Add("dtDescr", typeof(string));
            table.Rows.Add(7, 42, 3, 3, 5, 5, (byte)1, "Lab");

            var appliance = DataHelper.CreateObject<PatientAppliance>(table.Rows[0]);

            Assert.Equal(7, appliance.Id);
            Assert.Equal(42, appliance.PatientId);
            Assert.True(appliance.IsInactive);
            Assert.Equal(3, appliance.Office.Id);
            Assert.Equal("Lab", appliance.Destination.Description);
            Assert.Null(appliance.Appliance);
        }

        [Fact]
        public void ANullBooleanColumnReadsAsFalse()
        {
            var table = new DataTable();
            table.Columns.Add("atid", typeof(int));
            table.Columns.Add("atDeleted", typeof(byte));
            table.Rows.Add(7, DBNull.Value);

            Assert.False(DataHelper.CreateObject<PatientAppliance>(table.Rows[0]).IsInactive);
        }

        [Fact]
        public void TableDiffsReportOnlyChangedRowsAsUpdated()
        {
            var oldTable = NewKeyedTable((1, "A"), (2, "B"));
            var newTable = NewKeyedTable((1, "A"), (2, "B2"));

            Assert.Equal(new object[] { 2 }, DataHelper.GetUpdatedRows(newTable, oldTable).Select(r => r["id"]));
            Assert.Equal(2, DataHelper.GetAddedRows(newTable, null).Count);
        }

        private static DataTable NewKeyedTable(params (int Id, string Name)[] rows)
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.PrimaryKey = new[] { table.Columns["id"] };
            foreach (var row in rows)
                table.Rows.Add(row.Id, row.Name);
            return table;
        }
    }
}
