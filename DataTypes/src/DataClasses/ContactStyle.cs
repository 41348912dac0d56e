/*
 * Data-contract entity for the ContactStyle table, pairing the csid key with the csDescr text,
 * where equality rests only on Id.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("ContactStyle")]
    public class ContactStyle
    {
        [DataMember]
        [PrimaryKey("csid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("csDescr", SqlDbType.NVarChar)]
        public string Description { get; set; }

        /// <summary>
        /// Description is ignored: two styles with Id 3 are equal even if their texts differ, while
        /// null or any object that is not a ContactStyle compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var objectToCompare = obj as ContactStyle;

            if (objectToCompare == null)
            {
                return false;
            }

            return (this.Id == objectToCompare.Id);
        }
    }
}
