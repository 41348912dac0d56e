/*
 * Holds one row of chart data as a plain object. The static Clone copies each row property from
 * one IRowTxChart into another, and SignedOpId is the only property that raises PropertyChanged,
 * and only when its value actually changes. Setup and Cleanup do nothing in this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.TxChart2
{
    public class DataRowTxChart : IRowTxChart
    {
        /// <summary>
        /// Backing field for SignedOpId. It starts at 0, so assigning 0 to a new row raises no
        /// notification.
        /// </summary>
        private int _signedOpId = 0;

        /// <summary>
        /// Writes into the row the caller passes in and returns that same object. Cells is a
        /// reference-type list, so both rows then refer to the same list of cells.
        /// </summary>
        static public IRowTxChart Clone(IRowTxChart source, IRowTxChart clone)
        {
            clone.Cells = source.Cells;
            clone.ColHeading = source.ColHeading;
            clone.StylePosition = source.StylePosition;
            clone.DataType = source.DataType;
            clone.Id = source.Id;
            clone.Date = source.Date;
            clone.IsDisplayed = source.IsDisplayed;
            clone.StyleId = source.StyleId;
            clone.DateOfStyleChangeWhenRowMade = source.DateOfStyleChangeWhenRowMade;
            // When the target is a DataRowTxChart, this assignment raises PropertyChanged on it if
            // the id differs from the one it already holds.
            clone.SignedOpId = source.SignedOpId;
            clone.SignedDate = source.SignedDate;
            return clone;
        }

        #region IRowTxChart Implementers

        public int Id { get; set; }
        public TxChartDataType DataType { get; set; }
        public DateTime Date { get; set; }
        public bool IsDisplayed { get; set; }
        /// <summary>
        /// The control argument is ignored; this row keeps no reference to it.
        /// </summary>
        public void Setup(object txChartControl) { }
        public void Cleanup() { }
        public bool ColHeading { get; set; }
        public int StylePosition { get; set; }
        public int StyleId { get; set; }
        public List<ICell> Cells { get; set; }

        public DateTime DateOfStyleChangeWhenRowMade
        {
            get; set; 
        }

        public int SignedOpId
        {
            get
            {
                return _signedOpId;
            }

            set
            {
                // Assigning the same id again, such as 7 over 7, sends no event.
                if (value != _signedOpId)
                {
                    _signedOpId = value;
                    NotifyPropertyChanged("SignedOpId");
                }
            }
        }

        /// <summary>
        /// Unlike SignedOpId, changes here raise no notification; null means no signed date.
        /// </summary>
        public DateTime? SignedDate
        {
            get;
            set;
        }
        #endregion

        #region INotifyPropertyChanged Implementers

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
