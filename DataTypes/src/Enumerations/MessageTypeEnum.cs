/*
 * Serializable message channels. None is zero, the default for unset fields.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum MessageTypeEnum
    {
        None,
        Phone,
        Text,
        Email,
        AnsweringMachine
    }
}
