using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.GridInterfaces;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    /// <summary>
    /// GridRegionHelper is internal and the program reaches it through the EF Entities templates,
    /// whose attribute metadata EF can't load under Mono (it stops at the assembly's WPF types); the
    /// same code path runs on the self-tracking templates, called through reflection.
    /// </summary>
    public class GridRegionHelperTests
    {
        private static List<IGridTemplateRegion> Regions(IGridTemplateBase template)
        {
            var helper = typeof(Money).Assembly.GetType("Dorvolor.DataTypes.Helpers.GridRegionHelper");
            Func<string, List<IGridTemplateRegion>> call = name => (List<IGridTemplateRegion>)helper
                .GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { template });
            return call("CreateTemplateRegions").Concat(call("CreateOpenStartRegions")).ToList();
        }

        private static GridTemplate TemplateWithCells(params Tuple<int, int, GridCellStatus>[] cells)
        {
            var template = new GridTemplate { TimeUnits = 15 };
            var column = new GridColumn();
            template.GridColumns.Add(column);
            foreach (var cell in cells)
            {
                column.GridEmptyCells.Add(new GridEmptyCell { Time = DateTime.Today.AddMinutes(cell.Item1), ClassId = cell.Item2, CellStatus = cell.Item3 });
            }
            return template;
        }

        private static Tuple<int, int, GridCellStatus> Cell(int minute, int classId, GridCellStatus status = GridCellStatus.None)
        {
            return Tuple.Create(minute, classId, status);
        }

        [Fact]
        public void AdjacentCellsOfOneClassBecomeOneRegion()
        {
            // 8:00, 8:15 and 8:30 join; 9:00 follows a gap; 9:15 has another class.
            var template = TemplateWithCells(Cell(480, 2), Cell(495, 2), Cell(510, 2), Cell(540, 2), Cell(555, 3));

            var regions = Regions(template);

            Assert.Equal(new[] { "08:00:00/45/2", "09:00:00/15/2", "09:15:00/15/3" },
                regions.Select(r => r.StartTime + "/" + r.Length + "/" + r.ClassId));
            Assert.All(regions, r => Assert.Equal(0, r.Status));
        }

        [Fact]
        public void AnOpenStartCellJoinsItsRunAndAddsItsOwnRegion()
        {
            var template = TemplateWithCells(Cell(480, 1, GridCellStatus.OpenStart), Cell(495, 1), Cell(510, 1, GridCellStatus.Restricted));

            var regions = Regions(template);

            Assert.Equal(new[] { "08:00:00/30/0", "08:30:00/15/1", "08:00:00/30/-1" },
                regions.Select(r => r.StartTime + "/" + r.Length + "/" + r.Status));
        }
    }
}
