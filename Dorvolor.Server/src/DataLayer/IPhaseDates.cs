/*
 * Declares the WCF contract for patient phase dates. It reads one date by patient and phase, the
 * current date for a patient or for everyone under a responsible party, and two results as
 * strings, and it saves a date.
 */
using System;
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
    public interface IPhaseDates : IBaseDataLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Month and both years are shorts, so callers must keep the values within the short range.
        /// </summary>
        [OperationContract]
        String GetStartsMonthYTDYear(short month, short yrStart, short yrEnd);

        [OperationContract]
        String GetPatientPhaseDates(int paId);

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
