using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Maps the key of one row of Office, for objects that DataHelper binds to an office through a
    /// foreign-key column. Two offices are equal when their Ids are.
    /// </summary>
    [DataContract]
    [TableMapping("Office")]
    public class Office
    {
        [DataMember]
        [PrimaryKey("ofid")]
        public int Id { get; set; }

        public override bool Equals(object obj)
        {
            var office = obj as Office;
            return office != null && office.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
