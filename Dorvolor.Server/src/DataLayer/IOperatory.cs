/*
 * Declares the WCF contract for the operatory: operatory views and columns, on-deck lookups by
 * fingerprint, name search or reward card, and appointment chair, light bar and seating actions.
 * Older calls on the Entities types are marked obsolete and name DataModel replacements declared
 * here. Both the old and new calls remain operations.
 */
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
    using Dorvolor.DataTypes.Entities;

    [ServiceContract]
    public interface IOperatory : IBaseDataLayerContract, IBaseServiceContract
    {
        [OperationContract]
        void ChangeLightBarChair(int appointmentId, int chairNumber);

        [OperationContract]
        List<OperatoryView> GetActiveOperatoryViewEntities();
        
        /// <summary>
        /// The Obsolete attribute only makes the compiler warn callers; the method is still exposed
        /// as a WCF operation.
        /// </summary>
        [Obsolete("Replaced by GetOperatoryViews")]
        [OperationContract]
        List<OperatoryView> GetAllOperatoryViewEntities();

        /// <summary>
        /// Biometric data travels as a raw byte array, and the on-deck result comes back as a
        /// string, as it does for the name and reward card lookups.
        /// </summary>
        [OperationContract]
        string GetOnDeckDataByFingerprint(byte[] biometricData);

        [OperationContract]
        string GetOnDeckDataByPatientNameSearch(string searchData, int officeId);

        [OperationContract]
        string GetOnDeckDataByRewardCard(string parsedTrackData);

        [Obsolete("Replaced by GetOperatoryColumns")]
        [OperationContract]
        List<OperatoryColumn> GetOperatoryColumnEntities();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OperatoryColumn> GetOperatoryColumns();
    
        /// <summary>
        /// Get a serialized Collection of Collection of string of QS refs and headings for the “advanced” form
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetOperatoryColumnTitles();

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.OperatoryView> GetOperatoryViews(bool includeInactive);

        [Obsolete("Replaced by SaveOperatoryViews")]
        [OperationContract]
        void SaveOperatoryViewEntities(List<OperatoryView> views);

        [OperationContract]
        void SaveOperatoryViews(List<Dorvolor.DataTypes.DataModel.OperatoryView> views);
       
        [OperationContract]
        void SetLightBarAction(int appointmentId, Dorvolor.DataTypes.Enumerations.LightBarAction lightBarAction, int drQueueNumber);
        
        [OperationContract]
        void SetOperatoryAction(int appointmentId, OperatoryAction operatoryAction);

        /// <summary>
        /// chairNumber and assistantId are nullable ints, but orthodontistId is required.
        /// </summary>
        [OperationContract]
        void SetSeatingDetails(int appointmentId, int? chairNumber, int? assistantId, int orthodontistId);        
    }    
}
