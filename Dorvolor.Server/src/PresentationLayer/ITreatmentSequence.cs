/*
 * Manages treatment sequence templates, lists and detail rows, keyed by patient id and plan
 * number. There are two parallel sets of operations: one trades Entities types or strings, and the
 * other trades DataModel types. The Procedure alias ties the unqualified name to the Entities
 * type. Many edits to detail rows are one-way, so the caller does not wait and gets no error if a
 * change fails.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using Procedure = Dorvolor.DataTypes.Entities.Procedure;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ITreatmentSequence : IBasePresentationLayerContract
	{
		[OperationContract]
		List<TreatmentSequenceTemplate> GetAllTreatmentSequenceTemplates();

		[OperationContract]
		string GetTreatmentSequence(int paId, int planNumber);

		[OperationContract]
		List<TreatmentSequenceList> GetTreatmentSequenceListEntities();

		[OperationContract]
		Procedure GetProcedure(int prId);

		[OperationContract]
		void SaveTemplateEntities(List<TreatmentSequenceTemplate> lists);

		[OperationContract(IsOneWay = true)]
		void SetTreatmentSequence(int paId, int planNumber, int treatmentSequenceTemplateId);

		[OperationContract]
		string GetAllTreatmentSequenceTemplatesNames();

		[OperationContract]
		void SaveTreatmentSequenceListEntities(List<TreatmentSequenceList> lists);

		[OperationContract]
		string GetTreatmentSequenceListForDetail(int tslId);

		/// <summary>
		/// prId and tslid are nullable, so a detail can be inserted without either. daysOffset and
		/// order are plain ints that the contract does not range-check.
		/// </summary>
		[OperationContract]
		int InsertNewTreatmentSequence(int paId, int planNumber, int? prId, int daysOffset, int order, int? tslid, string checklistDescr);

		/// <summary>
		/// The list is serialized in order, so its sequence reaches the service intact, but being
		/// one-way the caller gets no confirmation.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void SetTreatmentSequenceOrder(List<int> list);

		[OperationContract(IsOneWay = true)]
		void RemoveTreatmentSequenceDetail(int tsdid);

		/// <summary>
		/// date may be null while offset always carries a value, and note travels as raw bytes.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void SetTreatmentSequenceDetailInfo(int tsdid, int? prId, DateTime? date, int offset, byte[] note, string checklistDescr);

		[OperationContract]
		string GetTreatmentSequenceLists();

		[OperationContract(IsOneWay = true)]
		void SetTreatmentSequenceDetailList(int tsdid, int tslid);

		[OperationContract(IsOneWay = true)]
		void MarkKeptToday(int tsdid);

		[OperationContract]
		List<DataTypes.DataModel.TreatmentSequenceTemplate> GetAllDataModelTreatmentSequenceTemplates();

		[OperationContract]
		List<DataTypes.DataModel.TreatmentSequenceList> GetDataModelTreatmentSequenceLists();

		[OperationContract]
		DataTypes.DataModel.Procedure GetDataModelProcedure(int prId);

		[OperationContract]
		void SaveTemplateDataModel(List<DataTypes.DataModel.TreatmentSequenceTemplate> lists);

		[OperationContract]
		void SaveTreatmentSequenceListDataModel(List<DataTypes.DataModel.TreatmentSequenceList> lists);
	}
}
