using System;

namespace Dorvolor.DataTypes.Enumerations
{
	/// <summary>
	/// Represents values that can be used for column definitions in a static table.
	/// </summary>
	[Serializable]
	public enum MonthEnumeration
	{
        /// <summary>
        /// NotSet takes 0, so each month's value equals its month number, January 1 through
        /// December 12.
        /// </summary>
        NotSet,
		January,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December
	}
}
