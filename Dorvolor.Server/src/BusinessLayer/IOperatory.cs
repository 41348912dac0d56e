/*
 * Defines WCF operations for the operatory floor: finding on-deck patients by fingerprint bytes, a
 * name search or reward card data; loading operatory patients, columns and views; and recording
 * light bar, operatory and seating actions per appointment. Views and columns come in both
 * Entities and DataModel types, and three Entities-based calls are marked Obsolete in favour of
 * DataModel ones.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOperatory : IBaseBusinessLayerContract {
        [OperationContract]
        void ChangeLightBarChair(int appointmentId, int chairNumber);

        /// <summary>
        /// Fully qualified because both imported namespaces hold OperatoryView and OperatoryColumn
        /// types. This call still returns the Entities type and, unlike the other Entities calls,
        /// is not marked Obsolete.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.OperatoryView> GetActiveOperatoryViews();

        [OperationContract]
        string GetOnDeckDataByFingerprint(byte[] biometricData);

        [OperationContract]
        string GetOnDeckDataByPatientNameSearch(string searchData, int officeId);

        [OperationContract]
        string GetOnDeckDataByRewardCard(string parsedTrackData);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OperatoryColumn> GetOperatoryColumns();

        [OperationContract]
        string GetOperatoryColumnTitles();

        /// <summary>
        /// Five filter arguments narrow the result: office, orthodontist and assistant ids, an
        /// arrivalTargetTime chosen by the caller, and an OperatorySectionType for
        /// resultsToRetrieve.
        /// </summary>
        [OperationContract]
        List<OperatoryPatient> GetOperatoryData(
            int officeId, int orthodontistId, int assistantId, DateTime arrivalTargetTime, OperatorySectionType resultsToRetrieve);

        [OperationContract]
        OperatoryPatient GetOperatoryPatient(int appointmentId);

        /// <summary>
        /// Obsolete leaves the method an operation that clients can still call. It only makes code
        /// compiled against this interface get a warning, so removing it breaks any client that
        /// still uses it.
        /// </summary>
        [Obsolete("Replaced by GetOperatoryColumns")]
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.OperatoryColumn> GetOperatoryViewColumns();

        [Obsolete("Replaced by GetOperatoryViews_Ex")]
        [OperationContract]
        List<Dorvolor.DataTypes.Entities.OperatoryView> GetOperatoryViews();

        /// <summary>
        /// Takes an includeInactive flag, which the Entities-based GetOperatoryViews does not have.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OperatoryView> GetOperatoryViews_Ex(bool includeInactive);

        /// <summary>
        /// Create or update operatory views.  Pass in updated entities.  No need to pass in non-updated / non-inserted entities
        /// </summary>
        [Obsolete("Replaced by SaveOperatoryViews")]
        [OperationContract]
        void SaveOperatoryViewEntities(List<Dorvolor.DataTypes.Entities.OperatoryView> views);

        /// <summary>
        /// Create or update operatory views.  Pass in updated entities.  No need to pass in non-updated / non-inserted entities
        /// </summary>
        [OperationContract]
        void SaveOperatoryViews(List<Dorvolor.DataTypes.DataModel.OperatoryView> views);

        /// <summary>
        /// drQueueNumber is sent with every light bar action. SetOperatoryAction and
        /// SetSeatingDetails use the same appointmentId.
        /// </summary>
        [OperationContract]
        void SetLightBarAction(int appointmentId, LightBarAction lightBarAction, int drQueueNumber);

        [OperationContract]
        void SetOperatoryAction(int appointmentId, OperatoryAction operatoryAction);

        /// <summary>
        /// chairNumber and assistantId are nullable, so a seating call can leave them without a
        /// value, but orthodontistId is required.
        /// </summary>
        [OperationContract]
        void SetSeatingDetails(int appointmentId, int? chairNumber, int? assistantId, int orthodontistId);
    }
}
