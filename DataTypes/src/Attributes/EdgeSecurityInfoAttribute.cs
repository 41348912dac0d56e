using System;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// Places a permission property of EdgeSecurityModel: its classification, its bit position
    /// (PropertyOrdinal) and a summary. A group property (IsSecurityGroup) stands for its whole
    /// classification.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EdgeSecurityInfoAttribute : Attribute
    {
        public EdgeSecurityType Classification { get; set; }

        public int PropertyOrdinal { get; set; }

        public string Summary { get; set; }

        public bool IsSecurityGroup { get; set; }
    }
}
