using System;
using System.Data;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Marks the property that holds the table's key column (an identity int).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class PrimaryKey : FieldMapping
    {
        public PrimaryKey()
        {
            SqlDbType = SqlDbType.Int;
        }

        public PrimaryKey(string fieldName) : base(fieldName, SqlDbType.Int)
        {
        }
    }
}
