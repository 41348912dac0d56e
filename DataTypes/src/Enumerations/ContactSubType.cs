namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// The sub type of a contact category (ContactCategory.ctCSid); the numbers follow
    /// ContactDetailType's (PhoneNumber = 2, EmailAddress = 3).
    /// </summary>
    public enum ContactSubType
    {
        HomePhone = 2,
        Email = 3
    }
}
