/*
 * Declares message placeholders, each tagged with a VariableName attribute that pairs a token
 * string with a description. No member has an explicit value, so each one's number is its
 * position, from Body at 0 to CustomerUrl at 41.
 */
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// When adding a new variable that will replace a variable represented by a HTML tag, the tag can be used for the old variable, but the new variable name will need to be added to the FilterMessageVariablesFroeData function in Message
    /// </summary>
    public enum MessageVariable
    {
        [VariableName("@body", "")]
        Body,
        /// <summary>
        /// Unlike the @-prefixed tokens, this member and the next use image file names as their
        /// tokens.
        /// </summary>
        [VariableName("logoPlaceholder.png", "Logo used in the e-mail reminder.")]
        LogoPlaceHolder,
        /// <summary>
        /// Although its description marks it deprecated, the member still holds value 2. Removing
        /// it would renumber every later member, because positions set the values.
        /// </summary>
        [VariableName("logoPlaceholderOffice.png", "DEPRECATED (Use LogoPlaceHolder): Office Logo used in the e-mail template for customers that have per-office unique logos.")]
        OfficeLogoPlaceHolder,
        [VariableName("@guid", "Unique per-message identifier")]
        Guid,
        [VariableName("@shortcode", "Short code for Sms replies.")]
        ShortCode,
        [VariableName("@practicename", "Practice Name")]
        PracticeName,
        [VariableName("@urlofficemap", "URL to map of office location")]
        UrlOfficeMap,
        [VariableName("@urlwebsite", "Main website URL")]
        UrlWebsite,
        [VariableName("@phoneticname", "Phonetic first name")]
        PhoneticName,
        [VariableName("@firstname", "First name")]
        FirstName,
        [VariableName("@ageyears", "Age in years")]
        AgeYears,
        [VariableName("@bdaymonth", "Month of birthday")]
        BirthdayMonth,
        [VariableName("@bdayday", "Numerical day of brithday")]
        BirthdayDay,
        [VariableName("@allofficeaddresslist", "All Office Address List")]
        AllOfficeAddressList,
        [VariableName("@officename", "Office Name")]
        OfficeName,
        [VariableName("@officeaddress1", "Office Address, Line 1")]
        OfficeAddress1,
        [VariableName("@officeaddress2", "Office Address, Line 2")]
        OfficeAddress2,
        [VariableName("@officecity", "Office Address City")]
        OfficeCity,
        [VariableName("@officestate", "Office Address State")]
        OfficeState,
        [VariableName("@officezipcode", "Office Address Zipcode")]
        OfficeZip,
        [VariableName("@officephone", "Verified twilio voice number for office.")]
        OfficePhone,
        [VariableName("@orthodontisttitle", "Proffessional Title")]
        OrthodontistTitle,
        [VariableName("@orthodontistfirstname", "Orthodontist first name")]
        OrthodontistFirstName,
        [VariableName("@orthodontistmiddleinitial", "Orthodontist middle initial")]
        OrthodontistMiddleInitial,
        [VariableName("@orthodontistlastname", "Orthodontist last name")]
        OrthodontistLastName,
        [VariableName("@orthodontistfullname", "Orthodontist full name")]
        OrthodontistFullName,
        /// <summary>
        /// The appointment date group and the CustomDate1 group below each offer month, short, long
        /// and day forms. Only the appointment group adds a time token.
        /// </summary>
        [VariableName("@apptmonth", "Appointment month")]
        AppointmentMonth,
        [VariableName("@apptdateshort", "Appointment date - Short version")]
        AppointmentDateShort,
        [VariableName("@apptdatelong", "Appointment date - Long version")]
        AppointmentDateLong,
        [VariableName("@apptday", "Appointment day")]
        AppointmentDay,
        [VariableName("@appttime", "Appointment time")]
        AppointmentTime,
        [VariableName("@customdate1month", "Custom date month")]
        CustomDate1Month,
        [VariableName("@customdate1short", "Custom date - Short version")]
        CustomDate1Short,
        [VariableName("@customdate1long", "Custom date - Long version")]
        CustomDate1Long,
        [VariableName("@customdate1day", "Custom date day")]
        CustomDate1Day,
        [VariableName("@amountdue", "Amount due")]
        AmountDue,
        [VariableName("@balance", "Account balance")]
        Balance,
        [VariableName("@hashave", "Uses appropriate singular or plural version of the verb")]
        HasHave,
        /// <summary>
        /// UrlConfirm and UrlCancel sit side by side, at positions 38 and 39.
        /// </summary>
        [VariableName("@urlconfirm", "Url to confirm appointment")]
        UrlConfirm,
        [VariableName("@urlcancel", "Url to cancel appointment")]
        UrlCancel,
        [VariableName("@mediaurl", "Standard shared media Url")]
        MediaUrl,
        /// <summary>
        /// New members appended after CustomerUrl leave every existing value unchanged, while
        /// inserting one earlier shifts all that follow.
        /// </summary>
        [VariableName("@customerurl", "Customer specific media Url")]
        CustomerUrl,

    }
}
