/*
 * Declares the WCF contract for phase dates. It lets clients get and save a PhaseDate by patient
 * and phase, read current phase dates by patient or responsible party, and run two queries that
 * return text.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IPhaseDates : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		string GetStartsMonthYTDYear(Int16 month, Int16 yrStart, Int16 yrEnd);

		[OperationContract]
		string GetPatientPhaseDates(int paId);

		[OperationContract]
		PhaseDate GetPhaseDate(int patientId, int phaseId);

		[OperationContract]
		void SavePhaseDate(PhaseDate phaseDate);

		[OperationContract]
		PhaseDate GetCurrentPhaseDate(int patientId);

		[OperationContract]
		List<PhaseDate> GetCurrentPhaseDatesByResParty(int resPartyId);
	}
}
