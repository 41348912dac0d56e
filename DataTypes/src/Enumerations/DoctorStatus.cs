/*
 * Doctor presence states, with Unknown at 0 as the default and None as 1.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum DoctorStatus {
        Unknown = 0,
        None = 1,
        Here = 2,
        Needed = 3,
        NeededHighPriority = 4,
        WasHere = 5
    }
}
