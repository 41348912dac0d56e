/*
 * Reads an optional subgroup smart value from the reader's current row and compares instances
 * field by field.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class SubgroupSmartValue
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Range1 { get; set; }
        [DataMember]
        public string Range2 { get; set; }

        public static SubgroupSmartValue Create(SqlDataReader sqlDataReader)
        {
            SubgroupSmartValue value = null;
            // A DBNull sgsid means the row has no smart value, so Create returns null and callers
            // must check for it.
            if (!(sqlDataReader["sgsid"] is System.DBNull))
            {
                // Only Range2 keeps DBNull as null; Description and Range1 are always turned into
                // strings.
                value = new SubgroupSmartValue()
                {
                    Id = (int)sqlDataReader["sgsid"],
                    Description = sqlDataReader["sgsDescr"].ToString(),
                    Range1 = sqlDataReader["sgsRange1"].ToString(),
                    Range2 = sqlDataReader["sgsRange2"] is System.DBNull ? null : sqlDataReader["sgsRange2"].ToString()
                };
            }
            return value;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            SubgroupSmartValue smrtVal = obj as SubgroupSmartValue;
            if (smrtVal == null) { return false; }
            // All four fields must match; for example, the same Id with Range2 null on one side
            // and text on the other is unequal.
            return (this.Id == smrtVal.Id && this.Description == smrtVal.Description && this.Range1 == smrtVal.Range1 && this.Range2 == smrtVal.Range2);
        }
    }
}
