using System;

namespace Dorvolor.DataTypes.Attributes
{
    /// <summary>
    /// The display column width of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ColumnWidthAttribute : Attribute
    {
        public ColumnWidthAttribute(int width)
        {
            Width = width;
        }

        public int Width { get; private set; }
    }
}
