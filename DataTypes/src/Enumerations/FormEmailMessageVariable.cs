namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Enumeration of the message variables used in the auto emailer web service so we can keep all the logic of generating
    /// message variables in the business services layer, but OrthoTrac/Playtime will now no longer have to worry about passing
    /// message variables for emailing due to validation issues.
    /// </summary>
    public enum FormEmailMessageVariable
    {
        /// <summary>
        /// Member names are lower camel case and are kept as they stand, so renaming one changes
        /// its name as text.
        /// </summary>
        patientName,
        practiceName,
        officeName,
        officeAddress1,
        officeAddress2,
        officeCity,
        officeState,
        officeZipCode,
        officePhone,
        logoPlaceholder,
        practiceWebSite,
        rewardPointBalance,
        orthodontistName
    }
}
