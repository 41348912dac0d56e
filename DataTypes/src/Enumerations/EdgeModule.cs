/*
 * Serializable Edge modules, each a distinct power of two from 2^0 to 2^29, so a set of modules
 * fits in one int as a bit mask. For example, PatientTracker together with EdgeImaging is 1 + 8 =
 * 9. Most members carry both an Abbreviation and a Description, but the members described as Not
 * Used, plus Spelling and SpellingBasic, have only a Description. The type has no Flags attribute,
 * so ToString on a combined value such as 9 yields the number rather than joined names.
 */
using System;
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum EdgeModule {
        [Abbreviation("PT")]
        [Description("Patient Tracker")]
        PatientTracker = 1,

        [Abbreviation("TH")]
        [Description("Treatment Hub")]
        TreatmentHub = 2,

        [Abbreviation("PMP")]
        [Description("Premium Portal")]
        PremiumPortal = 4,

        [Abbreviation("EI")]
        [Description("Edge Imaging")]
        EdgeImaging = 8,

        [Abbreviation("EA")]
        [Description("Edge Animations")]
        EdgeAnimations = 16,

        [Abbreviation("PI")]
        [Description("Premier Imaging")]
        PremierImaging = 32,

        [Abbreviation("HR")]
        [Description("HR Manager")]
        HrManager = 64,

        [Abbreviation("PRP")]
        [Description("Personal Portal")]
        PersonalPortal = 128,

        [Abbreviation("ER")]
        [Description("Edge Reminders")]
        EdgeReminders = 256,

        [Abbreviation("3IM")]
        [Description("3rd Party Imaging")]
        Integration3rdPartyImaging = 512,

        [Abbreviation("3RM")]
        [Description("3rd Party Reminders")]
        Integration3rdPartyReminders = 1024,

        [Abbreviation("3AM")]
        [Description("3rd Party Animations")]
        Integration3rdPartyAnimations = 2048,

        [Abbreviation("3PP")]
        [Description("3rd Party Portal")]
        Integration3rdPartyPortal = 4096,

        [Description("Not Used")]
        IntegrationGeneric3rdParty = 8192,

        /// <summary>
        /// IsExpirationEnabled and IsPatientLimitEnabled take module bits like the others, but
        /// their descriptions name enabled settings rather than modules.
        /// </summary>
        [Abbreviation("EXP")]
        [Description("Expiration Enabled")]
        IsExpirationEnabled = 16384,

        [Abbreviation("PL")]
        [Description("Patient Limit Enabled")]
        IsPatientLimitEnabled = 32768,

        [Abbreviation("INV")]
        [Description("Invisalign Integration")]
        IntegrationInvisalign = 65536,

        [Abbreviation("DMF")]
        [Description("Demandforce Integration")]
        IntegrationDemandforce = 131072,

        [Abbreviation("UNI")]
        [Description("University")]
        University = 262144,

        /// <summary>
        /// PersonalMobile carries the abbreviation PC and the description Practice Connect, so its
        /// member name and its display text differ.
        /// </summary>
        [Abbreviation("PC")]
        [Description("Practice Connect")]
        PersonalMobile = 524288,

        [Description("Spelling")]
        Spelling = 1048576,

        [Description("Spelling Basic")]
        SpellingBasic = 2097152,

        /// <summary>
        /// Module23 through Module30 hold bits 22 to 29, that is 4194304 to 536870912, and all of
        /// them are described as Not Used.
        /// </summary>
        [Description("Not Used")]
        Module23 = 4194304,

        [Description("Not Used")]
        Module24 = 8388608,

        [Description("Not Used")]
        Module25 = 16777216,

        [Description("Not Used")]
        Module26 = 33554432,

        [Description("Not Used")]
        Module27 = 67108864,

        [Description("Not Used")]
        Module28 = 134217728,

        [Description("Not Used")]
        Module29 = 268435456,

        [Description("Not Used")]
        Module30 = 536870912
    }
}
