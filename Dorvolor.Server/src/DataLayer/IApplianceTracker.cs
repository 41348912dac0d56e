/*
 * Declares the WCF service contract for appliance tracking. It reads and saves appliance types,
 * destinations and a patient's appliances, and updates the dates and notes of a tracked item.
 * Through IBaseDataLayerContract it also carries the CountBytes operation.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IApplianceTracker : IBaseDataLayerContract
    {
        [OperationContract]
        string GetSentAppliances();
        [OperationContract]
        List<ApplianceDestination> GetDestinations();
        [OperationContract]
        List<Appliance> GetAppliances();
        [OperationContract]
        List<PatientAppliance> GetPatientAppliances(int patientId);
        /// <summary>
        /// Saves a list for the one patient named by patientId, the counterpart of
        /// GetPatientAppliances for the same id.
        /// </summary>
        [OperationContract]
        void SavePatientAppliances(int patientId, List<PatientAppliance> appliances);
        [OperationContract]
        void SaveDestinations(List<ApplianceDestination> destinations);
        [OperationContract]
        void SaveAppliances(List<Appliance> appliances);
        /// <summary>
        /// All three dates are nullable, so null is an accepted value for any of them.
        /// UpdateSentApplianceExcludeNull takes the same five parameters.
        /// </summary>
        [OperationContract]
        void UpdateSentAppliance(int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, string notes);
        [OperationContract]
        void UpdateSentApplianceExcludeNull(int applianceTrackerId, DateTime? sent, DateTime? expected, DateTime? completed, string notes);
        /// <summary>
        /// Maps a tracker record id, the key that both update operations take, to an appliance id.
        /// </summary>
        [OperationContract]
        int GetApplianceId(int applianceTrackerId);
    }
}
