/*
 * Declares the data layer WCF contract for the zip code list, read and saved as a whole, plus
 * UpdateZipCodeLookup, which takes an Address and reports its outcome as a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IAddress: IBaseDataLayerContract
    {
        #region Methods

        [OperationContract]
        List<ZipCode> GetZipCodes();

        [OperationContract]
        void SaveZipCodes(List<ZipCode> zipCodes);

        [OperationContract]
        bool UpdateZipCodeLookup(Address address);

        #endregion
    }
}
