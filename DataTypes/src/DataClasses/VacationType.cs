/*
 * Vacation type data: attributes map the class to the VacationType table, Id to primary key column
 * vtid and Description to column vtDescr, and DataMember lets both cross WCF data contract
 * serialization.
 */
using System.Runtime.Serialization;
using System.Data;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    [TableMapping("VacationType")]
    [DataContract]
    public class VacationType
    {
        [PrimaryKey("vtid")]
        [DataMember]
        public int Id { get; set; }

        [FieldMapping("vtDescr", SqlDbType.NVarChar)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Two instances are equal when their Ids match, even if Descriptions differ; null or a
        /// non-VacationType object gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            VacationType obj2 = obj as VacationType;
            if (obj2 == null)
                return false;

            return Id == obj2.Id;
        }

        /// <summary>
        /// Hashes only Id, matching Equals, so equal instances hash alike in dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
