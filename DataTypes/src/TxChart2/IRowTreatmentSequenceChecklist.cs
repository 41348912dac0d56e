using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Interface IRowTreatmentSequenceChecklist
    /// </summary>
    public interface IRowTreatmentSequenceChecklist : IRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Property ChecklistDescription
        /// </summary>
        string ChecklistDescription { get; set; }

        /// <summary>
        /// Property DaysOffset
        /// </summary>
        int DaysOffset { get; set; }

        /// <summary>
        /// Property Order
        /// </summary>
        int Order { get; set; }

        /// <summary>
        /// Property Note
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Property KeptDate
        /// </summary>
        DateTime? KeptDate { get; set; }
    }
}
