/*
 * Kinds of contact detail, numbered from 1, so the default value 0 matches no member.
 */
namespace Dorvolor.DataTypes.Enumerations {
	public enum ContactDetailType {
		CellPhone = 1,
		PhoneNumber = 2,
		EmailAddress = 3,
		FaxNumber = 4,
		InstantMessaging = 5
	}
}
