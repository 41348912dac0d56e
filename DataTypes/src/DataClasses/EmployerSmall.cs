using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An employer reduced to its key, as held by a responsible party.
    /// </summary>
    [DataContract]
    public class EmployerSmall
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
