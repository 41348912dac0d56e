/*
 * Declares the WCF contract for online forms: form names and alert lists, per-patient form
 * lookups, form data and sync keys, prepopulated and filled-out forms, document associations, and
 * alert settings. Most reads return strings, while the name and alert-list entities travel as
 * typed lists. Forms are addressed by int ids and patients by patientId.
 */
namespace Dorvolor.Server.DataLayer {
    using System;
    using System.Collections.Generic;

    using System.ServiceModel;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Entities;

    /// <summary>
    /// Interface for Online Forms
    /// </summary>
    [ServiceContract]
    public interface IOnlineForms : IBaseDataLayerContract, IBaseServiceContract {
        /// <summary>
        /// Retrieves the names of the online forms
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetAvailableForms();

        [OperationContract]
        List<OnlineFormsName> GetOnlineFormsEntities();

        [OperationContract]
        void SaveOnlineFormsEntities(List<OnlineFormsName> onlineFormsName);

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
        
        [OperationContract]
        string GetPrepopulatedFormData(int patientId, int responsiblePartyId);
    
        /// <summary>
        /// Takes the form payload as a string together with patientId and omId, and returns a
        /// single int.
        /// </summary>
        [OperationContract]
        int GetNewPrepopulatedOnlineFormId(int patientId, int omId, string xmlData);

        /// <summary>
        /// Returns a list of ints from one string. NewFilledOutFormForPatient instead binds the
        /// string to a given patientId and returns a single int.
        /// </summary>
        [OperationContract]
        List<int> NewFilledOutForms(string xml);

        [OperationContract]
        int NewFilledOutFormForPatient(int patientId, string xml);

        /// <summary>
        /// Retrives all Online Forms of xml type for filled and unfilled data
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetOnlineForms(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Delete the paId/odId association
        /// </summary>
        /// <param name="paId"></param>
        /// <param name="odId"></param>
        [OperationContract]
        void DeleteOnlineFormsDocument(int paId, int odId);


        /// <summary>
        /// Associate omId/mdId association
        /// </summary>
        /// <param name="omId"></param>
        /// <param name="mdId"></param>
        [OperationContract]
        void SetOnlineFormsDocument(int omId, int? mdId);

        /// <summary>
        /// Returns Online Forms Document Associations
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetOnlineFormsDocuments();
  
        /// <summary>
        /// Returns a Tuple&lt;bool,int&gt;, the same bool and int pair that
        /// SetDocumentAlertsAndHealthHistoryAlertsCycle takes as separate arguments.
        /// </summary>
        [OperationContract]
        Tuple<bool,int> GetDocumentAlertsAndHealthHistoryAlertsCycle();

        [OperationContract]
        void SetDocumentAlertsAndHealthHistoryAlertsCycle(bool documentAlerts, int healthHistoryAlertsCycle);

        /// <summary>
        /// Both of these delete calls take no arguments, so neither is scoped to a patient or a
        /// form.
        /// </summary>
        [OperationContract]
        void DeleteAllHealthHistoryAlerts();

        [OperationContract]
        void DeleteAllOnlineFormsSignatureAlerts();
    }
}
