/*
 * Describes one grid cell: its row and column position, integer foreground and background colors,
 * display and information text, date and time, template and class ids, and flags for selection,
 * deletion, status, mode and whether it may act as a drag-drop target.
 */
using System;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.GridInterfaces
{
    public interface IGridCell
    {
        int BackgroundColor { get; set; }
        int ForegroundColor { get; set; }
        int Row { get; set; }
        int Column { get; set; }
        string Text { get; set; }
        string InformationText { get; set; }
        DateTime Date { get; set; }
        DateTime Time { get; set; }
        int TemplateId { get; set; }
        int ClassId { get; set; }
        bool IsNotDragDropTarget { get; set; }
        GridCellStatus CellStatus { get; set; }
        GridCellMode CellMode { get; set; }
        bool IsSelected { get; set; }
        bool IsDeleted { get; set; }
    }
}
