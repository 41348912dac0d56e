/*
 * Declares the WCF contract for reading and saving phases and phase classifications, and for
 * reading the phases of one patient.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IPhase : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<Dorvolor.DataTypes.Phase> GetPhases();

		[OperationContract]
		void SavePhases(List<Dorvolor.DataTypes.Phase> phases);

		[OperationContract]
		List<PatientPhase> GetPatientPhases(int patientId);

		[OperationContract]
		List<PhaseClassification> LoadPhaseClassifications();

		[OperationContract]
		void SavePhaseClassifications(List<PhaseClassification> classifications);
	}
}
