/*
 * Declares the WCF contract for phase dates: a typed PhaseDate per patient and phase, or a paId's
 * dates as a string.
 */
using Dorvolor.DataTypes.DataModel;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface IPhaseDates {

        [OperationContract]
        PhaseDate GetPhaseDate(int patientId, int phaseId);
        [OperationContract]
        string GetPatientPhaseDates(int paId);
    }
}
