/*
 * Shares its first seven members and descriptions with ADA2006FormType, then puts PreAuthorization
 * at 7 where that enum has CustomFeeSingleLine. AllScheduled is 8 in both but is described here as
 * "All Scheduled Forms".
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    public enum CanadianInsFormType
    {
        [Description("Statement of Actual Services")]
        StatementOfActualServices,
        [Description("Pre-Treatment Statement")]
        PreTreatmentStatement,
        [Description("Partial Form")]
        PartialForm,
        [Description("Scheduled Forms")]
        ScheduledForms,
        [Description("Misc. Charges")]
        MiscCharges,
        [Description("Initial Claim Single Line")]
        InitialClaimSingleLine,
        [Description("Scheduled Form Single Line")]
        ScheduledFormSingleLine,
        [Description("Pre-Authorization")]
        PreAuthorization,
        [Description("All Scheduled Forms")]
        AllScheduled
    }
}
