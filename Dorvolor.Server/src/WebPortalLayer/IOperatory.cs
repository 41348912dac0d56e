/*
 * Declares the WCF contract for operatory data: a read filtered by office, orthodontist, assistant
 * and arrival target time, and a call that records an action against an appointment and patient
 * pair.
 */
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface IOperatory {

        /// <summary>
        /// The tuple's second item has the same OperatorySectionType type as the resultsToRetrieve
        /// argument.
        /// </summary>
        [OperationContract]
        Tuple<List<OperatoryPatient>, OperatorySectionType> GetOperatoryData(int officeId, int orthodontistId, int assistantId, DateTime arrivalTargetTime, OperatorySectionType resultsToRetrieve);

        [OperationContract]
        void SetOperatoryAction(int appointmentId, int patientId, OperatoryAction operatoryAction);
    }
}
