/*
 * Declares the WCF contract for findings data. It reads and saves the finding list as DataFrame
 * objects and returns data frames, headings, responses and per-patient findings as strings. It
 * also copies a patient's findings from one phase to another.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using DataFrame=Dorvolor.DataTypes.DataFrame;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// DataFrame resolves to the type in Dorvolor.DataTypes through the alias.
    /// </summary>
    [ServiceContract]
    public interface IDataFrame : IBaseDataLayerContract
    {
        [OperationContract]
        List<DataFrame> GetFindingList();
        [OperationContract]
        void SaveFindingList(List<DataFrame> findings);
        [OperationContract]
        string GetDataFrames();
        [OperationContract]
        string GetFindings(int patientId);
        [OperationContract]
        string GetFindingsCurrentPhase(int patientId);
        [OperationContract]
        string GetHeadings();
        [OperationContract]
        string GetResponses();
        /// <summary>
        /// Takes a patient's findings as one string, findingsXml, rather than as typed objects.
        /// This is the write side of GetFindings.
        /// </summary>
        [OperationContract]
        void SaveFindings(int patientId, string findingsXml);
        [OperationContract]
        string GetPatientDataList(int patientId);
        [OperationContract]
        string GetAllResponses(int patientId);
        [OperationContract]
        void CopyFindings(int patientId, int oldPhaseId, int newPhaseId);
    }
}
