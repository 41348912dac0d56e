/*
 * Serializable receipt states coded 1 to 5; no member is zero.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum AutoReceiptState
    {
        Active = 1,
        Completed = 2,
        Deleted = 3,
        Skipped = 4,
        Declined = 5
    }
}
