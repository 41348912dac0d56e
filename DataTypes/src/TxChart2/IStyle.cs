using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dorvolor.DataTypes.TxChart2
{
    
    /// <summary>
    /// A chart style that owns an ordered set of rows. Use AddRow and RemoveRow so that Rows and
    /// RowsView stay in step.
    /// </summary>
    public interface IStyle
    {
        #region property Id
        /// <summary>
        /// Property Id
        /// </summary>
        int Id { get; set; }
        #endregion

        #region property Descr
        /// <summary>
        /// Property Descr
        /// </summary>
        string Descr { get; set; }
        #endregion

        #region property Inactive
        /// <summary>
        /// Property Inactive
        /// </summary>
        bool Inactive { get; set; }
        #endregion
        #region property ColorThemeId
        /// <summary>
        /// Id of the color theme the style uses.
        /// </summary>
        int ColorThemeId { get; set; }
        #endregion

        #region property Position
        /// <summary>
        /// Ordering among styles.
        /// </summary>
        short Position { get; set; }
        #endregion
        #region property StyleName
        string StyleName { get; set; }
        #endregion

        #region property Rows
        /// <summary>
        /// Property Rows
        /// </summary>
        ObservableCollection<IRow> Rows { get; set; }
        #endregion

        #region property RowsView
        /// <summary>
        /// Property RowsView
        /// </summary>
        ICollectionView RowsView { get; set; }
        #endregion

        #region property Date
        /// <summary>
        /// Property Date
        /// </summary>
        DateTime Date { get; set; }
        #endregion

        #region method Cleanup
        /// <summary>
        /// Method Cleanup
        /// </summary>
        void Cleanup();
        #endregion

        #region method AddRow
        /// <summary>
        /// Method AddRow
        /// </summary>
        void AddRow(IRow item);
        #endregion

        #region method RemoveRow
        /// <summary>
        /// Method RemoveRow
        /// </summary>
        void RemoveRow(IRow item);
        #endregion
    }
}
