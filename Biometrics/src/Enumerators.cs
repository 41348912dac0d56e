namespace Biometrics
{
    /// <summary>
    /// Values shared by the fingerprint screens.
    /// </summary>
    public static class Enumerators
    {
        /// <summary>
        /// The kind of record a stored print belongs to, as BaseId: a patient's or an operator's.
        /// </summary>
        public enum PrintBase
        {
            PatientOperator = 0,
            OperatorOperator = 7
        }
    }
}
