using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// A string stored with an enum member, read by EnumExtensionMethods.GetStringValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            StringValue = value;
        }

        public string StringValue { get; private set; }
    }
}
