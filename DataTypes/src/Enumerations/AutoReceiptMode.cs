/*
 * Serializable receipt modes coded 1 to 3, with no zero; AmountDue displays as "Auto Payment".
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum AutoReceiptMode
    {
        [Description("Auto Payment")]
        AmountDue = 1,
        [Description("Contract Based")]
        ContractBased = 2,
        [Description("Manual")]
        Manual = 3

    }
}
