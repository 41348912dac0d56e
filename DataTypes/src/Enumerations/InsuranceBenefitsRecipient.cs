namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Implicit values from 0, so Default, the value that defers to the plan, is also the default
    /// of the type.
    /// </summary>
    public enum InsuranceBenefitsRecipient
    {
        /// <summary>
        /// Pass-thru value to defer to whatever the default recipient is on the insurance plan.
        /// </summary>
        Default,
        /// <summary>
        /// Benefits are assigned to the "provider"
        /// </summary>
        Provider,
        /// <summary>
        /// Benefits are assigned to the "patient"
        /// </summary>
        Patient
    }
}
