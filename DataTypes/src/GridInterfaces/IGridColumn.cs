/*
 * Describes one grid column tied to an office, doctor and assistant on a date, with title, number,
 * group and notes. Through this interface its cells are read-only and change only via AddGridCell
 * and RemoveGridCell.
 */
using System;
using System.Collections.ObjectModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.GridInterfaces
{
    public interface IGridColumn
    {
        int OfficeId { get; set; }
        int DoctorId { get; set; }
        int AssistantId { get; set; }
        int ColumnGroup { get; set; }
        string ColumnTitle { get; set; }
        int ColumnNumber { get; set; }
        DateTime Date { get; set; }
        System.Collections.Generic.List<GridNote> Notes { get; }
        int Id { get; set; }
        bool IsDeleted { get; set; }

        ReadOnlyCollection<IGridCell> GridCells { get; }
        void AddGridCell(IGridCell cell);

        void RemoveGridCell(IGridCell cell);
    }
}
