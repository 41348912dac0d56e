/*
 * Describes one row of the ResPartyUserDef1 table for data-contract serialization, mapping Id to
 * the rpud1id primary key and Name to the rpud1Descr NVarChar column.
 */
using System.Data;
using Dorvolor.DataTypes.Attributes;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("ResPartyUserDef1")]
    public class ResPartyUserDef1
    {
        [DataMember]
        [PrimaryKey("rpud1id")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("rpud1Descr",SqlDbType.NVarChar)]
        public string Name { get; set; }

        public override bool Equals(object obj) 
        {
            if (obj == null)
                return false;
            ResPartyUserDef1 item = obj as ResPartyUserDef1;
            if (item == null)
                return false;
            // Both fields must match, so records that share an Id but differ in Name compare
            // unequal.
            return (Id == item.Id && Name == item.Name);
        }
    }
}
