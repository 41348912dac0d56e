/*
 * Declares the WCF contract for contact details. It returns contact info strings for patients,
 * responsible parties, professionals and other referrals, and serves category, style and type
 * lookups. Details can be read and saved as a family's list or one value at a time.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IContactDetail : IBaseDataLayerContract
    {
        [OperationContract]
        string GetPatientContactInfo(int patientId);
        [OperationContract]
        string GetResponsiblePartyContactInfo(int responsiblePartyId);
        [OperationContract]
        string GetProfessionalContactInfo(int professionalId);
        [OperationContract]
        string GetReferralOtherContactInfo(int rhid);
        [OperationContract]
        List<ContactCategory> GetContactCategories();
        [OperationContract]
        void SaveContactCategories(List<ContactCategory> contactCategories);
        [OperationContract]
        List<ContactStyle> GetContactStyles();
        [OperationContract]
        List<ContactType> GetContactTypes();
        /// <summary>
        /// The fully qualified DataModel name picks this type out of the imported namespaces.
        /// SaveContactDetails uses the same type, so a family's list can be sent back in the shape
        /// it was read.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.ContactDetail> GetFamilyContactDetails(int familyId);
        [OperationContract]
        void SaveContactDetails(List<Dorvolor.DataTypes.DataModel.ContactDetail> details);
        /// <summary>
        /// Saves one value for one category of one patient. SaveResponsiblePartyContactDetail is
        /// the same call for a responsible party.
        /// </summary>
        [OperationContract]
        void SavePatientContactDetail(int patientId, int contactCategoryId, string value);
        [OperationContract]
        void SaveResponsiblePartyContactDetail(int responsiblePartyId, int contactCategoryId, string value);
    }
}
