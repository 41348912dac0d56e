using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Names the system setting a property is stored under, with its default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SystemDataAttribute : Attribute
    {
        public string Key { get; set; }

        public object DefaultValue { get; set; }
    }
}
