/*
 * Declares WCF operations for appliance tracking: destination and appliance lists that are each
 * read and saved whole, per-patient appliance lists keyed by patient id, and changes to single
 * tracked records identified by an applianceTrackerId. GetSentAppliances returns one string rather
 * than typed objects.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IApplianceTracker : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        String GetSentAppliances();

        [OperationContract]
        List<ApplianceDestination> GetDestinations();

        [OperationContract]
        List<Appliance> GetAppliances();

        [OperationContract]
        List<PatientAppliance> GetPatientAppliances(int patientId);

        [OperationContract]
        void SavePatientAppliances(int patientId, List<PatientAppliance> appliances);

        [OperationContract]
        void SaveDestinations(List<ApplianceDestination> destinations);

        [OperationContract]
        void SaveAppliances(List<Appliance> appliances);

        [OperationContract]
        void UpdateSentAppliance(int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, string notes);

        /// <summary>
        /// Takes exactly the same parameters as UpdateSentAppliance; all three dates are nullable,
        /// so a caller may pass null for any of sent, expected and completed.
        /// </summary>
        [OperationContract]
        void UpdateSentApplianceExcludeNull(int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, string notes);

        [OperationContract]
        int GetApplianceId(int applianceTrackerId);

        #endregion
    }
}
