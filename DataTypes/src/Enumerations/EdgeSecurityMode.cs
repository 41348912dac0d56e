/*
 * Serializable access levels stored as a byte, rising from NoAccess 0 to FullAccess 2, with
 * Undefined at 3.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
	[Serializable]
	public enum EdgeSecurityMode : byte {
		[Description("No Access")] NoAccess = 0,

		[Description("Read Only")] ReadOnly = 1,

		[Description("Full Access")] FullAccess = 2,

		Undefined = 3
	}
}
