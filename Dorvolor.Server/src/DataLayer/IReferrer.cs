/*
 * Declares the WCF contract for referrers: "other" referrers loaded and saved as a list, referrers
 * by family, and a save of one patient's referrer list.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.BusinessLayer;
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
	public interface IReferrer : IBaseDataLayerContract, IBaseServiceContract
    {
		[OperationContract]
		List<OtherReferrer> GetOtherReferrers();

		[OperationContract]
		List<ReferrerSmall> GetReferrersByFamily(int familyId);

		[OperationContract]
		void SaveOtherReferrers(List<OtherReferrer> referrers);

		[OperationContract]
		void SavePatientReferrers(int patientId, List<Referrer> referrers);
	}
}
