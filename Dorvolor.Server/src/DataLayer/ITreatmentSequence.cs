/*
 * Declares the WCF service contract for treatment sequences, and it also inherits every operation
 * of the shared data-layer contract. Sequences are addressed by a paId and planNumber pair,
 * templates and lists are read and saved as whole lists, and single details are edited through
 * their tsdid. Several reads return a string rather than a typed object. A second group of
 * operations repeats the template, list and procedure calls using the DataModel types of the same
 * names instead of the Entities types.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.FaultExceptions;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// [ServiceContract] makes the interface a WCF contract, and only members marked
    /// [OperationContract] become callable operations.
    /// </summary>
    [ServiceContract]
    public interface ITreatmentSequence : IBaseDataLayerContract
    {
        [OperationContract]
        List<TreatmentSequenceTemplate> GetAllTreatmentSequenceTemplates();

        [OperationContract]
        string GetTreatmentSequence(int paId, int planNumber);

        [OperationContract]
        string GetTreatmentSequenceNotKept(int paId, int planNumber);

        [OperationContract]
        Procedure GetProcedure(int prId);

        [OperationContract]
        string GetAllTreatmentSequenceTemplatesNames();

        [OperationContract]
        string GetTreatmentSequenceLists();

        [OperationContract]
        string GetTreatmentSequenceListForDetail(int tslId);

        /// <summary>
        /// Templates go over as one list, so a caller saves them all in a single round trip rather
        /// than with one call per template.
        /// </summary>
        [OperationContract]
        void SaveTemplateEntities(List<TreatmentSequenceTemplate> lists);

        [OperationContract]
        void SetTreatmentSequence(int paId, int planNumber, int treatmentSequenceTemplateId);
        
        [OperationContract]
        List<TreatmentSequenceList> GetAllTreatmentSequenceLists();

        [OperationContract]
        void SaveTreatmentSequenceListEntities(List<TreatmentSequenceList> lists);

        /// <summary>
        /// prId and tslid are nullable, so a detail can be inserted without either of them, while
        /// daysOffset and order must always be given.
        /// </summary>
        [OperationContract]
        int InsertNewTreatmentSequence(int paId, int planNumber, int? prId, int daysOffset, int order, int? tslid, string checklistDescr);

        [OperationContract]
        void SetTreatmentSequenceOrder(List<int> list);

        [OperationContract]
        void RemoveTreatmentSequenceDetail(int tsdid);

        /// <summary>
        /// date is nullable, and note is sent as a byte array rather than as a string like
        /// checklistDescr.
        /// </summary>
        [OperationContract]
        void SetTreatmentSequenceDetailInfo(int tsdid, int? prId, DateTime? date, int offset, byte[] note, string checklistDescr);

        [OperationContract]
        void SetTreatmentSequenceDetailList(int tsdid, int tslid);

        [OperationContract]
        void MarkKeptToday(int tsdid);

        [OperationContract]
        int GetSequeunceDetailIdByAppointment(int appointmentId);

        [OperationContract]
        List<ExplorerTreatmentSequenceDetail> GetTreatmentSequenceForExplorer(int patientId);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.TreatmentSequenceTemplate> GetAllDataModelTreatmentSequenceTemplates();

        [OperationContract]
        Dorvolor.DataTypes.DataModel.Procedure GetDataModelProcedure(int prId);

        [OperationContract]
        void SaveTemplateDataModel(List<Dorvolor.DataTypes.DataModel.TreatmentSequenceTemplate> lists);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.TreatmentSequenceList> GetAllDataModelTreatmentSequenceLists();

        [OperationContract]
        void SaveTreatmentSequenceListDataModel(List<Dorvolor.DataTypes.DataModel.TreatmentSequenceList> lists);
    }
}
