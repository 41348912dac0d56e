/*
 * Bundles a patient's demographics, contact details, codes, dentist, orthodontist, referring
 * professional, two insurance records and two responsible parties into one data contract. Nested
 * object types are registered as known types so the serializer can handle them. Any nested object
 * may be null, and the nullable dates stay null when unknown.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [KnownType(typeof(Address))]
    [KnownType(typeof(IntegrationInsurance))]
    [KnownType(typeof(IntegrationProfessional))]
    [KnownType(typeof(SureSmilePatient))]
    [KnownType(typeof(IntegrationResponsibleParty))]
    public class IntegrationPatient
    {
        [DataMember]
        public Address Address { get; set; }
        [DataMember]
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Dentist, Orthodontist and ReferringProfessional share the IntegrationProfessional shape,
        /// so each carries its own id, names, contact details and Address.
        /// </summary>
        [DataMember]
        public IntegrationProfessional Dentist { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public DateTime? FirstKeptAppointment { get; set; }
        /// <summary>
        /// The first and second insurance records, like the first and second responsible parties,
        /// are fixed slots rather than a list, so this contract holds at most two of each.
        /// </summary>
        [DataMember]
        public IntegrationInsurance FirstInsuranceDetail { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public IntegrationResponsibleParty FirstResponsibleParty { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MiddleInitial { get; set; }
        [DataMember]
        public string NickName { get; set; }
        [DataMember]
        public IntegrationProfessional Orthodontist { get; set; }
        [DataMember]
        public string Phone { get; set; }
        [DataMember]
        public string Phone2 { get; set; }
        [DataMember]
        public string PrimaryCode { get; set; }
        [DataMember]
        public IntegrationProfessional ReferringProfessional { get; set; }
        [DataMember]
        public string SecondaryCode { get; set; }
        [DataMember]
        public IntegrationInsurance SecondInsuranceDetail { get; set; }
        [DataMember]
        public IntegrationResponsibleParty SecondResponsibleParty { get; set; }
        [DataMember]
        public string SocialSecurity { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
