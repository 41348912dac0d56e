/*
 * Defines WCF operations for online forms: the form catalogue and alert lists, per-patient form
 * listings, form data and sync keys, intake of filled-out forms from strings, form documents, and
 * the alert settings. Most reads return strings, while the catalogue and alert lists come as typed
 * entity lists that the matching Save calls take back as lists.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOnlineForms : IBaseBusinessLayerContract {
        [OperationContract]
        string GetAvailableForms();

        [OperationContract]
        List<OnlineFormsName> GetOnlineFormsEntities();

        [OperationContract]
        void SaveOnlineFormsEntities(List<OnlineFormsName> onlineFormsNames);

        [OperationContract]
        List<OnlineFormsAlertList> GetOnlineFormsAlertListEntities();

        [OperationContract]
        void SaveOnlineFormsAlertListEntities(List<OnlineFormsAlertList> onlineFormsAlertList);

        [OperationContract]
        string GetAllForms(int patientId);

        [OperationContract]
        string GetUpdatableForms(int patientId);
        
        [OperationContract]
        string GetOnlineFormsUrl();

        [OperationContract]
        bool CanUpdateForm(int patientId, int onId);

        [OperationContract]
        string GetFormData(int onId);

        [OperationContract]
        void SetFormSyncKey(int onId, string syncKey);

        /// <summary>
        /// Returns an int and a string together in one reply, read through Item1 and Item2.
        /// </summary>
        [OperationContract]
        Tuple<int, string> GetPrepopulatedForm(int patientId, int responsiblePartyId, int omid);

        /// <summary>
        /// NewFilledOutForms turns one string into a list of ints, while NewFilledOutFormForPatient
        /// ties the string to a given patientId and returns a single int.
        /// </summary>
        [OperationContract]
        List<int> NewFilledOutForms(string xml);

        [OperationContract]
        int NewFilledOutFormForPatient(int patientId, string xml);

        [OperationContract]
        String GetOnlineForms(DateTime startDate, DateTime endDate);

        [OperationContract]
        void DeleteOnlineFormsDocument(int paId, int odId);

        [OperationContract]
        void SetOnlineFormsDocument(int omId, int? mdId);

        [OperationContract]
        String GetOnlineFormsDocuments();

        /// <summary>
        /// The bool and int of this Tuple match, in order, the documentAlerts and
        /// healthHistoryAlertsCycle arguments of the setter below, so a read-then-write keeps Item1
        /// and Item2 in the same positions.
        /// </summary>
        [OperationContract]
        Tuple<bool, int> GetDocumentAlertsAndHealthHistoryAlertsCycle();

        [OperationContract]
        void SetDocumentAlertsAndHealthHistoryAlertsCycle(bool documentAlerts, int healthHistoryAlertsCycle);

        [OperationContract]
        void DeleteAllHealthHistoryAlerts();

        [OperationContract]
        void DeleteAllOnlineFormsSignatureAlerts();
    }
}
