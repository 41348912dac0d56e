/*
 * Bit flags for a checking account; Savings combined with BusinessAccount gives 3, and 0 means
 * neither.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
    [Flags]
    public enum ElementCheckingFlags {
        Savings = 1,
        BusinessAccount = 2
    }
}
