/*
 * Result codes for the form email interface. They are marked for data contract serialization and
 * COM visibility, and Success is 0.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    [DataContract]
    [ComVisible(true)]
    public enum FormEmailInterfaceResultCode
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        Failure = 1,
        [EnumMember]
        UnhandledException = 2,
    }
}
