/*
 * Declares the WCF contract for phases. It covers the phase list, each patient's phases and phase
 * classifications. Each has a get paired with a save that passes the whole list back.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.BusinessLayer;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IPhase : IBaseDataLayerContract, IBaseServiceContract
    {
		[OperationContract]
		List<Dorvolor.DataTypes.Phase> GetPhases();

		[OperationContract]
		void SavePhases(List<Dorvolor.DataTypes.Phase> phases);

		[OperationContract]
		List<PatientPhase> GetPatientPhases(int patientId);

		/// <summary>
		/// The patient id travels beside the list, so the PatientPhase items do not supply it to
		/// this call.
		/// </summary>
		[OperationContract]
		void SavePatientPhases(int patientId, List<PatientPhase> patientPhases);

		[OperationContract]
		List<PhaseClassification> LoadPhaseClassifications();

		[OperationContract]
		void SavePhaseClassifications(List<PhaseClassification> classifications);
	}
}
