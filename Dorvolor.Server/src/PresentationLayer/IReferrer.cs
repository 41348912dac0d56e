/*
 * Declares WCF operations for referrers. They read and save the list of other referrers, read
 * contact text for one referrer, list referrers by family, and replace a patient's referrers.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IReferrer : IBasePresentationLayerContract
    {
        [OperationContract]
        List<OtherReferrer> GetOtherReferrers();

        [OperationContract]
        string GetReferrerOtherContactInfo(int rhid);

        [OperationContract]
        List<ReferrerSmall> GetReferrersByFamily(int familyId);

        [OperationContract]
        void SaveOtherReferrers(List<OtherReferrer> referrers);

        /// <summary>
        /// Takes the patient id and the whole referrer list in one call, rather than adding
        /// referrers one by one.
        /// </summary>
        [OperationContract]
        void SavePatientReferrers(int patientId, List<Referrer> referrers);
    }
}
