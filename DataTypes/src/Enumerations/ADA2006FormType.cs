/*
 * Form variants, each with a Description holding its display text. Values are implicit, so
 * StatementOfActualServices is 0 and AllScheduled is 8, and reordering members changes them.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum ADA2006FormType {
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
        [Description("Custom Fee Single Line")]
        CustomFeeSingleLine,
        [Description("All Scheduled")]
        AllScheduled
    }
}
