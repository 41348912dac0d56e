/*
 * Request-reply web portal service that returns a stored document archive for one correspondence
 * id and the list of animations for a patient.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface ICorrespondenceHistory
    {
        [OperationContract]
        DocumentArchive GetDocumentArchive(int correspondenceId);

        [OperationContract]
        List<EdgeAnimation> GetAnimations(int patientId);
    }

}
