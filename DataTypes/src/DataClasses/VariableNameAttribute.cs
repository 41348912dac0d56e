using System;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// UsedNames is static, so a name registered once cannot be registered again in the same app
    /// domain.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public class VariableNameAttribute : Attribute
    {
        private static readonly List<string> UsedNames = new List<string>();

        public VariableNameAttribute(string name)
        {
            if (UsedNames.Contains(name))
            {
                // A duplicate name throws ArgumentException before Name is assigned.
                throw new ArgumentException("Variable names must be unique across the app-domain.");
            }
            this.Name = name;
            UsedNames.Add(name);
        }

        /// <summary>
        /// Chains to the name constructor, so the uniqueness check runs first.
        /// </summary>
        public VariableNameAttribute(string name, string description)
            : this(name)
        {
            this.Description = description;
        }

        public string Name { get; private set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
        
    }
}
