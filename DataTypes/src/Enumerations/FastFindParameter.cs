/*
 * Lists the fields FastFind can work with, grouped by entity: patient, family, responsible party,
 * IDs, professional, other referrer, insurance, employer, appointment, operator, office contact,
 * online form and contract. Each member carries its own attributes: an Abbreviation for short
 * labels, a longer Description, a FieldMapping string, and on many members a ColumnWidth and a
 * DefaultValue(true) flag. Values are set by hand and do not follow declaration order, so a
 * member's number comes from its own line and never from its position. Some labels and mappings
 * repeat across members, so only the member itself identifies a parameter.
 */
using Dorvolor.DataTypes.Attributes;
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines the parameters available to FastFind for all entities.
    /// </summary>
    public enum FastFindParameter
    {
        #region Patient
        /// <summary>
        /// Only six members carry DefaultValue(true), and all are patient fields: phone, nickname,
        /// last name, first name, primary ID and email.
        /// </summary>
        [Abbreviation("Phone")]
        [Description("Patient Phone*")]
        [FieldMapping("paPhone")]
        [ColumnWidth(110)]
        [DefaultValue(true)]
        PatientPhoneNumber = 3,
        /// <summary>
        /// Nickname is 8 although it is declared second, because each value is explicit rather than
        /// positional.
        /// </summary>
        [Abbreviation("Nickname")]
        [Description("Patient Nickname")]
        [FieldMapping("paNickName")]
        [ColumnWidth(100)]
        [DefaultValue(true)]
        PatientNickName = 8,
        /// <summary>
        /// This member has no ColumnWidth, unlike the phone and nickname members above it.
        /// Attribute order on a member does not change which attributes apply.
        /// </summary>
        [Abbreviation("Last Name")]
        [Description("Patient Last Name")]
        [DefaultValue(true)]
        [FieldMapping("paLastName")]
        PatientLastName = 1,
        /// <summary>
        /// Value 0 makes this member default(FastFindParameter), so an uninitialized field of this
        /// type reads as PatientFirstName.
        /// </summary>
        [Abbreviation("First Name")]
        [Description("Patient First Name")]
        [DefaultValue(true)]
        [FieldMapping("paFirstName")]
        PatientFirstName = 0,
        /// <summary>
        /// The full name has a width of 200 but no DefaultValue flag, unlike the separate first and
        /// last names.
        /// </summary>
        [Abbreviation("Patient Name")]
        [Description("Patient Full Name")]
        [FieldMapping("paFullName")]
        [ColumnWidth(200)]
        PatientFullName = 2,
        /// <summary>
        /// Maps to the first address line. The second line is the separate PatientAddress2 member
        /// further down.
        /// </summary>
        [Abbreviation("Address")]
        [Description("Patient Address")]
        [ColumnWidth(200)]
        [FieldMapping("paAddr1")]
        PatientAddress = 4,
        /// <summary>
        /// City and zip carry no ColumnWidth, while state sets 50.
        /// </summary>
        [Abbreviation("City")]
        [Description("Patient City")]
        [FieldMapping("paCity")]
        PatientCity = 5,
        [Abbreviation("State")]
        [Description("Patient State")]
        [FieldMapping("paState")]
        [ColumnWidth(50)]
        PatientState = 6,
        [Abbreviation("Zip")]
        [Description("Patient Zip")]
        [FieldMapping("paZip")]
        PatientZipCode = 7,
        /// <summary>
        /// Shares its Abbreviation, Description and FieldMapping with PatientPrimaryCodeExact (63).
        /// Only this member has DefaultValue(true).
        /// </summary>
        [Abbreviation("ID")]
        [Description("Primary ID")]
        [DefaultValue(true)]
        [FieldMapping("paPrimaryCode")]
        PatientPrimaryCode = 9,
        [Abbreviation("Secondary ID")]
        [Description("Secondary ID")]
        [FieldMapping("paSecondaryCode")]
        PatientSecondaryCode = 34,
        /// <summary>
        /// Abbreviation and Description are both plain "Tag", without the Patient prefix most
        /// members in this group use.
        /// </summary>
        [Abbreviation("Tag")]
        [Description("Tag")]
        [FieldMapping("paTag")]
        PatientTag = 35,
        [Abbreviation("SSN")]
        [Description("Patient SSN")]
        [FieldMapping("paSocialSecurity")]
        PatientSsn = 36,
        [Abbreviation("Email")]
        [Description("Patient Email**")]
        [FieldMapping("paEmail")]
        [ColumnWidth(200)]
        [DefaultValue(true)]
        PatientEmailAddress = 27,
        /// <summary>
        /// ImageBytes is also the mapping of ProfessionalImage, which uses width 50 instead of 60.
        /// </summary>
        [Abbreviation("Image")]
        [Description("Patient Image")]
        [FieldMapping("ImageBytes")]
        [ColumnWidth(60)]
        PatientImage = 39,
        /// <summary>
        /// Status, orthodontist, office and treatment map to stAbbr, orAbbr, ofAbbr and phAbbr
        /// rather than to pa-prefixed fields.
        /// </summary>
        [Abbreviation("Status")]
        [Description("Patient Status")]
        [FieldMapping("stAbbr")]
        [ColumnWidth(50)]
        PatientStatus = 40,
        [Abbreviation("Dr.")]
        [Description("Patient Orthodontist")]
        [FieldMapping("orAbbr")]
        [ColumnWidth(50)]
        PatientOrthodontist = 41,
        [Abbreviation("Office")]
        [Description("Patient Office")]
        [FieldMapping("ofAbbr")]
        [ColumnWidth(50)]
        PatientOffice = 42,
        [Abbreviation("Treatment")]
        [Description("Patient Treatment")]
        [FieldMapping("phAbbr")]
        [ColumnWidth(75)]
        PatientTreatment = 56,
        /// <summary>
        /// Carries only a FieldMapping, with no Abbreviation, Description, ColumnWidth or
        /// DefaultValue.
        /// </summary>
        [FieldMapping("paAddr2")]
        PatientAddress2 = 37,
        /// <summary>
        /// AccountNumber, Notes, Age, PreferredContact and PrimaryCarrier map to pa fields but
        /// leave the Patient prefix out of their names.
        /// </summary>
        [Abbreviation("Account")]
        [Description("Patient Account Number")]
        [FieldMapping("paAccountNumber")]
        AccountNumber = 69,
        [Abbreviation("Old ID")]
        [Description("Old Patient Code")]
        [FieldMapping("paOldPatientCode")]
        OldPatientCode = 70,
        [Abbreviation("Notes")]
        [Description("Patient Notes")]
        [FieldMapping("paNotes")]
        [ColumnWidth(200)]
        Notes = 71,
        [Abbreviation("Age")]
        [Description("Patient Age")]
        [FieldMapping("paAgeYears")]
        [ColumnWidth(50)]
        Age = 72,
        [Abbreviation("Contact")]
        [Description("Preferred Contact")]
        [FieldMapping("paPreferredContact")]
        [ColumnWidth(150)]
        PreferredContact = 73,
        [Abbreviation("Carrier")]
        [Description("Primary Insurance Carrier")]
        [FieldMapping("paPrimaryCarrier")]
        [ColumnWidth(150)]
        PrimaryCarrier = 74,
        #endregion
        #region Family
        /// <summary>
        /// Family members use values 10, 48 and 76, so the group is not a contiguous numeric range.
        /// </summary>
        [Abbreviation("Family")]
        [Description("Family Name")]
        [FieldMapping("faName")]
        [ColumnWidth(150)]
        FamilyName = 10,
        /// <summary>
        /// The Abbreviation "Address" is shared by the patient, family, responsible party,
        /// professional and employer address members, so only Description tells them apart.
        /// </summary>
        [Abbreviation("Address")]
        [Description("Family Address")]
        [ColumnWidth(250)]
        [FieldMapping("faAddress")]
        FamilyAddress = 48,
        [Abbreviation("Description")]
        [Description("Family Description")]
        [FieldMapping("faDescr")]
        [ColumnWidth(200)]
        FaDescription = 76,
        #endregion
        #region ResParty
        /// <summary>
        /// Responsible party fields map to rp-prefixed names. The last and first names have no
        /// ColumnWidth.
        /// </summary>
        [Abbreviation("Res Party Last")]
        [Description("Responsible Party Last Name")]
        [FieldMapping("rpLastName")]
        ResPartyLastName = 11,
        [Abbreviation("Res Party First")]
        [Description("Responsible Party First Name")]
        [FieldMapping("rpFirstName")]
        ResPartyFirstName = 12,
        [Abbreviation("Res Party Name")]
        [Description("Responsible Party Full Name")]
        [FieldMapping("rpFullName")]
        [ColumnWidth(200)]
        ResPartyFullName = 46,
        [Abbreviation("Res Party Phone")]
        [Description("Responsible Party Phone*")]
        [FieldMapping("rpPhone")]
        [ColumnWidth(110)]
        ResPartyPhoneNumber = 13,
        [Abbreviation("Res Party Email")]
        [Description("Responsible Party Email**")]
        [FieldMapping("rpEmail")]
        [ColumnWidth(200)]
        ResPartyEmailAddress = 28,
        [Abbreviation("Address")]
        [Description("Responsible Party Address")]
        [FieldMapping("rpAddr1")]
        [ColumnWidth(200)]
        ResPartyAddress = 47,
        #endregion
        #region IDs
        /// <summary>
        /// ID members have a Description and FieldMapping but no Abbreviation or ColumnWidth,
        /// unlike the display fields around them.
        /// </summary>
        [Description("Patient ID")]
        [FieldMapping("paid")]
        PatientId = 14,
        [Description("Res Party ID")]
        [FieldMapping("rpid")]
        ResPartyId = 15,
        [Description("Family ID")]
        [FieldMapping("faid")]
        FamilyId = 16,
        /// <summary>
        /// ProfessionalId (21), ReferralOtherId (22) and EmployerId (24) skip 23, which
        /// InsuranceName uses.
        /// </summary>
        [Description("Professional ID")]
        [FieldMapping("pfid")]
        ProfessionalId = 21,
        [Description("Other Referrer ID")]
        [FieldMapping("rhid")]
        ReferralOtherId = 22,
        [Description("Employer ID")]
        [FieldMapping("emid")]
        EmployerId = 24,
        #endregion
        #region Professional
        /// <summary>
        /// These reuse the Abbreviations "First Name" and "Last Name" from the patient members, as
        /// the operator and office contact members also do.
        /// </summary>
        [Abbreviation("First Name")]
        [Description("Professional First Name")]
        [FieldMapping("pfFirstName")]
        ProfessionalFirstName = 17,
        [Abbreviation("Last Name")]
        [Description("Professional Last Name")]
        [FieldMapping("pfLastName")]
        ProfessionalLastName = 18,
        [Abbreviation("Professional Name")]
        [Description("Professional Full Name")]
        [FieldMapping("pfFullName")]
        [ColumnWidth(200)]
        ProfessionalFullName = 19,
        /// <summary>
        /// Type maps to ptName, a prefix other than the pf used by the rest of the professional
        /// fields.
        /// </summary>
        [Abbreviation("Type")]
        [Description("Professional Type")]
        [FieldMapping("ptName")]
        [ColumnWidth(150)]
        ProfessionalType = 58,
        /// <summary>
        /// Phone has no ColumnWidth, unlike the patient, responsible party, insurance and employer
        /// phone members, which all use 110.
        /// </summary>
        [Abbreviation("Phone")]
        [Description("Professional Phone*")]
        [FieldMapping("pfPhone")]
        ProfessionalPhoneNumber = 30,
        [Abbreviation("Email")]
        [Description("Professional Email**")]
        [FieldMapping("pfEmail")]
        [ColumnWidth(200)]
        ProfessionalEmailAddress = 29,
        /// <summary>
        /// ProfessionalPracticeName (31) and ProfessionalPractice (59) have identical Abbreviation,
        /// Description and FieldMapping. Only ProfessionalPractice adds ColumnWidth(175).
        /// </summary>
        [Abbreviation("Practice")]
        [Description("Professional Practice")]
        [FieldMapping("pfPracticeName")]
        ProfessionalPracticeName = 31,
        [Abbreviation("Practice")]
        [Description("Professional Practice")]
        [ColumnWidth(175)]
        [FieldMapping("pfPracticeName")]
        ProfessionalPractice = 59,
        [Abbreviation("Address")]
        [Description("Professional Address")]
        [FieldMapping("pfAddr1")]
        [ColumnWidth(150)]
        ProfessionalAddress = 60,
        [Abbreviation("NPI")]
        [Description("Professional NPI")]
        [FieldMapping("pfNPI")]
        [ColumnWidth(100)]
        PfNPI = 75,
        /// <summary>
        /// This is the second member mapped to ImageBytes, alongside PatientImage.
        /// </summary>
        [Abbreviation("Image")]
        [Description("Professional Image")]
        [FieldMapping("ImageBytes")]
        [ColumnWidth(50)]
        ProfessionalImage = 43,
        #endregion
        #region Referral (Other)
        /// <summary>
        /// Width 300 is the largest ColumnWidth in the enum.
        /// </summary>
        [Abbreviation("Name")]
        [Description("Other Referrer Name")]
        [FieldMapping("rhFullName")]
        [ColumnWidth(300)]
        ReferralOtherName = 20,
        #endregion
        #region Insurance
        /// <summary>
        /// InsuranceName is 23, while the address, city and state fields use 49 to 52 and the phone
        /// uses 77.
        /// </summary>
        [Abbreviation("Name")]
        [Description("Insurance Name")]
        [FieldMapping("inName")]
        [ColumnWidth(200)]
        InsuranceName = 23,
        [Abbreviation("Address 1")]
        [Description("Insurance Address 1")]
        [FieldMapping("inAddr1")]
        [ColumnWidth(200)]
        InsuranceAddress1 = 49,
        [Abbreviation("Address 2")]
        [Description("Insurance Address 2")]
        [FieldMapping("inAddr2")]
        [ColumnWidth(150)]
        InsuranceAddress2 = 50,
        [Abbreviation("City")]
        [Description("Insurance City")]
        [FieldMapping("inCity")]
        [ColumnWidth(100)]
        InsuranceCity = 51,
        [Abbreviation("State")]        
        [Description("Insurance State")]
        [FieldMapping("inState")]
        [ColumnWidth(50)]
        InsuranceState = 52,
        /// <summary>
        /// Named InPhoneNumber rather than with the Insurance prefix of its group.
        /// </summary>
        [Abbreviation("Phone")]
        [Description("Insurance Phone")]
        [FieldMapping("inPhone")]
        [ColumnWidth(110)]
        InPhoneNumber = 77,
        #endregion
        #region Employer
        /// <summary>
        /// Employer fields map to em-prefixed names. The name is 38 and address, city and state run
        /// from 53 to 55.
        /// </summary>
        [Abbreviation("Name")]
        [Description("Employer Name")]
        [FieldMapping("emName")]
        [ColumnWidth(175)]
        EmployerName = 38,
        [Abbreviation("Address")]
        [Description("Employer Address")]
        [FieldMapping("emAddr1")]
        [ColumnWidth(150)]
        EmployerAddress = 53,
        [Abbreviation("City")]
        [Description("Employer City")]
        [FieldMapping("emCity")]
        [ColumnWidth(100)]
        EmployerCity = 54,
        [Abbreviation("State")]
        [Description("Employer State")]
        [FieldMapping("emState")]
        [ColumnWidth(50)]
        EmployerState = 55,
        /// <summary>
        /// EmPhoneNumber takes 78, one past InPhoneNumber.
        /// </summary>
        [Abbreviation("Phone")]
        [Description("Employer Phone")]
        [FieldMapping("emPhone")]
        [ColumnWidth(110)]
        EmPhoneNumber = 78,
        #endregion
        #region Appointment
        /// <summary>
        /// Appointment status has no ColumnWidth, unlike procedure and date time.
        /// </summary>
        [Abbreviation("Appt Status")]
        [Description("Appointment Status")]
        [FieldMapping("apStatus")]
        AppointmentStatus = 25,
        /// <summary>
        /// Procedure maps to prCode, not to an ap-prefixed field.
        /// </summary>
        [Abbreviation("Procedure")]
        [Description("Appointment Procedure")]
        [FieldMapping("prCode")]
        [ColumnWidth(100)]
        AppointmentProcedure = 61,
        [Abbreviation("Time")]
        [Description("Appointment Date Time")]
        [FieldMapping("apDateTimeFormatted")]
        [ColumnWidth(150)]
        AppointmentDateTime = 62,
        #endregion

        /// <summary>
        /// OperatorName sits outside any region, between Appointment and Operator, and maps to
        /// opName.
        /// </summary>
        [Abbreviation("Login")]
        [Description("Operator Login")]
        [FieldMapping("opName")]
        [ColumnWidth(150)]
        OperatorName = 26,

        #region Operator
        [Abbreviation("First Name")]
        [Description("Operator First Name")]
        [FieldMapping("opFirstName")]
        [ColumnWidth(150)]
        OperatorFirstName = 32,
        [Abbreviation("Last Name")]
        [Description("Operator Last Name")]
        [FieldMapping("opLastName")]
        [ColumnWidth(150)]
        OperatorLastName = 33,
        #endregion
        #region Patient Exact Matching
        /// <summary>
        /// Same labels and mapping as PatientPrimaryCode (9). Only the member name and value 63 set
        /// it apart.
        /// </summary>
        [Abbreviation("ID")]
        [Description("Primary ID")]
        [FieldMapping("paPrimaryCode")]
        PatientPrimaryCodeExact = 63,
        #endregion
        #region Office Contact
        /// <summary>
        /// Office contact members map to ofc-prefixed fields and use values 64 to 68, then 81 and
        /// 82.
        /// </summary>
        [Abbreviation("Company Name")]
        [Description("Office Contact Company Name")]
        [FieldMapping("ofcCompanyName")]
        [ColumnWidth(200)]
        OfficeContactCompanyName = 64,
        /// <summary>
        /// Width 40 is the smallest ColumnWidth in the enum.
        /// </summary>
        [Abbreviation("First Name")]
        [Description("Office Contact First Name")]
        [FieldMapping("ofcFirstName")]
        [ColumnWidth(40)]
        OfficeContactFirstName = 65,
        [Abbreviation("Last Name")]
        [Description("Office Contact Last Name")]
        [FieldMapping("ofcLastName")]
        [ColumnWidth(60)]
        OfficeContactLastName = 66,
        [Abbreviation("Full Name")]
        [Description("Office Contact Full Name")]
        [FieldMapping("ofcFullName")]
        [ColumnWidth(150)]
        OfficeContactFullName = 67,
        [Abbreviation("Email")]
        [Description("Office Contact Email")]
        [FieldMapping("ofcEmail")]
        [ColumnWidth(100)]
        OfficeContactEmail = 68,
        [Abbreviation("Code")]
        [Description("Office Contact Code")]
        [FieldMapping("ofcCode")]
        [ColumnWidth(75)]
        OfcCode = 81,
        /// <summary>
        /// OfcCity carries no ColumnWidth.
        /// </summary>
        [Abbreviation("City")]
        [Description("Office Contact City")]
        [FieldMapping("ofcCity")]
        OfcCity = 82,
        #endregion
        #region Online Form
        /// <summary>
        /// Online form members use 44 and 45 and map to onFormName and onFormEntryDate.
        /// </summary>
        [Abbreviation("Form Name")]
        [Description("Online Form Name")]
        [FieldMapping("onFormName")]
        [ColumnWidth(150)]
        OnlineFormName = 44,
        [Abbreviation("Entry Date")]
        [Description("Online Form Entry Date")]
        [FieldMapping("onFormEntryDate")]
        [ColumnWidth(125)]
        OnlineFormEntryDate = 45,
        #endregion
        #region Contract
        /// <summary>
        /// The highest value in use is 82, so a new member needs a value not already taken; gaps in
        /// the order do not mean free numbers.
        /// </summary>
        [Abbreviation("Balance")]
        [Description("Contract Balance")]
        [FieldMapping("coBalance")]
        [ColumnWidth(100)]
        ContractBalance = 57,
        /// <summary>
        /// Contract name and start date take 79 and 80 and map to co-prefixed fields.
        /// </summary>
        [Abbreviation("Contract")]
        [Description("Contract Name")]
        [FieldMapping("coName")]
        [ColumnWidth(150)]
        CoName = 79,
        /// <summary>
        /// As the last member it has no trailing comma, so a member added below needs one here.
        /// </summary>
        [Abbreviation("Start Date")]
        [Description("Contract Start Date")]
        [FieldMapping("coStartDate")]
        [ColumnWidth(100)]
        CoStartDate = 80
        #endregion
    }
}
