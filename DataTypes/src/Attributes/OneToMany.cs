using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Marks a list property whose items are rows of a child table. ChildParentProperty names
    /// the child's property that links back to the parent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class OneToMany : Attribute
    {
        public OneToMany(string childParentProperty)
        {
            ChildParentProperty = childParentProperty;
        }

        public string ChildParentProperty { get; set; }
    }
}
