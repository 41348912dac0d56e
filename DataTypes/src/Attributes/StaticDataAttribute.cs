using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Names the lookup table whose rows an enum mirrors (key column and description column).
    /// A member marked ExcludeFromStaticData has no row.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public class StaticDataAttribute : Attribute
    {
        public StaticDataAttribute()
        {
        }

        public StaticDataAttribute(string primaryKeyColumnName, string descriptionColumnName)
        {
            PrimaryKeyColumnName = primaryKeyColumnName;
            DescriptionColumnName = descriptionColumnName;
        }

        public string TableName { get; set; }

        public string PrimaryKeyColumnName { get; set; }

        public string DescriptionColumnName { get; set; }

        public bool ExcludeFromStaticData { get; set; }
    }
}
