/*
 * Reads and saves treatment findings: data frames, headings and responses come back as strings,
 * and the finding list and patient phases as typed lists. SaveFindings takes the typed phases and
 * a findings string together in one call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ITxFindings : IBasePresentationLayerContract
	{
		[OperationContract]
		List<DataFrame> GetFindingList();

		[OperationContract]
		void SaveFindingList(List<DataFrame> findings);

		[OperationContract]
		string GetDataFrames();

		[OperationContract]
		string GetFindings(int patientId);

		[OperationContract]
		string GetFindingsCurrentPhase(int patientId);
		
		[OperationContract]
		string GetHeadings();

		[OperationContract]
		List<PatientPhase> GetPatientPhases(int patientId);

		[OperationContract]
		string GetResponses();

		[OperationContract]
		void SaveFindings(int patientId, List<PatientPhase> patientPhases, string findingsXml);

		[OperationContract]
		string GetAllResponses(int patientId);
	}
}
