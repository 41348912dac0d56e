namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The type of Responsible Party WARNING messages we will display if Validation fails.
    /// </summary>
    public enum ResponsiblePartyChosenValidation
    {
        /// <summary>
        /// Each value names a responsible-party check whose failure produces a warning rather than
        /// blocking the action.
        /// </summary>
        LastPaymentAmount,
        NextAppointmentDate,
        Email,
        Phone,
    }
}
