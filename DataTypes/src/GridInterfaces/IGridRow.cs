/*
 * Describes one grid row at a TimeSpan time with arbitrary Content and a read-only cell list that
 * is changed through its add and remove methods.
 */
using System;
using System.Collections.ObjectModel;

namespace Dorvolor.DataTypes.GridInterfaces
{
    public interface IGridRow
    {
        TimeSpan Time { get; set; }
        object Content { get; set; }
        int RowNumber { get; set; }
        bool IsDeleted { get; set; }

        ReadOnlyCollection<IGridCell> GridCells { get; }
        void AddGridCell(IGridCell cell);

        void RemoveGridCell(IGridCell cell);
    }
}
