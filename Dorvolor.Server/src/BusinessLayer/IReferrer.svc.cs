/*
 * Declares the WCF contract for referrers. It covers other referrers, referrer contact text,
 * referrers by family, and saving the referrers of a patient.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IReferrer : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<OtherReferrer> GetOtherReferrers();

		[OperationContract]
		string GetReferrerOtherContactInfo(int rhid);

		[OperationContract]
		List<ReferrerSmall> GetReferrersByFamily(int familyId);

		[OperationContract]
		void SaveOtherReferrers(List<OtherReferrer> referrers);

		/// <summary>
		/// Takes the patient id and the full list of referrers together in one call.
		/// </summary>
		[OperationContract]
		void SavePatientReferrers(int patientId, List<Referrer> referrers);
	}
}
