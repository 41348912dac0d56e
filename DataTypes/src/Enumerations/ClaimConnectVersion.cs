/*
 * Serializable version choices: Version1007 is 0 and Version1010 is 1.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum ClaimConnectVersion
    {
        Version1007,
        Version1010
    }
}
