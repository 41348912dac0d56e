/*
 * Attribute for enums and fields that holds a required name and an optional description; the name
 * is also its string form.
 */
using System;

namespace Dorvolor.DataTypes.DataClasses
{
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public class VariableNameAttribute : Attribute
    {
        public VariableNameAttribute(string name)
        {
            this.Name = name;
        }

        public VariableNameAttribute(string name, string description)
            : this(name)
        {
            this.Description = description;
        }

        /// <summary>
        /// Name is set only by a constructor, while Description may also be set afterwards.
        /// </summary>
        public string Name { get; private set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
        
    }
}
