/*
 * Declares the WCF service contract for data frames and patient findings. The typed read and save
 * both use List<DataFrame>, while most other reads return a single String that callers parse.
 * SaveFindings takes the findings themselves as one string alongside a list of PatientPhase
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IDataFrame : IBaseBusinessLayerContract
    {
        [OperationContract]
        List<DataFrame> GetFindingList();
    
        [OperationContract]
        void SaveFindingList(List<DataFrame> findings);
        
        [OperationContract]
        String GetDataFrames();
        
        [OperationContract]
        String GetFindings(Int32 patientId);
        
        [OperationContract]
        String GetFindingsCurrentPhase(Int32 patientId);
        
        [OperationContract]
        String GetResponses();
        
        [OperationContract]
        String GetHeadings();

        [OperationContract]
        void SaveFindings(Int32 patientId, List<PatientPhase> patientPhases, String findingsXml);

        [OperationContract]
        String GetAllResponses(Int32 patientId);
    }
}
