using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One contact detail (phone number, email address...) of a patient, responsible party or
    /// professional.
    /// </summary>
    [DataContract]
    public class ContactDetail
    {
    }
}
