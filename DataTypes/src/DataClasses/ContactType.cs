/*
 * Data-contract entity for the ContactType table, pairing the cyid key with the cyDescr text,
 * where equality rests only on Id.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("ContactType")]
    public class ContactType
    {
        [DataMember]
        [PrimaryKey("cyid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("cyDescr", SqlDbType.NVarChar)]
        public string Description { get; set; }

        /// <summary>
        /// Description is ignored: two types with Id 5 are equal even if their texts differ, while
        /// null or any object that is not a ContactType compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var objectToCompare = obj as ContactType;

            if (objectToCompare == null)
            {
                return false;
            }

            return (this.Id == objectToCompare.Id);
        }
    }
}
