/*
 * Serializable contact kinds numbered 1 to 5, in the same order and with the same values as
 * ContactDetailType.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
	[Serializable]
	public enum ContactTypeEnumeration {
		/// <summary>1</summary>
		CellPhone = 1,
		/// <summary>2</summary>
		PhoneNumber = 2,
		/// <summary>3</summary>
		Email = 3,
		/// <summary>4</summary>
		Fax = 4,
		/// <summary>5</summary>
		InstantMessage = 5
	}
}
