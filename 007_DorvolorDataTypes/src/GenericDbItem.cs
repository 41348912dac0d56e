using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A row of a lookup table reduced to its key and display name.
    /// </summary>
    [DataContract]
    public class GenericDbItem
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
