using System.Windows;
using System.Runtime.Serialization;

namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {
	/// <summary>
	/// The values run 0 to 3 in the order listed, so reordering the members changes their numbers.
	/// </summary>
	[DataContract()]
	public enum GridAlignment { 
		[EnumMember()] Left, 
		[EnumMember()] Top, 
		[EnumMember()] Right, 
		[EnumMember()] Bottom
	}

	[DataContract()]
	public enum GridSizingMode {
		/// <summary>
		/// Star is 0, so it is the value an unset field takes.
		/// </summary>
		[EnumMember()] Star,
		[EnumMember()] Pixel
	}
}
