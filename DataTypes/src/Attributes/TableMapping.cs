using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Maps a class (or an enum member) to a database table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, Inherited = true)]
    public class TableMapping : Attribute
    {
        public TableMapping(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; set; }
    }
}
