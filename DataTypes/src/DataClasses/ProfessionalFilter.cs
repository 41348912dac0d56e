/*
 * Carries an optional patient id and professional id, each nullable, as a serializable filter.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ProfessionalFilter
    {
        [DataMember]
        public int? PatientId { get; set; }
        [DataMember]
        public int? ProfessionalId { get; set; }
    }
}
