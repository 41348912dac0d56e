using System.ComponentModel;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Interface IRowNotepad
    /// </summary>
    public interface IRowNotepad : IRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Property Notepad Named RTF
        /// </summary>
        string RTF { get; set; }

        /// <summary>
        /// Property CategoryName
        /// </summary>
        string CategoryName { get; set; }

        /// <summary>
        /// Property HcId
        /// </summary>
        int HcId { get; set; }

        /// <summary>
        /// Property OperatorName
        /// </summary>
        string OperatorName { get; set; }
    }
}
