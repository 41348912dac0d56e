using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.BusinessLayer;

namespace Dorvolor.Server.DataLayer
{
	/// <summary>
	/// Outside professionals: headers, addresses, photos, types, practice names and their links to
	/// patients.
	/// </summary>
	[ServiceContract]
	public interface IProfessional : IBaseDataLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// Saves professionals.
		/// </summary>
		/// <param name="professionals"></param>
		[OperationContract]
		void SaveProfessionals(List<Professional> professionals);

		/// <summary>
		/// Gets an expanded professional.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <returns></returns>
		[OperationContract]
		ProfessionalExpanded GetExpandedProfessional(int professionalId);

		/// <summary>
		/// Retrieves a Professionals header.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <returns></returns>
		[OperationContract]
		Professional GetProfessionalHeader(int professionalId);

		/// <summary>
		/// Retrieves a Professionals address.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <returns></returns>
		[OperationContract]
		Address GetProfessionalAddress(int professionalId);
		
		/// <summary>
		/// Saves the professionals address.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <param name="address"></param>
		[OperationContract]
		void SaveAddress(int professionalId, Address address);

		/// <summary>
		/// Saves a professiona.
		/// </summary>
		/// <param name="professional"></param>
		[OperationContract]
		int SaveProfessional(Professional professional);

		/// <summary>
		/// Photo bytes round-trip through SetProfessionalPhoto with the same professional id.
		/// </summary>
		[OperationContract]
		byte[] GetProfessionalPhoto(int professionalId);

		[OperationContract]
		void SetProfessionalPhoto(int professionalId, byte[] imageBytes);

		/// <summary>
		/// Returns the patients linked to the professional as a single string.
		/// </summary>
		[OperationContract]
		string GetPatientList(int professionalId);

		/// <summary>
		/// When includeInactive is false only active types come back.
		/// </summary>
		[OperationContract]
		List<ProfessionalType> GetProfessionalTypes(bool includeInactive);

		[OperationContract]
		void SaveProfessionalTypes(List<ProfessionalType> professionalTypes);

		/// <summary>
		/// Saves the whole set of professionals linked to the patient in one call.
		/// </summary>
		[OperationContract]
		void SavePatientProfessionals(int patientId, List<ProfessionalSmall> professionals);

		/// <summary>
		/// Sets the professionals Dorvolor portal password.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <param name="password"></param>
		[OperationContract]
		void SetPassword(int professionalId, string password);

		/// <summary>
		/// Sets the professionals email.
		/// </summary>
		/// <param name="professionalId"></param>
		/// <param name="email"></param>
		[OperationContract]
		void SetEmail(int professionalId, string email);

		/// <summary>
		/// Gets a list of professionals based on type.
		/// </summary>
		/// <param name="professionalType"></param>
		/// <returns></returns>
		[OperationContract]
		List<ProfessionalSmall> GetProfessionals(int professionalType);

		/// <summary>
		/// Does the practice name already exist?
		/// </summary>
		/// <param name="practiceName"></param>
		/// <param name="professionalId"></param>
		/// <returns>True or False</returns>
		[OperationContract]
		bool DoesPracticeNameExist(string practiceName, int professionalId);

		/// <summary>
		/// Get all distinct practice names.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<string> GetPracticeNames();

		/// <summary>
		/// Loads professionals in the same practice as professionalId
		/// </summary>
		/// <param name="professionalId"></param>
		/// <param name="practiceName"></param>
		/// <returns></returns>
		[OperationContract]
		List<ProfessionalSmall> LoadFellowProfessionalsInPractice(int professionalId, string practiceName);

		/// <summary>
		/// Gets a list of professionals as xml.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		string GetProfessionalsXml();

		/// <summary>
		/// Checks for potential duplicate professionals.
		/// </summary>
		/// <param name="professional"></param>
		/// <returns></returns>
		[OperationContract]
		DuplicateInformation CheckForDuplicateProfessionalInformation(Professional professional);

		/// <summary>
		/// Used for integrator to receive data.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		string GetIntegratorProfessionalXml(ProfessionalFilter filter);

		/// <summary>
		/// Gets a list of professionals by family.
		/// </summary>
		/// <param name="familyId"></param>
		/// <returns></returns>
		[OperationContract]
		List<ProfessionalSmall> GetProfessionalsByFamily(int familyId);
	}
}
