using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.Server.BusinessLayer.Wrappers;
using Dorvolor.Server.BusinessLayer.Wrappers.CachableTypes;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials;
using Dorvolor.Server.BusinessLayer.Contracts;
using Dorvolor.Stubs.BusinessLayer;
using Dorvolor.BusinessLayer;
using Dorvolor.Server.Utilities;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// WCF service contract for treatment phases, phase classifications and the phases recorded
	/// against a patient.
	/// </summary>
	[ServiceContract]
	public interface IPhase : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<Phase> GetPhases();

		/// <summary>
		/// Saves a whole list in one call. GetPhases returns the same type, so a client can edit
		/// the list it read and send it back.
		/// </summary>
		[OperationContract]
		void SavePhases(List<Phase> phases);

		[OperationContract]
		List<PatientPhase> GetPatientPhases(int patientId);

		[OperationContract]
		List<PhaseClassification> LoadPhaseClassifications();

		[OperationContract]
		void SavePhaseClassifications(List<PhaseClassification> classifications);
	}
}
