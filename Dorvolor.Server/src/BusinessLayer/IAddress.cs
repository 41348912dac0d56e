/*
 * Declares the WCF service operations for zip codes: reading the full list, saving a list back,
 * and a bool-returning lookup update that takes an Address.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IAddress : IBaseBusinessLayerContract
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
