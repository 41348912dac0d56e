/*
 * Two bitwise flag sets, each with a Default built from other members, e.g. Access | Assign |
 * InstantiatedWithFixedConstructorSignature = 1 | 2 | 4 = 7.
 */
using System;

// ReSharper disable All
namespace Dorvolor.DataTypes.Annotations{

[Flags]
public enum ImplicitUseKindFlags {
  Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
  Access = 1,
  Assign = 2,
  InstantiatedWithFixedConstructorSignature = 4,
  InstantiatedNoFixedConstructorSignature = 8,
}

[Flags]
public enum ImplicitUseTargetFlags {
  Default = Itself,
  Itself = 1,
  Members = 2,
  WithMembers = Itself | Members
}

}
