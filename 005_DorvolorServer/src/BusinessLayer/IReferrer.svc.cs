using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.Server.BusinessLayer.Wrappers;
using Dorvolor.Server.BusinessLayer.Wrappers.CachableTypes;
using Dorvolor.Server.Contracts;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials;
using Dorvolor.Server.BusinessLayer.Contracts;
using Dorvolor.Stubs.BusinessLayer;
using System.ServiceModel;
using Dorvolor.BusinessLayer;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.Utilities;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// WCF service contract for referrers, covering other referrers and the referrers linked to a
	/// patient.
	/// </summary>
	[ServiceContract]
	public interface IReferrer : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<OtherReferrer> GetOtherReferrers();

		/// <summary>
		/// The id parameter is passed through unchanged. Its name is kept as it stands in the
		/// contract.
		/// </summary>
		[OperationContract]
		string GetReferrerOtherContactInfo(int rhid);

		[OperationContract]
		List<ReferrerSmall> GetReferrersByFamily(int familyId);

		[OperationContract]
		void SaveOtherReferrers(List<OtherReferrer> referrers);

		/// <summary>
		/// Takes the patient id with the full list in one call. It is not a per-referrer save.
		/// </summary>
		[OperationContract]
		void SavePatientReferrers(int patientId, List<Referrer> referrers);
	}
}
