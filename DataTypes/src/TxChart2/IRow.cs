using System;
using System.ComponentModel;
using System.Windows.Ink;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Base contract for every treatment chart row kind. DataType identifies the kind. Setup
    /// attaches the row to a chart control and Cleanup detaches it.
    /// </summary>
    public interface IRow : INotifyPropertyChanged
    {
        #region property Id
        /// <summary>
        /// Property Id
        /// </summary>
        int Id { get; set; }
        #endregion

        #region property DataType
        /// <summary>
        /// Property DataType
        /// </summary>
        TxChartDataType DataType { get; set; }
        #endregion

        #region property Date
        /// <summary>
        /// Property Date
        /// </summary>
        DateTime Date { get; set; }
        #endregion

        #region property IsDisplayed
        /// <summary>
        /// Property IsDisplayed
        /// </summary>
        bool IsDisplayed { get; set; }
        #endregion

        #region method Setup
        /// <summary>
        /// Method Setup
        /// </summary>
        void Setup(object txChartControl);
        #endregion

        #region method Cleanup
        /// <summary>
        /// Method Cleanup
        /// </summary>
        void Cleanup();
        #endregion

        #region property ColHeading
        /// <summary>
        /// Property ColHeading
        /// </summary>
        bool ColHeading { get; set; }
        #endregion

        #region property StylePosition
        /// <summary>
        /// Property StylePosition
        /// </summary>
        int StylePosition { get; set; }
        #endregion
    }
}
