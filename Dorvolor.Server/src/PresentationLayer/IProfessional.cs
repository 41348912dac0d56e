/*
 * Declares the WCF service contract for professionals. It covers header and expanded records,
 * address and contact details, photos, professional types, practice names and patient lists.
 * Several reads come in two shapes: typed objects for ordinary clients, and XML text or byte
 * arrays for other consumers. Saves are split by concern, so the address has its own SaveAddress
 * separate from SaveProfessional. Unlike IResponsibleParty.SaveAddress, this SaveAddress is
 * request-reply.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IProfessional : IBasePresentationLayerContract
    {
        [OperationContract]
        Professional GetProfessionalHeader(int professionalId);

        [OperationContract]
        ProfessionalExpanded GetExpandedProfessional(int professionalId);

        [OperationContract]
        Address GetProfessionalAddress(int professionalId);

        [OperationContract]
        void SaveAddress(int professionalId, Address address);

        [OperationContract]
        void SaveProfessional(Professional professional);

        [OperationContract]
        string GetProfessionalContactInfo(int professionalId);

        [OperationContract]
        string GetPatientList(int professionalId);

        /// <summary>
        /// The bool decides whether inactive types are in the returned list as well.
        /// </summary>
        [OperationContract]
        List<ProfessionalType> GetProfessionalTypes(bool includeInactive);

        [OperationContract]
        void SaveProfessionalTypes(
            List<ProfessionalType> professionalTypes);

        /// <summary>
        /// Returns a pair: an int alongside the photo's bytes, in one reply.
        /// </summary>
        [OperationContract]
        Tuple<int, byte[]> GetProfessionalPhoto(int professionalId);

        [OperationContract]
        List<ProfessionalSmall> GetProfessionals(int professionalType);

        [OperationContract]
        List<string> GetPracticeNames();

        /// <summary>
        /// Looks up other professionals by a professional id together with a practice name as text.
        /// </summary>
        [OperationContract]
        List<ProfessionalSmall> LoadFellowProfessionalsInPractice(
            int professionalId, string practiceName);

        [OperationContract]
        string GetProfessionalsXml();

        /// <summary>
        /// Lets a caller test a professional for duplicates before saving it; the findings come
        /// back as DuplicateInformation.
        /// </summary>
        [OperationContract]
        DuplicateInformation CheckForDuplicateProfessionalInformation(
            Professional professional);

        /// <summary>
        /// Takes a ProfessionalFilter and returns its result as bytes, not a typed list.
        /// </summary>
        [OperationContract]
        byte[] GetIntegratorProfessionalXml(ProfessionalFilter filter);

        [OperationContract]
        byte[] GetIntegratorPatientList(int professionalId);

        [OperationContract]
        List<ProfessionalSmall> GetProfessionalsByFamily(int familyId);
    }
}
