/*
 * Electronic claim kinds numbered 0 to 5 in declaration order, each with a Description giving its
 * display text, such as "Misc. Charge" for MiscCharge.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum ElectronicClaimType {
        [Description("Partial Form")] PartialForm,
        [Description("Pre-Authorization")] PreAuthorization,
        [Description("Statement of Actual Services")] StatementOfActualServices,
        [Description("Scheduled Form")] ScheduledForm,
        [Description("Misc. Charge")] MiscCharge,
        [Description("Recurring Debit")] RecurringDebit
    }
}
