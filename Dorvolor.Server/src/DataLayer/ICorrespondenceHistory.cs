/*
 * Declares the WCF contract for correspondence history. It provides listings for patients,
 * responsible parties, professionals, operators, office contacts, insurance and the practice, most
 * of them returned as strings. It also reads and adds document archives for single items and
 * groups, and sets the inactive and web-exclusion flags.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ICorrespondenceHistory : IBaseDataLayerContract
    {
        /// <summary>
        /// The default for excludeInactive exists only in this C# signature. A caller compiled
        /// against the interface gets false filled in, but the service contract itself carries no
        /// default.
        /// </summary>
        [OperationContract]
        string GetCorrespondenceHistory(int patientId, List<int> hcIds, bool getAll, bool excludeInactive = false);
        [OperationContract]
        string GetCorrespondenceHistoryExcludedByHistoryCategory(int patientId, List<int> hcIds, bool getAll);


        [OperationContract]
        DocumentArchive GetWebPortalDocumentArchive(int correspondenceId);
        [OperationContract]
        string GetCorrespondenceHistoryAndDocumentArchive(int patientId);


        [OperationContract]
        DocumentArchive GetDocumentArchive(int chId);
        [OperationContract]
        void AddDocumentArchive(Correspondence correspondence);
        
        
        [OperationContract]
        void AddDocumentArchiveGroup(CorrespondenceGroup correspondenceGroup);
        
        
        /// <summary>
        /// Returns an int, unlike AddDocumentArchive, which takes the same Correspondence and
        /// returns nothing.
        /// </summary>
        [OperationContract]
        int AddCorrespondenceWithoutDocumentArchive(Correspondence correspondence);
        /// <summary>
        /// Returns a Guid-to-int map for the list of wrappers, not one int per item in list order.
        /// </summary>
        [OperationContract]
        Dictionary<Guid, int> AddCorrespondenceHistoryListWithoutDocumentArchive(List<CorrespondenceSavingWrapper> savingWrappers);
        
        
        /// <summary>
        /// The group form returns a list of ints, where AddCorrespondenceWithoutDocumentArchive
        /// returns a single int.
        /// </summary>
        [OperationContract]
        List<int> AddCorrespondenceGroupWithoutDocument(CorrespondenceGroup correspondenceGroup);


        [OperationContract]
        string GetPracticeCorrespondence(List<int> categoryIds, bool retrieveAllCorrespondence);
        /// <summary>
        /// Adds an includeInactive flag to the parameters of GetPracticeCorrespondence.
        /// </summary>
        [OperationContract]
        string GetPracticeCorrespondence2(List<int> categoryIds, bool retrieveAllCorrespondence, bool includeInactive);


        [OperationContract]
        string GetResponsiblePartyCorrespondence(int responsiblePartyId, List<int> categoryIds, bool retrieveAllCorrespondence, bool isForWebPortal);
        [OperationContract]
        string GetProfessionalCorrespondence(int professionalId, List<int> categoryIds, bool retrieveAllCorrespondence);
        [OperationContract]
        void SetCorrespondenceHistoryInactive(int chId, bool inactive);


        [OperationContract]
        string GetOperatorCorrespondence(int operatorId);


        [OperationContract]
        string GetOfficeContactCorrespondence(int operatorId);
        [OperationContract]
        string GetInsuranceCorrespondence(int insuranceId);

        /// <summary>
        /// type is a nullable CorrespondenceType, so null is an accepted value. excludeInactive
        /// defaults to false at compile time only, as in GetCorrespondenceHistory.
        /// </summary>
        [OperationContract]
        string GetCorrespondenceHistoryByType(int patientId, List<int> hcIds, bool getAll, CorrespondenceType? type, bool excludeInactive = false);
        [OperationContract]
        void SetCorrespondenceHistoryExcludeFromWeb(int chId, bool excludeFromWeb);
        [OperationContract]
        string GetCorrespondenceToString(ReportTable outputTable, int recordId);
    }
}
