/*
 * Declares WCF operations for patients' phase dates. They read the date for one patient and phase,
 * the current one for a patient or for each patient under a responsible party, and save one date.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IPhaseDates : IBasePresentationLayerContract
    {
        /// <summary>
        /// Month and years travel as short values, and the answer comes back as text rather than a
        /// typed object.
        /// </summary>
        [OperationContract]
        string GetStartsMonthYTDYear(short month, short yrStart, short yrEnd);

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
