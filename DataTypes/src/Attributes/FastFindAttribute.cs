using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Fast-find metadata of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FastFindAttribute : Attribute
    {
        public bool ExcludeFromFastFind { get; set; }
    }
}
