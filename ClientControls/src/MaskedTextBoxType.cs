/*
 * Lists two mask formats: a phone number with area code, and a social security number.
 */
namespace Dorvolor.Client.Controls.ClientControls
{
    public enum MaskedTextBoxType
    {
        PhoneNumberWithAreaCode = 0,
        SocialSecurityNumber = 1
    }
}
