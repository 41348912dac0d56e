/*
 * Declares the WCF service contract for quick record searches that return their results as one
 * String. Each operation takes searchType and selectionType of the same ReportTableType, so
 * swapped arguments still compile. GetRecords also takes a search delimiter, the professional
 * variant takes a profId instead, and GetRecordsById looks up a single id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IFastFind : IBaseBusinessLayerContract
	{
		[OperationContract]
		String GetRecords(String searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<Int32> statusFilterIds, String searchDelimiter);

        [OperationContract]
        String GetRecordsForProfessional(String searchString, List<FastFindParameter> searchParameters, ReportTableType searchType, ReportTableType selectionType, List<Int32> statusFilterIds, int profId);

		[OperationContract]
		String GetRecordsById(Int32 searchId, ReportTableType searchType, ReportTableType selectionType);
	}
}
