/*
 * Declares WCF operations to look up, check and save barcode records; CheckBarcodeExists takes a
 * raw barcode and returns bool, while CheckBarcodeInfoExists takes a whole BarCodeInfo and returns
 * a string.
 */
#region Imports

using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IBarcode : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        BarCodeInfo GetBarcodeInfo(string barcode);

        [OperationContract]
        bool CheckBarcodeExists(string barcode);

        [OperationContract]
        string CheckBarcodeInfoExists(BarCodeInfo info);

        [OperationContract]
        BarCodeInfo SaveBarcodeInfo(BarCodeInfo info);

        #endregion
    }
}
