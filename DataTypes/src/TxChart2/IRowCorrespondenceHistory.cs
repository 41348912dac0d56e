/*
 * Extends the chart row contract with correspondence document fields: name, file type, category,
 * operator and an HcId. Listing INotifyPropertyChanged again adds nothing, since IRow already
 * inherits it.
 */
using System.ComponentModel;
using System.Windows.Ink;

namespace Dorvolor.DataTypes.TxChart2
{
    public interface IRowCorrespondenceHistory : IRow, INotifyPropertyChanged
    {
        string DocumentName
        {
            get;
            set;
        }

        string FileType
        {
            get;
            set;
        }

        int HcId
        {
            get;
            set;
        }

        string CategoryName
        {
            get;
            set;
        }

        string OperatorName
        {
            get;
            set;
        }
    }
}
