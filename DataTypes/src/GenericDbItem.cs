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

        /// <summary>
        /// The "none" entry (Id 0) that heads a pick list, named in lower case when asked.
        /// </summary>
        public static GenericDbItem DbItemFactoryNoneItem(bool lowerCase)
        {
            return new GenericDbItem { Id = 0, Name = lowerCase ? Messages.NoneLowerCase : Messages.None };
        }
    }
}
