/*
 * Declares the WCF contract for professionals. It covers header and expanded reads, addresses,
 * photos, contact and patient text, professional types, credentials, practice names and duplicate
 * checks. Some reads return typed objects and others return strings or XML text, so callers handle
 * each form differently.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IProfessional : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// This read returns the Professional header, while GetExpandedProfessional returns the
		/// larger ProfessionalExpanded for the same id.
		/// </summary>
		[OperationContract]
		Professional GetProfessionalHeader(int professionalId);

		/// <summary>
		/// Professionals can be saved as a list here or one at a time through SaveProfessional.
		/// </summary>
		[OperationContract]
		void SaveProfessionals(List<Professional> professionals);

		[OperationContract]
		ProfessionalExpanded GetExpandedProfessional(int professionalId);

		[OperationContract]
		Address GetProfessionalAddress(int professionalId);

		[OperationContract]
		void SaveAddress(int professionalId, Address address);

		[OperationContract]
		void SaveProfessional(Professional professional);

		[OperationContract]
		string GetProfessionalContactInfo(int professionalId);

		/// <summary>
		/// This read and SetProfessionalPhoto exchange raw image bytes with no format information.
		/// </summary>
		[OperationContract]
		byte[] GetProfessionalPhoto(int professionalId);

		[OperationContract]
		void SetProfessionalPhoto(int professionalId, byte[] imageBytes);

		[OperationContract]
		string GetPatientList(int professionalId);

		/// <summary>
		/// includeInactive chooses whether inactive types are returned. SaveProfessionalTypes takes
		/// the same type back as a list.
		/// </summary>
		[OperationContract]
		List<ProfessionalType> GetProfessionalTypes(bool includeInactive);

		[OperationContract]
		void SaveProfessionalTypes(List<ProfessionalType> professionalTypes);

		[OperationContract]
		void SetPassword(int professionalId, string password);

		[OperationContract]
		void SetEmail(int professionalId, string email);

		/// <summary>
		/// The type filter is a plain int here, while GetProfessionalTypes returns ProfessionalType
		/// objects.
		/// </summary>
		[OperationContract]
		List<ProfessionalSmall> GetProfessionals(int professionalType);

		/// <summary>
		/// The check takes a professionalId alongside the name. The signature alone does not show
		/// how that id shapes the result.
		/// </summary>
		[OperationContract]
		bool DoesPracticeNameExist(string practiceName, int professionalId);
        
		[OperationContract]
		List<string> GetPracticeNames();

		[OperationContract]
		List<ProfessionalSmall> LoadFellowProfessionalsInPractice(int professionalId, string practiceName);

		[OperationContract]
		string GetProfessionalsXml();

		/// <summary>
		/// Returns DuplicateInformation, the same result type as the responsible party duplicate
		/// check.
		/// </summary>
		[OperationContract]
		DuplicateInformation CheckForDuplicateProfessionalInformation(Professional professional);
        
		[OperationContract]
		string GetIntegratorProfessionalXml(ProfessionalFilter filter);

		[OperationContract]
		List<ProfessionalSmall> GetProfessionalsByFamily(int familyId);
	}
}
