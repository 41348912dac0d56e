/*
 * Holds a mail-merge category's id and description, which attributes map to the MailMergeCategory
 * table's mcid and mcDescr columns. Create builds an instance from the current SqlDataReader row,
 * and equality compares Id and Name.
 */
namespace Dorvolor.DataTypes
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using Attributes;

    [DataContract]
    [TableMapping("MailMergeCategory")]
    public class MergeCategory
    {
        [DataMember]
        [PrimaryKey("mcid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("mcDescr", SqlDbType.NVarChar)]
        public string Name { get; set; }

        public MergeCategory() { }

        public MergeCategory(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public static MergeCategory Create(SqlDataReader sqlDataReader)
        {
            MergeCategory mergeCategory = null;

            // A NULL mcid yields null instead of a category.
            if (!(sqlDataReader["mcid"] is DBNull))
            {
                // Direct cast: a column value that is not a boxed Int32 throws
                // InvalidCastException.
                Int32 mcId = (Int32)sqlDataReader["mcid"];
                // A NULL description becomes an empty string, because DBNull.ToString returns
                // String.Empty.
                string mcDescr = sqlDataReader["mcDescr"].ToString();

                mergeCategory = new MergeCategory(mcId, mcDescr);
            }

            return mergeCategory;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            MergeCategory category = obj as MergeCategory;
            if (category == null) return false;
            // Both id and description must match; two null names count as equal.
            return Id == category.Id && Name == category.Name;
        }
    }
}
