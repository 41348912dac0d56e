/*
 * Audit action codes 0 to 11, each with a Description for display and a TableMapping string, e.g.
 * Contract for the late fee, treatment and class entries and Patient for codes 6 to 9.
 */
using System;
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations
{
    public enum AuditGeneralActions
    {
        /// <summary>
        /// Unknown is 0, the value of any unset field, and maps to the Unknown table string.
        /// </summary>
        [Description("Unknown"), TableMapping("Unknown")]
        Unknown = 0,
        [Description("Changed Late Fee"), TableMapping("Contract")]
        ChangedLateFee = 1,
        /// <summary>
        /// ChangedContractClass is marked Obsolete yet still defines value 2, so references to it
        /// are flagged rather than rejected. ContractClassRemoved (10) and ContractClassAdded (11)
        /// record class changes as separate events.
        /// </summary>
        [Obsolete("Contract now supports contract classes.  Replaced by ContractClassRemoved and ContractClassAdded on 8/25/14")]
        [Description("Changed Contract Class"), TableMapping("Contract")]
        ChangedContractClass = 2,
        [Description("Changed Contract Treatment"), TableMapping("Contract")]
        ChangedContractTreatment = 3,
        [Description("Deleted Insurance Detail"), TableMapping("InsuranceDetail")]
        DeletedInsuranceDetail = 4,
        [Description("Toggled Is Fix Flag"), TableMapping("Tranzaction")]
        ToggledIsFixFlag = 5,
        [Description("Patient Office Changed"), TableMapping("Patient")]
        PatientOfficeChanged = 6,
        [Description("Patient Phase Changed"), TableMapping("Patient")]
        PatientPhaseChanged = 7,
        [Description("Patient Orthodontist Changed"), TableMapping("Patient")]
        PatientOrthodontistChanged = 8,
        [Description("Patient Address Changed"), TableMapping("Patient")]
        PatientAddressChanged = 9,
        [Description("Contract Class Removed"), TableMapping("Contract")]
        ContractClassRemoved = 10,
        [Description("Contract Class Added"), TableMapping("Contract")]
        ContractClassAdded = 11
    }
}
