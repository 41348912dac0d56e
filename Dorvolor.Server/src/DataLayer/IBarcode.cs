/*
 * Declares the WCF contract for barcodes: looking up, checking and saving BarCodeInfo records.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IBarcode : IBaseDataLayerContract
    {
        [OperationContract]
        BarCodeInfo GetBarcodeInfo(string barcode);

        [OperationContract]
        bool CheckBarcodeExists(string barcode);
        
        [OperationContract]
        string CheckBarcodeInfoExists(BarCodeInfo info);

        /// <summary>
        /// Returns a BarCodeInfo, not void. CheckBarcodeInfoExists takes the same type but answers
        /// with a string.
        /// </summary>
        [OperationContract]
        BarCodeInfo SaveBarcodeInfo(BarCodeInfo info);
    }
}
