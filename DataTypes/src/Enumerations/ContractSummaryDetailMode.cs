/*
 * Serializable levels of contract summary detail, from Summary at 0 through Expanded at 2.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum ContractSummaryDetailMode {
        Summary,
        Normal,
        Expanded
    }
}
