/*
 * Search service that takes a search string, filter parameters, the table types to search and
 * select, and status filter ids, and returns the matching records as one string. The professional
 * variant adds a professional id.
 */
using System.Collections.Generic;
using System.ServiceModel.Web;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface IFastFind
    {
        [OperationContract]
        string GetRecords(string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds);

        [OperationContract]
        string GetRecordsForProfessional(string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<int> statusFilterIds, int profId);
    }
}
