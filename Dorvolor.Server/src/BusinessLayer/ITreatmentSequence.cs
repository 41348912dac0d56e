/*
 * Declares the WCF service contract for treatment sequences: templates, lists and the per-patient
 * sequence details addressed by patient id and plan number. The first group works with
 * Dorvolor.DataTypes.Entities types, and several of its operations return their results as a
 * single string rather than typed objects. The second group offers matching reads and saves over
 * Dorvolor.DataTypes.DataModel types. Individual detail rows are edited by their tsdid: inserted,
 * reordered, removed, reassigned to a list or marked kept.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ITreatmentSequence : IBaseBusinessLayerContract
    {
        #region EF Methods

        [OperationContract]
        List<TreatmentSequenceTemplate> GetAllTreatmentSequenceTemplates();

        /// <summary>
        /// A patient's sequence is identified by the pair of paId and planNumber.
        /// SetTreatmentSequence applies a template to that same pair.
        /// </summary>
        [OperationContract]
        string GetTreatmentSequence(int paId, int planNumber);

        [OperationContract]
        List<TreatmentSequenceList> GetAllTreatmentSequenceLists();

        [OperationContract]
        Procedure GetProcedure(int prId);

        [OperationContract]
        void SaveTemplateEntities(List<TreatmentSequenceTemplate> lists);

        [OperationContract]
        void SetTreatmentSequence(int paId, int planNumber, int treatmentSequenceTemplateId);

        [OperationContract]
        string GetAllTreatmentSequenceTemplatesNames();

        [OperationContract]
        void SaveTreatmentSequenceListEntities(List<TreatmentSequenceList> lists);

        [OperationContract]
        string GetTreatmentSequenceListForDetail(int tslId);

        /// <summary>
        /// prId and tslid are nullable, so a detail can be inserted without a procedure or a list.
        /// daysOffset and order are plain ints, and the call returns an int.
        /// </summary>
        [OperationContract]
        int InsertNewTreatmentSequence(int paId, int planNumber, int? prId, int daysOffset, int order, int? tslid, string checklistDescr);

        /// <summary>
        /// Receives the new ordering as a single list of ints.
        /// </summary>
        [OperationContract]
        void SetTreatmentSequenceOrder(List<int> list);

        [OperationContract]
        void RemoveTreatmentSequenceDetail(int tsdid);

        /// <summary>
        /// Nullable prId and date allow those values to be absent. note is sent as a byte array
        /// rather than text.
        /// </summary>
        [OperationContract]
        void SetTreatmentSequenceDetailInfo(int tsdid, int? prId, DateTime? date, int offset, byte[] note, string checklistDescr);

        [OperationContract]
        string GetTreatmentSequenceLists();

        [OperationContract]
        void SetTreatmentSequenceDetailList(int tsdid, int tslid); // if tslid == -1, null is set with id of -1 decrementing

        [OperationContract]
        void MarkKeptToday(int tsdid);

        /// <summary>
        /// Looks up the detail tied to an appointment id and returns it as an int.
        /// </summary>
        [OperationContract]
        int GetSequeunceDetailIdByAppointment(int appointmentId);

        #endregion

        #region Data Model Methods

        /// <summary>
        /// Data model counterpart of GetAllTreatmentSequenceTemplates. The fully qualified name
        /// keeps this type apart from the Entities type of the same name brought in by the using
        /// directive.
        /// </summary>
        [OperationContract]
        List<DataTypes.DataModel.TreatmentSequenceTemplate> GetAllDataModelTreatmentSequenceTemplates();

        [OperationContract]
        List<DataTypes.DataModel.TreatmentSequenceList> GetAllDataModelTreatmentSequenceLists();

        [OperationContract]
        DataTypes.DataModel.Procedure GetDataModelProcedure(int prId);

        /// <summary>
        /// Data model counterpart of SaveTemplateEntities, taking the whole template list.
        /// </summary>
        [OperationContract]
        void SaveTemplateDataModel(List<DataTypes.DataModel.TreatmentSequenceTemplate> lists);

        [OperationContract]
        void SaveTreatmentSequenceListDataModel(List<DataTypes.DataModel.TreatmentSequenceList> lists);

        #endregion
    }
}
