/*
 * Dictionary scopes, with Shared as 1 and Personal as 2 and no member at 0.
 */
namespace Dorvolor.DataTypes.Enumerations {
	public enum DictionaryTypeEnum {
		Shared = 1,
		Personal = 2
    }
}
