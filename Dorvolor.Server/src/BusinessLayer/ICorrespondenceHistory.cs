/*
 * Declares the WCF service contract for correspondence history. Reads of history and archived
 * documents are keyed by patient, responsible party, professional, operator or insurance id, and
 * writes add entries, with or without an archived document, or change an entry's flags. Most reads
 * return a single String that callers must parse, while the archive reads return DocumentArchive
 * objects. The assembly-wide CLSCompliant(true) attribute declared here applies to the whole
 * assembly, and declaring it again in a second file of the same assembly fails to compile.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

[assembly: CLSCompliant(true)]
namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface ICorrespondenceHistory : IBaseBusinessLayerContract
	{
		/// <summary>
		/// The false default is applied by C# callers compiled against this interface; it is not
		/// part of the WCF message contract.
		/// </summary>
		[OperationContract]
		String GetCorrespondenceHistory(Int32 patientId, List<Int32> hcIds, bool getAll, bool excludeInactive = false);
        
        [OperationContract]
		String GetCorrespondenceHistoryExcludedByHistoryCategory(Int32 patientId, List<Int32> hcIds, bool getAll);

        [OperationContract]
		String GetCorrespondenceHistoryAndDocumentArchive(Int32 patientId);
		
		[OperationContract]
		DocumentArchive GetDocumentArchive(int correspondenceId);
		
		[OperationContract]
		void AddDocumentArchive(Correspondence correspondence);
        
		[OperationContract]
		void AddDocumentArchiveGroup(CorrespondenceGroup correspondenceGroup);

        [OperationContract]
        string GetPracticeCorrespondence(List<int> categoryIds, bool retrieveAllCorrespondence);

        /// <summary>
        /// WCF needs a distinct name for each operation in a contract, so this variant with the
        /// extra includeInactive flag is exposed under its own name instead of as an overload of
        /// GetPracticeCorrespondence.
        /// </summary>
        [OperationContract]
        string GetPracticeCorrespondence2(List<int> categoryIds, bool retrieveAllCorrespondence, bool includeInactive);

        [OperationContract]
        string GetResponsiblePartyCorrespondence(int responsiblePartyId, List<int> categoryIds, bool retrieveAllCorrespondence, bool isForWebPortal);

        [OperationContract]
        string GetProfessionalCorrespondence(int professionalId, List<int> categoryIds, bool retrieveAllCorrespondence);

        [OperationContract]
        int AddCorrespondenceHistoryWithoutDocumentArchive(Correspondence correspondence);

        /// <summary>
        /// Unlike AddDocumentArchiveGroup, which returns nothing, this returns a list of ints, so
        /// the caller gets the results of a group save without another read.
        /// </summary>
        [OperationContract]
        List<int> AddCorrespondenceGroupWithoutDocument(CorrespondenceGroup correspondenceGroup);

        [OperationContract]
        void SetCorrespondenceHistoryInactive (int chId, bool inactive);

        [OperationContract]
        string GetOperatorCorrespondence(int operatorId);

        [OperationContract]
        string GetOfficeContactCorrespondence(int operatorId);

        [OperationContract]
        string GetInsuranceCorrespondence(int insuranceId);
        [OperationContract]
        String GetCorrespondenceHistoryByType(Int32 patientId, List<Int32> hcIds, bool getAll, CorrespondenceType? type, bool excludeInactive = false);

        [OperationContract]
        DocumentArchive GetWebPortalDocumentArchive(int correspondenceId);

        [OperationContract]
        void SetCorrespondenceHistoryExcludeFromWeb(int chId, bool excludeFromWeb);

        /// <summary>
        /// Results come back as a Guid-to-Int32 map, so callers match them by key rather than by
        /// position in savingWrappers.
        /// </summary>
        [OperationContract]
        Dictionary<Guid, Int32> AddCorrespondenceHistoryListWithoutDocumentArchive(List<CorrespondenceSavingWrapper> savingWrappers);
	}
}
