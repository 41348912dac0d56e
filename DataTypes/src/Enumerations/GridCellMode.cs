using System;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the mode, or operation, that is performed on a grid cell.
    /// </summary>
    [Serializable]
    public enum GridCellMode
    {
        /// <summary>
        /// Default mode, nothing explicit is performed.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// Activates the grid cell for edit, allowing you to make changes to the appointment.
        /// </summary>
        Edit = 2,
        /// <summary>
        /// Grid cell is currently registered for drag/drop.
        /// </summary>
        DragDrop = 3
    }
}
