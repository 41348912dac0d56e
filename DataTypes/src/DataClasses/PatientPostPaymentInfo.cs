using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// What posting a payment for a patient needs to know about the patient.
    /// </summary>
    [DataContract]
    public class PatientPostPaymentInfo
    {
    }
}
