/*
 * Alert categories numbered implicitly, from AllActive at 0 to Historical at 7.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum AlertType {
        AllActive,
        Medical,
        Patient,
        Grid,
        PostTransaction,
        Ledger,
        SignIn,
        Historical
    }
}
