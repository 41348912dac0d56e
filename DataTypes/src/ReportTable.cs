/*
 * Describes one row of SubgroupTable, naming a table along with its key, name and email column
 * names and an optional security type id. Attributes map each property to its column. Two Create
 * overloads build an instance from a SqlDataReader row or a DataRow with the same rules. Equals
 * compares all seven properties, and CompareTo orders instances by Description.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data.SqlClient;
using System.Data;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("SubgroupTable")]
    public class ReportTable : IComparable
    {
        [DataMember]
        [PrimaryKey("sgtid")]
        public Int32 Id { get; set; }

        [DataMember]
        [FieldMapping("sgtTable", SqlDbType.NVarChar)]
        public String Name { get; set; }

        [DataMember]
        [FieldMapping("sgtDescr", SqlDbType.NVarChar)]
        public String Description { get; set; }

        [DataMember]
        [FieldMapping("sgtPrimaryKey", SqlDbType.NVarChar)]
        public String PrimaryKey { get; set; }

        [DataMember]
        [FieldMapping("sgtNameField", SqlDbType.NVarChar)]
        public String DescriptionField { get; set; }

        [DataMember]
        [FieldMapping("sgtEmailField", SqlDbType.NVarChar)]
        public String EmailField { get; set; }

        [DataMember]
        [FieldMapping("sgtSECid", SqlDbType.NVarChar)]
        public Nullable<Int32> SecurityType { get; set; }

        public ReportTable()
        {
        }

        /// <summary>
        /// SecurityType is not a parameter; callers set it afterwards, as Create does.
        /// </summary>
        public ReportTable(Int32 id, string name, string description, string primaryKey, string descrField, string emailField)
        {
            Id = id;
            Name = name;
            Description = description;
            PrimaryKey = primaryKey;
            DescriptionField = descrField;
            EmailField = emailField;
        }

        public static ReportTable Create(SqlDataReader sqlDataReader)
        {
            ReportTable reportTable = null;

            // A DBNull id yields null instead of a table, so callers must check the result.
            if (!(sqlDataReader["sgtid"] is DBNull))
            {
                // The cast unboxes, so the column must hold a 32-bit integer or an
                // InvalidCastException is thrown.
                Int32 id = (Int32)sqlDataReader["sgtid"];
                // ToString turns a DBNull text column into an empty string rather than failing.
                String name = sqlDataReader["sgtTable"].ToString();
                String desc = sqlDataReader["sgtDescr"].ToString();
                String primaryKey = sqlDataReader["sgtPrimaryKey"].ToString();
                String nameField = sqlDataReader["sgtNameField"].ToString();
                String emailField = sqlDataReader["sgtEmailField"].ToString();
                Nullable<Int32> securityType = null;
                // Only this column keeps a database null, as a null SecurityType.
                if (!(sqlDataReader["sgtSECid"] is DBNull))
                    securityType = (Int32)sqlDataReader["sgtSECid"];
                reportTable = new ReportTable(id, name, desc, primaryKey, nameField, emailField);
                reportTable.SecurityType = securityType;
            }
            return reportTable;
        }

        public static ReportTable Create(DataRow row)
        {
            ReportTable reportTable = null;

            // Same rules as the reader overload: null for a DBNull id, empty strings for null
            // text, and null SecurityType for a DBNull security id.
            if (!(row["sgtid"] is DBNull))
            {
                Int32 id = (Int32)row["sgtid"];
                String name = row["sgtTable"].ToString();
                String desc = row["sgtDescr"].ToString();
                String primaryKey = row["sgtPrimaryKey"].ToString();
                String nameField = row["sgtNameField"].ToString();
                String emailField = row["sgtEmailField"].ToString();
                Nullable<Int32> securityType = null;
                if (!(row["sgtSECid"] is DBNull))
                    securityType = (Int32)row["sgtSECid"];
                reportTable = new ReportTable(id, name, desc, primaryKey, nameField, emailField);
                reportTable.SecurityType = securityType;
            }
            return reportTable;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            ReportTable objAs = obj as ReportTable;
            // Strings compare by ordinal value with ==, and the nullable ints match when both are
            // null or both hold the same number.
            if (objAs == null)
                return false;
            else
                return Id == objAs.Id && Name == objAs.Name
                   && Description == objAs.Description
                   && PrimaryKey == objAs.PrimaryKey
                   && DescriptionField == objAs.DescriptionField
                   && EmailField == objAs.EmailField
                   && SecurityType == objAs.SecurityType;
        }

        public int CompareTo(Object obj)
        {
            ReportTable o = obj as ReportTable;
            // Null descriptions sort first. This null and the other set gives -1 + 0 = -1, this
            // set and the other null gives 0 + 1 = 1, and both null give -1 + 1 = 0.
            if (Description == null || o.Description == null)
                return (Description == null ? -1 : 0) + (o.Description == null ? 1 : 0);
            // String.CompareTo compares using the current culture.
            return Description.CompareTo(o.Description);
        }
    }
}
