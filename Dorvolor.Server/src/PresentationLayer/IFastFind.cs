using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer
{
    /// <summary>
    /// Fast-find record search. WCF contracts cannot safely use overloads, because generated client
    /// proxies fail on them. Each new version is therefore a new numbered name, and old numbers
    /// stay so older clients keep working.
    /// </summary>
    [ServiceContract]
    public interface IFastFind : IBasePresentationLayerContract, IBaseServiceContract
    {
        /// Overloaded methods don't seem to work well with WCF. Though possible to define the server side, the client fails when generating the Data Contract
        /// From the auto generated WCF proxy file.
        /// GetRecords :: Deprecated
        /// GetRecords2 :: Added Int32 searchID (in Abstraction none of these methods were used);
        /// GetRecords3 :: Added a filter to return custodian records (of 'N') only if they are marked an inactive.
        /// GetRecords4 :: Added a delimiter as a parameter derived from Ini setting - will allow appointment to use '.' as standard whereas all other locations use '*'



        [OperationContract]
        string GetRecords3(string searchString, List<FastFindParameter> searchParameters,
            ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds);

        /// <summary>
        /// Same as GetRecords3, plus the delimiter used to split the search text; callers supply it
        /// from a setting instead of it being fixed.
        /// </summary>
        [OperationContract]
        string GetRecords4(string searchString, List<FastFindParameter> searchParameters,
            ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds,
            string searchDelimiter);


        /// <summary>
        /// Looks up by id instead of by text; it takes no status filter and no delimiter.
        /// </summary>
        [OperationContract]
        string GetRecordsById(int searchId, ReportTableType searchType, ReportTableType selectionType);



        /// <summary>
        /// Same inputs as GetRecords3, but the result comes back as serialized bytes instead of a
        /// string, so the client must decode it in the matching format.
        /// </summary>
        [OperationContract]
        byte[] GetIntegratorRecords(string searchString, List<FastFindParameter> searchParameters,
            ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds);
    }
}
