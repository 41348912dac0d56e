/*
 * Declares a WCF service contract with three record lookups. Each returns its results as a single
 * string, and the contract fixes no format for that string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on fastFine objects.
    /// </summary>
    [ServiceContract]
    public interface IFastFind:IBaseDataLayerContract
    {

        /// <summary>
        /// Takes the same inputs as GetRecordsForProfessional except the last one: this call
        /// receives a searchDelimiter where that one receives profId.
        /// </summary>
        [OperationContract]
        string GetRecords( string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType , List<int> statusFilterIds, string searchDelimiter);
        
        [OperationContract]
        string GetRecordsForProfessional(string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds, int profId);

        /// <summary>
        /// Looks up by a numeric id alone, with no parameter list, status filter or delimiter.
        /// </summary>
        [OperationContract]
        string GetRecordsById(int searchId, ReportTableType searchType, ReportTableType selectionType);

    }
}
