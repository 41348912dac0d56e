using System;
using System.Data;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Maps a property holding a whole mapped object to the column that stores that object's
    /// primary key. DataHelper joins the linked table on it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class ForeignKey : FieldMapping
    {
        public ForeignKey(string fieldName) : base(fieldName, SqlDbType.Int)
        {
        }

        public ForeignKey(string fieldName, SqlDbType sqlDbType) : base(fieldName, sqlDbType)
        {
        }

        /// <summary>
        /// True when the property links back to the parent of a one-to-many list; the parent is
        /// not joined again.
        /// </summary>
        public bool IsParentLink { get; set; }
    }
}
