using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer {
	/// <summary>
	/// The IBarcode service contract
	/// </summary>
	[ServiceContract]
	public interface IBarcode : IBasePresentationLayerContract 
	{
		/// <summary>
		/// Gets the bar code info for a barcode
		/// </summary>
		/// <param name="barcode">the specified barcode</param>
		/// <returns>the barcodeinfo</returns>
		[OperationContract]
		BarCodeInfo GetBarcodeInfo( string barcode );

		/// <summary>
		/// Checks for the existence of the barcode
		/// </summary>
		/// <param name="barcode">the specified barcode</param>
		/// <returns>if the barcode exists</returns>
		[OperationContract]
		bool CheckBarcodeExists( string barcode );

		/// <summary>
		/// Checks if the barcode already has info associated to it
		/// </summary>
		/// <param name="info">the barcode info</param>
		/// <returns>the barcode</returns>
		[OperationContract]
		string CheckBarcodeInfoExists( BarCodeInfo info );

		/// <summary>
		/// Saves the barcode info
		/// </summary>
		/// <param name="info">the barcode</param>
		/// <returns>the barcode info</returns>
		[OperationContract]
		BarCodeInfo SaveBarcodeInfo( BarCodeInfo info );
	}
}
