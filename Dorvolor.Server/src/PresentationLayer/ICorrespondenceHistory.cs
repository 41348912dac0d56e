using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.DataClasses;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The ICorrespondenceHistory service contract
	/// </summary>
	[ServiceContract]
	public interface ICorrespondenceHistory : IBasePresentationLayerContract {

		#region Operator Correspondence

		/// <summary>
		/// Retrieves Operator Correspondence History
		/// </summary>
		/// <param name="operatorId">the selected operator</param>
		/// <returns>the operator correspondence</returns>
		[OperationContract]
		string GetOperatorCorrespondence( int operatorId );

		/// <summary>
		/// Retrieves the Office Contact Correspondence h
		/// </summary>
		/// <param name="operatorId">the selected operator</param>
		/// <returns>the correspondence history</returns>
		[OperationContract]
		string GetOfficeContactCorrespondence( int operatorId );

		#endregion
		#region Insurance Correspondence

		/// <summary>
		/// Retrieves the Insurance Correspondence h
		/// </summary>
		/// <param name="insuranceId">the selected insurance</param>
		/// <returns>the correspondence history</returns>
		[OperationContract]
		string GetInsuranceCorrespondence( int insuranceId );

		#endregion
		#region Patient Correspondence

		/// <summary>
		/// Retrieves Patient Correspondence History
		/// </summary>
		/// <param name="patientId">the selected patient</param>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		/// <returns>the patient correspondence</returns>
		[OperationContract]
		string GetPatientCorrespondence( int patientId, List<int> categoryIds, bool retrieveAllCorrespondence );

		#endregion
		#region Practice Correspondence

		/// <summary>
		/// Retrieves Practice Correspondence History
		/// </summary>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		[OperationContract]
		string GetPracticeCorrespondence( List<int> categoryIds, bool retrieveAllCorrespondence );

		/// <summary>
		/// Retrieves Active/Inactive Practice Correspondence History
		/// </summary>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		/// <param name="includeInactive">If true correspondence that is inactive will be included.  If false it excludes them</param>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool" )]
		string GetPracticeCorrespondence2( List<int> categoryIds, bool retrieveAllCorrespondence, bool includeInactive );

		#endregion
		#region Professional Correspondence

		/// <summary>
		/// Retrieves Professional Correspondence History
		/// </summary>
		/// <param name="professionalId">the selected professional</param>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		/// <returns>the professional correspondence</returns>
		[OperationContract]
		string GetProfessionalCorrespondence( int professionalId, List<int> categoryIds, bool retrieveAllCorrespondence );

		#endregion
		#region Responsible Party Correspondence

		/// <summary>
		/// Retrieves Responsible Party Correspondence History
		/// </summary>
		/// <param name="responsiblePartyId"> the selected ResponsibleParty</param>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		/// <returns>The responsible party correspondence</returns>
		[OperationContract]
		string GetResponsiblePartyCorrespondence( int responsiblePartyId, List<int> categoryIds, bool retrieveAllCorrespondence );

		#endregion
		#region Correspondence

		/// <summary>
		/// Gets the document archive
		/// </summary>
		/// <param name="chId">the correspondence history id</param>
		/// <returns>the document archive</returns>
		[OperationContract]
		DocumentArchive GetDocumentArchive( int chId );

		/// <summary>
		/// Retrieves Correspondence History by Type
		/// </summary>
		/// <param name="patientId">the patient id</param>
		/// <param name="categoryIds">if empty - ignored, else - filters will be applied</param>
		/// <param name="retrieveAllCorrespondence">if true, include secondary archives, else - include one archive per correspondence</param>
		/// <param name="type">correspondence type requested</param>
		/// <returns>the correspondence history</returns>
		[OperationContract]
		string GetCorrespondenceHistoryByType( int patientId, List<int> categoryIds, bool retrieveAllCorrespondence, CorrespondenceType? type );

		/// <summary>
		/// Adds a correspondence item
		/// </summary>
		/// <param name="correspondence">the item</param>
		/// <remarks>
		/// The Document Archive method should be used instead to avoid the need for two calls
		/// </remarks>
		[OperationContract]
		int AddCorrespondenceHistoryWithoutDocumentArchive( Correspondence correspondence );

		/// <summary>
		/// Adds a correspondence item and documents
		/// </summary>
		/// <param name="savingWrappers">the items</param>
		/// <returns>the correspondence history ids</returns>
		/// <remarks>
		/// The Dispatcher id for the guid is returned in the dictionary as a key if needed.
		/// </remarks>
		[OperationContract]
		Dictionary<System.Guid, int> AddCorrespondenceHistoryListWithoutDocumentArchive( List<CorrespondenceSavingWrapper> savingWrappers );

		/// <summary>
		/// Sets the correspondence to inactive or active
		/// </summary>
		/// <param name="chId">the correspondence history id</param>
		/// <param name="inactive">the flag to set this</param>
		[OperationContract]
		void SetCorrespondenceHistoryInactive( int chId, bool inactive );

		/// <summary>
		/// Sets the correspondence to be excluded from the web portal
		/// </summary>
		/// <param name="chId">the correspondence history id</param>
		/// <param name="excludeFromWeb">the flag to set this</param>
		[OperationContract]
		void SetCorrespondenceHistoryExcludeFromWeb( int chId, bool excludeFromWeb );

		#endregion
		#region Correspondence Group

		/// <summary>
		/// Adds a correspondence group item and documents
		/// </summary>
		/// <param name="correspondenceGroup">the items</param>
		/// <returns>the correspondence history ids in the group that were added</returns>
		[OperationContract]
		List<int> AddCorrespondenceGroupWithoutDocument( CorrespondenceGroup correspondenceGroup );

		#endregion

		#region HistoryCategory

		/// <summary>
		/// Gets the history categories
		/// </summary>
		/// <returns>the categories</returns>
		[OperationContract]
		List<HistoryCategory> GetHistoryCategories();

		/// <summary>
		/// Saves the history categories
		/// </summary>
		/// <param name="list">the new</param>
		[OperationContract]
		List<HistoryCategory> SaveHistoryCategories( List<HistoryCategory> list );

		#endregion
	}
}
