using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// One column of a key made of several columns. Unlike a single PrimaryKey, it is written
    /// on insert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class CompoundKey : PrimaryKey
    {
        public CompoundKey(string fieldName) : base(fieldName)
        {
        }
    }
}
