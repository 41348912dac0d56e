/*
 * Describes a whole grid template: id, name, optional color, date, time units, columns, rows, an
 * EmptyCells list and notes. Columns and Rows can be replaced wholesale through their setters,
 * while EmptyCells and Notes expose only their list. Cells, columns and rows each have a matching
 * pair of add and remove methods. IsChanged has no setter, so tracking changes is left to the
 * implementer.
 */
using System;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.GridInterfaces
{
    public interface IGridTemplateBase
    {
        int TemplateId { get; set; }
        string TemplateName { get; set; }
        System.Collections.Generic.List<IGridCell> EmptyCells { get; }
        int TimeUnits { get; set; }
        int? TemplateColor { get; set; }
        DateTime Date { get; set; }
        System.Collections.Generic.List<IGridColumn> Columns { get; set; }
        System.Collections.Generic.List<IGridRow> Rows { get; set; }
        /// <summary>
        /// Unsigned 16-bit, so the offset cannot be negative and cannot exceed 65535.
        /// </summary>
        ushort ColumnOffset { get; set; }
        System.Collections.Generic.List<GridNote> Notes { get; }

        void AddGridCell(IGridCell cell);

        void RemoveGridCell(IGridCell cell);

        void AddColumn(IGridColumn column);

        void RemoveColumn(IGridColumn column);

        void AddRow(IGridRow row);

        void RemoveRow(IGridRow row);

        string OfficeName { get; set; }
        string OrthodontistName { get; set; }

        bool IsChanged { get; }
    }
}
