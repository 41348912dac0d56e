using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Interface IRowTreatmentSequenceProcedure
    /// </summary>
    public interface IRowTreatmentSequenceProcedure : IRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Property ProcedureDescription
        /// </summary>
        string ProcedureDescription { get; set; }

        /// <summary>
        /// Property ProcedureId
        /// </summary>
        int ProcedureId { get; set; }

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

        /// <summary>
        /// Property ForeColor
        /// </summary>
        int ForeColor { get; set; }

        /// <summary>
        /// Property BackColor
        /// </summary>
        int BackColor { get; set; }
    }
    
    
}
