/*
 * Three charge scopes with display descriptions, numbered implicitly 0 to 2 in declaration order.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum ADA2006MiscChargeType {
        [Description("All Charges")]
        AllCharges,
        [Description("Charges to Patient and Current Insurance")]
        PatientAndCurrent,
        [Description("Charges to Current Insurance")]
        CurrentDetail,
    }
}
