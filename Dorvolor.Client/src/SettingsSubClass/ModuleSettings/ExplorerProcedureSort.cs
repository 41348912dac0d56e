using System.Runtime.Serialization;

using Dorvolor.DataTypes.DataClasses;
using System.Windows;
namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {
	/// <summary>
	/// EnumMember exposes each value to the data contract serializer; a value without it cannot be
	/// serialized.
	/// </summary>
	[DataContract()]
	public enum ExplorerProcedureSort {
		/// <summary>
		/// Only None is numbered; the rest follow as 1 to 4, so inserting a member shifts the later
		/// values.
		/// </summary>
		[EnumMember] None = 0,
		[EnumMember] ProcedureAsc,
		[EnumMember] ProcedureDesc,
		[EnumMember] ClassAsc,
		[EnumMember] ClassDesc
	}
}
