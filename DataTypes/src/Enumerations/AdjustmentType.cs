/*
 * Serializable adjustment categories with explicit codes, from All at 0 to Receipt at 3.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum AdjustmentType
    {
        All = 0,
        MiscellaneousCharge = 1,
        TreatmentFee = 2,
        Receipt = 3
    }
}
