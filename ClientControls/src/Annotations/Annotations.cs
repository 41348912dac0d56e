/*
 * Two bit-flag enums describe kinds of implicit use and the targets they cover; their members are
 * powers of two, so values combine with bitwise OR.
 */
using System;

namespace Dorvolor.Client.Controls.ClientControls.Annotations
{
    [Flags]
    internal enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1 | 2 | 4, which is 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }

    [Flags]
    internal enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers is 1 | 2, which is 3.
        /// </summary>
        WithMembers = Itself | Members
    }
}
