using Dorvolor.DataTypes.Attributes;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies all of the categories that a mail merge element can belong to.  The enumeration is mapped to
    /// a static data type called MailMergeCategory.
    /// </summary>
    [StaticData("mcid","mcDescr")]
    public enum MailMergeCategory
    {
        /// <summary>
        /// Values match keys of the static table and have gaps; new members need the table's key,
        /// not the next free number.
        /// </summary>
        Patient = 1,
        Financial = 2,
        /// <summary>
        /// The Description gives the spaced display text; members without one are shown by name.
        /// </summary>
        [Description("Responsible Party")]
        ResponsibleParty = 3,
        Orthodontist = 4,
        Dentist = 5,
        Appointment = 6,
        General = 8,
        Office = 9,
        Assistant = 10,
        Procedure = 11,
        Treatment = 12,
        Practice = 17,
        [Description("Insurance Detail")]
        InsuranceDetail = 21,
        Referral = 22,
        Milestones = 23,
        Insurance = 24,
        Professional = 25,
        Correspondence = 26,
        Timeclock = 27,
        Stacks = 29,
        [Description("Human Resources")]
        HumanResources = 30,
        Employer = 31,
        Operator = 34,
        [Description("Family Member")]
        FamilyMember = 35,
        School = 36,
        [Description("Office Contacts")]
        OfficeContact = 37,
    }
}
