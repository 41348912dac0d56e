using System;
using System.Data;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Maps a property (or an enum member) to a database column. DataHelper reads it to build
    /// its select, insert, update and delete commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class FieldMapping : Attribute
    {
        public FieldMapping()
        {
            SqlDbType = SqlDbType.NVarChar;
        }

        public FieldMapping(string fieldName) : this(fieldName, SqlDbType.NVarChar)
        {
        }

        public FieldMapping(string fieldName, SqlDbType sqlDbType) : this(fieldName, sqlDbType, false)
        {
        }

        public FieldMapping(string fieldName, SqlDbType sqlDbType, bool isReadOnly)
        {
            FieldName = fieldName;
            SqlDbType = sqlDbType;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// The column name.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The parameter type used when the value is written.
        /// </summary>
        public SqlDbType SqlDbType { get; set; }

        /// <summary>
        /// A value that is written as NULL (e.g. 0 for an unset key).
        /// </summary>
        public object KeyNullValue { get; set; }

        /// <summary>
        /// Read-only columns are selected but never inserted or updated.
        /// </summary>
        public bool IsReadOnly { get; set; }
    }
}
