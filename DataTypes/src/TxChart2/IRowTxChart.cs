/*
 * Extends the chart row contract for treatment chart rows. It adds a style id, the row's cells as
 * a list of ICell, the style change date recorded when the row was made, and signing data.
 * SignedDate is nullable, while SignedOpId is a plain int, so only the date can be absent and the
 * operator id always holds some value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Ink;

namespace Dorvolor.DataTypes.TxChart2
{
    public interface IRowTxChart : IRow, INotifyPropertyChanged
    {
        #region property StyleId
        /// <summary>
        /// Property StyleId
        /// </summary>
        int StyleId { get; set; }
        #endregion

        #region property Cells
        /// <summary>
        /// Property Cells
        /// </summary>
        List<ICell> Cells { get; set; }
        #endregion

        #region property DateOfStyleChangeWhenRowMade
        /// <summary>
        /// Property DateOfStyleChangeWhenRowMade
        /// </summary>
        DateTime DateOfStyleChangeWhenRowMade { get; set; }

        #endregion

        #region property SignedOpId
        /// <summary>
        /// Property SignedOpId
        /// </summary>
        int SignedOpId { get; set; }
        #endregion

        #region property SignedDate
        /// <summary>
        /// Property SignedDate
        /// </summary>
        DateTime? SignedDate { get; set; }
        #endregion
    }
}
