using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// A short display form of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AbbreviationAttribute : Attribute
    {
        public AbbreviationAttribute(string abbreviation)
        {
            Abbreviation = abbreviation;
        }

        public string Abbreviation { get; private set; }
    }
}
