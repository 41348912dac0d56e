/*
 * Declares the WCF contract for a professional's portal view. It has header, photo, patient list
 * and correspondence reads, and calls that set password and e-mail or save a whole Professional
 * object. Every call takes professionalId except SaveProfessional, which takes the object itself.
 */
using Dorvolor.DataTypes.DataClasses;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface IProfessional {

        [OperationContract]
        string GetPatientList(int professionalId);
        [OperationContract]
        Professional GetProfessionalHeader(int professionalId);
        /// <summary>
        /// The photo comes back as a tuple pairing an int with the raw image bytes.
        /// </summary>
        [OperationContract]
        Tuple<int, byte[]> GetProfessionalPhoto(int professionalId);
        [OperationContract]
        void SetPassword(int professionalId, string password);
        [OperationContract]
        void SetEmail(int professionalId, string email);
        [OperationContract]
        void SaveProfessional(Professional professional);
        [OperationContract]
        string GetProfessionalCorrespondence(int professionalId, List<int> categoryIds, bool retrieveAllCorrespondence);
    }
}
